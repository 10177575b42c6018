/*
 * Pops a message out from the center: it grows from zero scale, drifts along a direction and fades
 * out, then hides itself. Show resets position, scale, color and size on each call so the same
 * text can be reused, then builds a GoTweenFlow that starts the move and scale together and the
 * fade a quarter second later; isActive reports whether the text is still visible.
 */
using TMPro;
using UnityEngine;

public class ComboText : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI textGO;
    [SerializeField]
    private RectTransform rectTransform;

    void Awake()
    {
        textGO.gameObject.SetActive(false);
    }

    public void Show(string message, float duration = 1.5f, int size = 64, Vector3? direction = null)
    {
        if (direction == null)
            direction = Vector3.up;

        rectTransform.anchoredPosition = Vector2.zero;
        rectTransform.localScale = Vector2.zero;

        textGO.color = Color.white;
        textGO.fontSize = size;

        textGO.gameObject.SetActive(true);

        textGO.text = message;

        GoTween tweenRectTransform = new GoTween(rectTransform,duration,new GoTweenConfig().localPosition(direction.Value * 600f,true).setEaseType(GoEaseType.CubicOut));
        // Grows to a uniform scale equal to duration (1.5 by default) over 0.75 seconds,
        // overshooting slightly with BackOut.
        GoTween tweenRectTransformScale = new GoTween(rectTransform,0.75f,new GoTweenConfig().scale(duration).setEaseType(GoEaseType.BackOut));
        GoTween tweenText = new GoTween(textGO, duration, new GoTweenConfig().colorProp("color",new Color(0f,1f,0f,0f) ,false).setEaseType(GoEaseType.CubicOut).onComplete(result =>{
            textGO.gameObject.SetActive(false);
        }));

        var flow = new GoTweenFlow();

        flow.insert(0,tweenRectTransformScale);
        flow.insert(0,tweenRectTransform);
        flow.insert(0.25f,tweenText);
        flow.autoRemoveOnComplete = true;
        flow.play();
    }

    public bool isActive()
    {
        return textGO.gameObject.activeSelf;
    }

    void OnTextTweenComplete(AbstractGoTween result)
    {
        textGO.gameObject.SetActive(false);
    }
}
