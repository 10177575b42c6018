/*
 * Mirrors every Unity log message into an on-screen debug panel. Each message is appended to the
 * Buffer text, which is laid out again so its line info can be read. The scrollbar's value then
 * picks a starting line, and Display shows the buffer from that line onward. The buttons panel is
 * shown or hidden once in Awake from showButtons, and the background can be toggled at runtime.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DebugCanvas : Singleton<DebugCanvas>
{
    TextMeshProUGUI buffer;
    TextMeshProUGUI display;
    GameObject buttons;
    GameObject background;
    
    [SerializeField]
    bool showButtons = true;
    Scrollbar scrollBar;
    StringBuilder builder;

    protected override void Awake()
    {
        base.Awake();

        this.buffer = this.transform.FindAnyChild<TextMeshProUGUI>("Buffer");
        this.display = this.transform.FindAnyChild<TextMeshProUGUI>("Display");

        this.buttons = this.transform.FindAnyChild<Transform>("Buttons").gameObject;
        this.background = this.transform.FindAnyChild<Transform>("Background").gameObject;
        this.buttons.SetActive(this.showButtons);

        this.scrollBar = GetComponentInChildren<Scrollbar>(true);

        Clear();
    }

    /// <summary>
    /// Messages logged while the canvas is disabled are not captured, because the handler is
    /// attached only while it is enabled.
    /// </summary>
    void OnEnable() => Application.logMessageReceived += HandleLog;
    void OnDisable() => Application.logMessageReceived -= HandleLog;

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        var debug = Singleton<DebugCanvas>.Instance;

        debug.buffer.text += string.Format("{0}\n", logString);

        DisplayText();
    }

    public void Clear()
    {
        buffer.text = string.Empty;

        DisplayText();
    }

    void DisplayText()
    {
        // Forces TextMeshPro to rebuild its layout now, so lineCount and lineInfo include the text
        // just added.
        this.buffer.ForceMeshUpdate();

        this.scrollBar.numberOfSteps = this.buffer.textInfo.lineCount;

        int lineNumber = (int)Mathf.Lerp(0, Mathf.Max(0, this.buffer.textInfo.lineCount - 1), this.scrollBar.value);

        int firstChar = this.buffer.textInfo.lineInfo[lineNumber].firstCharacterIndex;

        display.text = this.buffer.text.Substring(firstChar);
    }

    public void OnScrollbarValueChanged(float value)
    {
        DisplayText();
    }

    public void ToggleBackground()
    {
        this.background.SetActive(!this.background.activeSelf);
    }
}
