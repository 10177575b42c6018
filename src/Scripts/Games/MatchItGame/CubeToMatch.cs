/*
 * Shows the tile the player must match. Start sets the localized caption and builds a sprite from
 * the tile for tileNumber. SetPicture later overwrites that sprite's texture pixels in place with
 * another tile's and plays a punch-scale tween.
 */
using Milenia.Localization;
using UnityEngine;
using UnityEngine.UI;

public class CubeToMatch : MonoBehaviour
{
    Image image;

    public int tileNumber { get; set; }

    void Start()
    {
        Text textComponent = this.transform.FindAnyChild<Text>("Text");

        textComponent.horizontalOverflow = HorizontalWrapMode.Wrap;
        textComponent.verticalOverflow = VerticalWrapMode.Overflow;

        textComponent.text = LocalizationManager.GetLocalizedValue("MatchItGameCubeToMatchText");

        image = GetComponent<Image>();

        Texture2D texture = TextureBuilder.GetTile(tileNumber);

        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
    }

    public void SetPicture(ImageInfo imageInfo)
    {
        // Writes into the texture set up in Start, so SetPicture relies on Start having run first.
        image.sprite.texture.SetPixels(TextureBuilder.GetPixels(imageInfo.tileNumber));

        image.sprite.texture.Apply();

        tileNumber = imageInfo.tileNumber;

        Go.addTween(new GoTween(this.transform, 1, new GoTweenConfig()
            .scale(1.5f, false)
            .setEaseType(GoEaseType.Punch)));
    }
}
