/*
 * Edits a list of achievement metadata records in a scroll view, filled from a GameSparks event
 * response or from a JSON file under Application.dataPath, and written back to that file. Each
 * record is a ListEntry child of a content RectTransform that is rebuilt for every load, and
 * LayoutScrollView stacks the entries by hand at a fixed height. currentIndex is the sibling index
 * of the entry shown in the AchievementMeta panel, with -1 meaning none. SaveEdits copies the
 * panel back into that entry, so it has to run before the selection changes, before export, and
 * before an entry is removed.
 */
using GameSparks.Api.Requests;
using GameSparks.Core;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;

namespace Achievements.Creation
{
	public class AchievementMetaDataCreator : MonoBehaviour
	{
		public Sprite defaultIcon;
		[SerializeField]
		private AchievementMeta metaDisplay;
		[SerializeField]
		private ScrollRect scrollView;
		[SerializeField]
		private Transform viewPort;
		[SerializeField]
		private ListEntry listEntryPrefab;
		[SerializeField]
		private RectTransform contentPrefab;
		[SerializeField, Multiline(11)]
		private string defaultEntryJSON;

		private RectTransform content = null;
		private float entryHeight;

		private string filePath;

		private int currentIndex = -1;

		void Awake()
		{
			filePath = Path.Combine(Application.dataPath, "Achievements Metadata.JSON");
			// Read once here; LayoutScrollView uses it for both entry spacing and the content
			// height.
			entryHeight = listEntryPrefab.GetComponent<RectTransform>().rect.height;
			listEntryPrefab.gameObject.SetActive(false);
		}

		void DoDeviceAuthentication()
		{
			new DeviceAuthenticationRequest().Send((response) =>
			{
			}, (errResponse) =>
			{
				Debug.Log(errResponse.JSONString);
			});
		}

		public void CreateMetaData()
		{
			if (content == null)
			{
				return;
			}

			SaveEdits();

			// Passing true includes inactive entries; they come out in hierarchy order, and each
			// one also writes its own sibling index as its position.
			var entries = content.GetComponentsInChildren<ListEntry>(true);
			var output = new StringBuilder();
			output.Append("[");
			foreach (var entry in entries)
			{
                output.Append(entry.ToString()).AppendLine(",");
			}
			if (entries.Length > 0)
			{
				// Cuts the last comma and line break so the array stays valid JSON; on Windows
				// NewLine is "\r\n", so 3 characters are removed.
				int trailing = 1 + Environment.NewLine.Length;
				output.Remove(output.Length - trailing, trailing);
			}
            output.Append("]");
			File.WriteAllText(filePath, output.ToString());
            Debug.Log("Meta data saved to: " + filePath);
		}

		public void DownloadMetaData()
		{
			// An empty ACH_ID is sent, and the response's Achievements list fills the view.
			new LogEventRequest_GET_ACHIEVEMENTS_METADATA().Set_ACH_ID(string.Empty).Send((response) =>
			{
                CreateList(response.ScriptData.GetGSDataList("Achievements"));
			}, (errResult) =>
			{
				Debug.Log(errResult.JSONString);
			});
		}

		private void CreateList(List<GSData> data)
		{
			if (content)
			{
				// The old entries go with their content object, and the selection is cleared
				// because its index referred to the old list.
				Destroy(content.gameObject);
			}
            
            CreateListEntryHolder();
			SetCurrentIndex(-1);

			for (int i = 0; i < data.Count; i++)
			{
				var entry = CreateEntry();
                entry.SetDetails(data[i]);
			}

			LayoutScrollView();
		}

		private void CreateListEntryHolder()
		{
			content = Instantiate(contentPrefab);
			content.SetParent(viewPort, false);
			content.transform.localPosition = Vector3.zero;
			scrollView.content = content;
		}

		public void LayoutScrollView()
		{
			float yPos = 0;
			for (int i = 0; i < content.childCount; i++)
			{
				var t = content.GetChild(i);
				t.GetComponent<RectTransform>().localPosition = new Vector2(0, yPos);
				// Each child sits one entryHeight below the last: with a height of 50 the children
				// are at y 0, -50 and -100, and the content becomes 150 tall.
				yPos += -entryHeight;
			}
			content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, content.childCount * entryHeight);
		}

		ListEntry CreateEntry()
		{
			var entry = Instantiate(listEntryPrefab);
			entry.gameObject.SetActive(true);
			entry.transform.SetParent(content, false);
            // Saves the panel into the previously selected entry first, then loads this entry into
            // the panel and selects it by its current sibling index.
            entry.GetComponent<Button>().onClick.AddListener(() =>
			{
				SaveEdits();
				metaDisplay.SetDetails(entry.gsData);
				SetCurrentIndex(entry.transform.GetSiblingIndex());
			});
			return entry;
		}

		public ListEntry Insert()
		{
			if (content == null)
			{
				CreateListEntryHolder();
			}

			var entry = CreateEntry();
			// The new entry takes the selected index, which pushes the entry that was there down
			// one place; it starts from defaultEntryJSON.
			entry.transform.SetSiblingIndex(currentIndex);
			entry.SetDetails(new GSRequestData(defaultEntryJSON));

			LayoutScrollView();

			return entry;
		}

		public void SaveEdits()
		{
			if(currentIndex < 0) { return; }

			// The panel is serialised through its ToString and replaces the selected entry's data.
			content.GetChild(currentIndex).GetComponent<ListEntry>().SetDetails(new GSRequestData(metaDisplay.ToString()));
		}

		public void LoadFromDisk()
		{
			GSRequestData json = new GSRequestData();
			string jsonString = File.ReadAllText(filePath);
			// The file holds a bare JSON array, so it is wrapped under an Achievements key to be
			// read the same way as the download response.
			json.AddJSONStringAsObject("Achievements", jsonString);
			CreateList(json.GetGSDataList("Achievements"));
		}

		public void SetCurrentIndex(int value)
		{
			currentIndex = value;
		}
	}
}
