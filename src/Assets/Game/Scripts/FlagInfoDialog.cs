/*
 * Shows scrollable flag information. The cancel button closes the dialog. Show scrolls to the top,
 * removes bracketed segments, replaces some characters and markup, and puts the result into the
 * label before tweening in.
 */
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FlagInfoDialog : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI infoText;
    [SerializeField]
    ScrollRect scrollView;

    public void Awake() {
        transform.FindAnyChild<Button>("CancelButton").onClick.AddListener(() => {
            GetComponent<TweenDialog>().HideDialog();
        });
    }

    public void Show(string info) {
        scrollView.verticalNormalizedPosition = 1;
        gameObject.SetActive(true);

        // Matches a bracket pair and its contents, so "Capital[12]" becomes "Capital".
        string pattern = @"\[[^]]*\]";

        info = Regex.Replace(info, pattern, string.Empty);
        info = info.Replace("â€“", "-");
        info = info.Replace("px>Source:", "px><align=center>Source:");
        // Any {0} placeholder in the text receives 20.
        infoText.SetText(string.Format(info, 20));
        GetComponent<TweenDialog>().ShowDialog();
    }
}
