// Stand-in for TextMesh Pro (TMPro): texts, input fields, dropdowns and sprite assets kept as data.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_LineInfo
    {
        public int firstCharacterIndex;
    }

    // A line per '\n'-separated line of the text.
    public class TMP_TextInfo
    {
        public int lineCount;
        public TMP_LineInfo[] lineInfo;

        /// <summary>
        /// Only '\n' starts a new line in this stub, whereas TextMesh Pro also counts lines made by
        /// word wrapping.
        /// </summary>
        internal TMP_TextInfo(string text)
        {
            var lines = text.Length == 0 ? new string[0] : text.Split('\n');
            lineCount = lines.Length;
            lineInfo = new TMP_LineInfo[Math.Max(1, lineCount)];
            int start = 0;
            for (int i = 0; i < lineCount; i++)
            {
                lineInfo[i] = new TMP_LineInfo { firstCharacterIndex = start };
                start += lines[i].Length + 1;
            }
        }
    }

    public abstract class TMP_Text : MaskableGraphic, IShown
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] float m_fontSize = 36f;

        public virtual string text { get => m_text; set => m_text = value ?? string.Empty; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public TMP_TextInfo textInfo => new TMP_TextInfo(text);
        // The text info is made from the text at each read, so it is never out of date.
        public void ForceMeshUpdate() { }

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, float arg0) => text = Format(sourceText, arg0, 0, 0);

        // "{n}" and "{n:d}" (d decimals) as TextMesh Pro reads them; the precision carries over to later placeholders.
        static string Format(string source, float arg0, float arg1, float arg2)
        {
            var sb = new StringBuilder();
            int precision = 0;
            for (int i = 0; i < source.Length; i++)
            {
                char c = source[i];
                if (c == '{' && i + 2 < source.Length)
                {
                    bool colon = source[i + 2] == ':' && i + 3 < source.Length;
                    if (colon) precision = source[i + 3] - '0';
                    int index = source[i + 1] - '0';
                    if (index >= 0 && index <= 2) AppendFloat(sb, index == 0 ? arg0 : index == 1 ? arg1 : arg2, precision);
                    i += colon ? 4 : 2;
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        static void AppendFloat(StringBuilder sb, float number, int precision)
        {
            precision = Math.Clamp(precision, 0, 9);
            if (number < 0) { sb.Append('-'); number = -number; }
            number += 0.5f * (float)Math.Pow(10, -precision);
            long integer = (long)number;
            sb.Append(integer);
            if (precision <= 0) return;
            sb.Append('.');
            number -= integer;
            for (int p = 0; p < precision; p++)
            {
                number *= 10;
                int d = Math.Clamp((int)number, 0, 9);
                sb.Append((char)('0' + d));
                number -= d;
            }
        }

        public string Shows() => Drawn() ? text : null;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable, IShown
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = string.Empty;

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get => m_Text;
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }

        public string Shows() => Graphic.Drawn(this) ? text : null;
    }

    public class TMP_Dropdown : Selectable, IShown
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] int m_Value;

        [field: SerializeField] public List<OptionData> options { get; set; } = new List<OptionData>();

        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get => m_Value;
            set
            {
                value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (value == m_Value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }

        public string Shows() => Graphic.Drawn(this) && m_Value < options.Count ? options[m_Value].text : null;
    }

    public class TMP_SpriteAsset : UnityEngine.Object
    {
        public Texture spriteSheet;
        public Material material = new Material(Shader.Find("TextMeshPro/Sprite"));
    }

    public static class ShaderUtilities
    {
        public static readonly int ID_MainTex = Shader.PropertyToID("_MainTex");
    }
}
