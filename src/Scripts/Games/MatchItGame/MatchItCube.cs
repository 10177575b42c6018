/*
 * Cube that only passes a click on to the base handling when its tile number equals the manager's
 * target cube; otherwise it plays an error sound.
 */
using UnityEngine.EventSystems;

public class MatchItCube : Cube
{
    MatchItGameManager gm;

    void Start()
    {
        // The cast assumes the active game manager is a MatchItGameManager.
        gm = (MatchItGameManager)GameManager.instance;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (gm.cubeToMatch.tileNumber == imageInfo.tileNumber)
        {
            base.OnPointerClick(eventData);
        }
        else
        {
            SoundManager.instance.playSoundEffect("BlockError", 1f);
        }
    }
}
