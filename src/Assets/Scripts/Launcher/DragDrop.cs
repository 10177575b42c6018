/*
 * When a drag ends over a ListEntry, copies that entry's achievement ID into this object's
 * TMP_InputField. The begin and ongoing drag handlers only log or do nothing, but implementing
 * IDragHandler is what lets the EventSystem deliver the end-drag event here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace Achievements.Creation
{
	public class DragDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		#region IBeginDragHandler implementation
		public void OnBeginDrag(PointerEventData eventData)
		{
			Debug.Log("begin drag");
		}
		#endregion
		#region IDragHandler implementation
		public void OnDrag(PointerEventData eventData)
		{
		}
		#endregion
		#region IEndDragHandler implementation
		public void OnEndDrag(PointerEventData eventData)
		{
			// pointerEnter is null when the drag is released over nothing.
			ListEntry item = eventData.pointerEnter ? eventData.pointerEnter.GetComponent<ListEntry>() : null;
			if (item)
			{
				GetComponent<TMP_InputField>().text = item.achID;
			}
		}
		#endregion
	}
}
