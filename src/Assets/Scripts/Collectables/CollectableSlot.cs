/*
 * Grid cell showing one collectable's picture, a quantity badge and a selection border. All live
 * slots sit in a static list, so a click can recolour every border, leaving only the clicked slot
 * red. The click is then reported to the dialog singleton.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CollectableSlot : MonoBehaviour, IPointerClickHandler {

	/// <summary>
	/// Slots remove themselves on destroy, so the list only holds live slots.
	/// </summary>
	private static List<CollectableSlot> allSlots = new List<CollectableSlot>();
	public static CollectableSlot selectedSlot;

	Image border;
	Image _image;
	TextMeshProUGUI qtyText;

	Color normalBorderColour = Color.white;
	Color selectedBorderColour = Color.red;

	public Image image
	{
		get { return _image; }
	}

	void Awake () {
		_image = GetComponent<Image>();
		qtyText = transform.FindAnyChild<TextMeshProUGUI>("QtyText");
		border = image.transform.FindAnyChild<Image>("Border");
		deselectBorder();

		if(!allSlots.Contains(this))
			allSlots.Add(this);
	}

	void OnDestroy () {
		allSlots.Remove(this);
	}

	public void SetSprite(Sprite sprite)
	{
		image.sprite = sprite;
	}

	public void SetMaterial(Material mat)
	{
		image.material = mat;
	}

	public void SetQty(int qty)
	{
		// The badge shows only for two or more copies.
		qtyText.gameObject.SetActive(qty > 1);
		qtyText.SetText("{0}", qty);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		foreach(CollectableSlot slot in allSlots)
			slot.border.color = slot == this ? selectedBorderColour : normalBorderColour;

		selectedSlot = this;
		CollectablesDialog.instance.OnSlotClicked(this);
	}

	public void deselectBorder()
	{
		border.color = normalBorderColour;
	}

	public void selectBorder()
	{
		border.color = selectedBorderColour;
	}
}
