/*
 * Lets one achievement's metadata be edited as a UI row and turned into JSON text. SetDetails
 * fills the input fields, toggles and icon from a server GSData record, loading the icon
 * asynchronously. ToString reads the same controls back into a JSON object, adding the row's
 * position among its siblings.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using GameSparks;
using GameSparks.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Milenia.GameSparks;

namespace Achievements.Creation
{
    public class AchievementMeta : MonoBehaviour
    {
        [SerializeField]
        AchievementMetaDataCreator creator;

        [SerializeField]
        TMP_InputField achIDInput;
        [SerializeField]
        TMP_InputField achDescriptionInput;
        [SerializeField]
        TMP_InputField stepsInput;
        [SerializeField]
        TMP_InputField nextAchInput;
        [SerializeField]
        Toggle hiddenToggle;
        [SerializeField]
        Toggle sequenceToggle;
        [SerializeField]
        TMP_Dropdown typeDropDown;
        [SerializeField]
        AchievementMeta nextAch;
        
        [SerializeField]
        Image iconImage;

        public override string ToString()
        {
            Debug.Log(iconImage.sprite.name.ToUpper());
            // The JSON is assembled by hand. Text fields go through JsonConvert.ToString, which
            // quotes and escapes them. The hidden and isSequence toggles become 0 or 1, and steps
            // is copied unquoted as typed, so "5" becomes the number 5. Position is the sibling
            // index, so reordering rows in the hierarchy changes it, and type is the selected
            // option's text rather than its index.
            return new StringBuilder()
            .AppendLine("{")
                .Append('"').Append("position").Append('"').Append(" : ").Append(transform.GetSiblingIndex()).AppendLine(",")
                .Append('"').Append("achID").Append('"').Append(" : ").Append(JsonConvert.ToString(achIDInput.text.Trim())).AppendLine(",")
                .Append('"').Append("description").Append('"').Append(" : ").Append(JsonConvert.ToString(achDescriptionInput.text)).AppendLine(",")
                .Append('"').Append("iconID").Append('"').Append(" : ").Append(JsonConvert.ToString(iconImage.sprite.name.ToUpper())).AppendLine(",")
                .Append('"').Append("hidden").Append('"').Append(" : ").Append(Convert.ToInt16(hiddenToggle.isOn)).AppendLine(",")
                .Append('"').Append("steps").Append('"').Append(" : ").Append(stepsInput.text).AppendLine(",")
                .Append('"').Append("isSequence").Append('"').Append(" : ").Append(Convert.ToInt16(sequenceToggle.isOn)).AppendLine(",")
                .Append('"').Append("nextAch").Append('"').Append(" : ").Append(JsonConvert.ToString(nextAchInput.text)).AppendLine(",")
                .Append('"').Append("type").Append('"').Append(" : ").Append(JsonConvert.ToString(typeDropDown.options[typeDropDown.value].text)).AppendLine()
            .Append("}").ToString();
        }

        public void SetDetails(GSData data)
        {
            achIDInput.text = data.GetString("achID");
            achDescriptionInput.text = data.GetString("description");
            // The icon arrives through a callback and may land after the other fields are set. A
            // missing image falls back to the creator's default icon. Stripping the prefix renames
            // the sprite object itself, including a shared default icon, so that ToString's iconID
            // can be prefixed again on the next load.
            PictureManager.GetDownloadableImage("ACHIEVEMENT_ICON_" + data.GetString("iconID"), (Sprite spr)=>{
                if(spr == null) spr = creator.defaultIcon;
                spr.name = spr.name.Replace("ACHIEVEMENT_ICON_", string.Empty);
                iconImage.sprite = spr;
            });
            // The server stores flags as integers. Any non-zero value turns the toggle on, and a
            // missing value leaves it off.
            hiddenToggle.isOn = Convert.ToBoolean(data.GetInt("hidden"));
            stepsInput.text = data.GetInt("steps").ToString();
            sequenceToggle.isOn = Convert.ToBoolean(data.GetInt("isSequence"));
            nextAchInput.text = data.GetString("nextAch");
        }
    }
}
