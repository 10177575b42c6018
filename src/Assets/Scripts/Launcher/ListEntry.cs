/*
 * One row of the metadata editor list: it holds its record as GSData, shows its achID and icon,
 * and hands reordering, duplication and deletion to the owning AchievementMetaDataCreator, which
 * then lays the list out again. ToString writes the record as one JSON object for the creator's
 * export, taking its position from the sibling index.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using GameSparks.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Milenia.GameSparks;

namespace Achievements.Creation
{
	public class ListEntry : MonoBehaviour
	{
        public GSData gsData { get; private set; }
		[SerializeField]
		private TextMeshProUGUI IDText;

		[SerializeField]
		private Image iconImage;

		[SerializeField]
		private AchievementMetaDataCreator creator;
        

		public string achID
		{
			get
			{
				return IDText.text;
			}
			set
			{
				IDText.text = value;
			}
		}

		public void SetDetails(GSData data)
		{
			gsData = data;
			this.achID = data.GetString("achID");
			// The icon is fetched asynchronously under a shortcode built from iconID; a null
			// result falls back to the creator's default icon, and the prefix is stripped from the
			// sprite name.
			PictureManager.GetDownloadableImage("ACHIEVEMENT_ICON_" + data.GetString("iconID"), (sprite) =>
			{
				if (sprite == null)
				{
					sprite = creator.defaultIcon;
				}
				sprite.name = sprite.name.Replace("ACHIEVEMENT_ICON_", string.Empty);
				iconImage.sprite = sprite;
			});
		}

		public void Move(int offset)
		{
			// Negative targets clamp to 0, so an entry at index 1 moved by -3 lands at 0.
			transform.SetSiblingIndex(Mathf.Max(0, transform.GetSiblingIndex() + offset));
			creator.LayoutScrollView();
		}

		public void Duplicate()
		{
			// Selecting this entry makes Insert place the copy at this index, just above it; the
			// copy then gets this entry's GSData object itself, not a copy.
			creator.SetCurrentIndex(transform.GetSiblingIndex());
			var newEntry = creator.Insert();
			newEntry.SetDetails(gsData);
		}

		public void Delete()
		{
			//the edits go to the selected entry while it still stands where they were made; then nothing is selected
			creator.SaveEdits();
			creator.SetCurrentIndex(-1);
			// Detaching first drops the entry from content's child count at once, since Destroy
			// takes effect only at the end of the frame.
			transform.SetParent(null);
			creator.LayoutScrollView();
			Destroy(gameObject);
		}

		public override string ToString()
		{
		    // String fields go through JsonConvert.ToString so quotes and escapes stay valid JSON;
		    // integers are written bare, and the last field has no trailing comma.
		    return new StringBuilder().AppendLine("{")
				.Append('"').Append("position").Append('"').Append(" : ").Append(transform.GetSiblingIndex()).AppendLine(",")
				.Append('"').Append("achID").Append('"').Append(" : ").Append(JsonConvert.ToString(gsData.GetString("achID"))).AppendLine(",")
				.Append('"').Append("description").Append('"').Append(" : ").Append(JsonConvert.ToString(gsData.GetString("description"))).AppendLine(",")
				.Append('"').Append("iconID").Append('"').Append(" : ").Append(JsonConvert.ToString(gsData.GetString("iconID"))).AppendLine(",")
				.Append('"').Append("hidden").Append('"').Append(" : ").Append(gsData.GetInt("hidden")).AppendLine(",")
				.Append('"').Append("steps").Append('"').Append(" : ").Append(gsData.GetInt("steps")).AppendLine(",")
				.Append('"').Append("isSequence").Append('"').Append(" : ").Append(gsData.GetInt("isSequence")).AppendLine(",")
				.Append('"').Append("nextAch").Append('"').Append(" : ").Append(JsonConvert.ToString(gsData.GetString("nextAch"))).AppendLine(",")
				.Append('"').Append("type").Append('"').Append(" : ").Append(JsonConvert.ToString(gsData.GetString("type"))).AppendLine()
				.Append("}").ToString();
		}
	}
}
