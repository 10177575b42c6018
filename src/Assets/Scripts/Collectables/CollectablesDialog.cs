/*
 * Paged collection browser: the grid's child count sets the page size. ShowCollectables maps each
 * cell to a tile index and fills it with that tile's sprite, greyscale when not yet collected.
 * Show resets to the first page, refreshes the manager's data and redraws from inside the download
 * callback, so the grid reflects the fetched collection. Subclasses override the slot-click, buy
 * and total-text hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using TMPro;

using Milenia.Localization;
using Milenia.GameSparks;

public class CollectablesDialog : MonoBehaviour
{
	public static CollectablesDialog instance;

	[SerializeField] protected Material greyscaleMat;

	[SerializeField] protected TextMeshProUGUI pageNumText;
	[SerializeField] protected TextMeshProUGUI scrapsText;
	[SerializeField] protected TextMeshProUGUI totalCollectedText;

	[SerializeField] protected Bank bank;

	public GameObject window;

	protected GridLayoutGroup collectablesGrid;

	protected Button nextButton;
	protected Button prevButton;

	protected int pageNum;
	protected int maxPages;

	protected CollectableSlot selectedSlot;
	protected CollectableManager.Collectable selectedItem;

	void Awake () {
		instance = this;

		transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(Hide);

		collectablesGrid = GetComponentInChildren<GridLayoutGroup>();
		// Last zero-based page. E.g. 50 tiles and 12 cells give 49 / 12 = 4, so pages 0 to 4 cover
		// indices 0 to 59.
		maxPages = (TextureBuilder.numTiles - 1) / collectablesGrid.transform.childCount;

		nextButton = transform.FindAnyChild<Button>("NextButton");
		nextButton.onClick.AddListener(() =>
		{
			// Both buttons clamp pageNum to 0..maxPages before redrawing.
			pageNum = Mathf.Min(pageNum + 1, maxPages);
			ShowCollectables();
		});

		prevButton = transform.FindAnyChild<Button>("PrevButton");
		prevButton.onClick.AddListener(() =>
		{
			pageNum = Mathf.Max(pageNum - 1, 0);
			ShowCollectables();
		});
	}

	void Start () {
		// Hidden in Start, after Awake has found the children and wired the buttons.
		gameObject.SetActive(false);
	}

	public void Show()
	{
		pageNum = 0;

		instance.GetComponent<TweenDialog>().ShowDialog(() =>
		{
			HUD.instance.mainMenu.gameObject.SetActive(false);
		});

		CollectableManager.instance.DownloadCollection(() => { ShowCollectables(); });

        // Fires straight away, before the download above has finished.
        BankUpdateRequired.Invoke();
	}

	public void Hide()
	{
		HUD.instance.mainMenu.gameObject.SetActive(true);
		instance.GetComponent<TweenDialog>().HideDialog(null);
	}

	protected void ShowCollectables () {
		for(int i = 0; i < collectablesGrid.transform.childCount; i++)
		{
			// E.g. page 2 with 12 cells covers indices 24 to 35.
			int idx = i + (collectablesGrid.transform.childCount * pageNum);

			if(idx < TextureBuilder.numTiles) {

				CollectableSlot slot = GetSlot(i);
				slot.deselectBorder();

				Sprite sprite = TextureBuilder.GetSprite(idx);
				slot.SetSprite(sprite);
				slot.SetMaterial(CollectableManager.instance.isCollected(sprite.name) ? null : greyscaleMat);
				slot.SetQty(CollectableManager.instance.GetCollectable(sprite.name).qty);

				// Re-marks the remembered selection when its tile comes back into view, matching
				// by name.
				if(selectedItem != null && selectedItem.name == CollectableManager.instance.GetCollectable(slot.image.sprite.name).name)
				{
					slot.selectBorder();
				}
			}

			// Cells past the last tile are hidden on the final page.
			collectablesGrid.transform.GetChild(i).gameObject.SetActive(idx < TextureBuilder.numTiles);
		}

		pageNumText.gameObject.SetActive(true);
		pageNumText.SetText(LocalizationManager.GetLocalizedValue("Page") + " {0}", pageNum + 1);

		prevButton.interactable = pageNum > 0;
		nextButton.interactable = pageNum < maxPages;

		SetTotalCollectedText();
	}

	public virtual void OnSlotClicked(CollectableSlot slot)
	{
		selectedSlot = slot;
		selectedItem = CollectableManager.instance.GetCollectable(slot.image.sprite.name);
	}

	public virtual void SetTotalCollectedText()
	{
		// Counts distinct collectables against the total tile count.
		totalCollectedText.SetText(string.Format("{0} of {1} collectables collected", CollectableManager.instance.GetUniqueCollectedTotal(), TextureBuilder.numTiles));
	}

	public static UnityEvent BankUpdateRequired = new UnityEvent(); //flags counts needs to update the flags bank display, but desn't have a reference so we'll pass this event to it

	public virtual void OnBuyButtonClicked()
	{
	}

	protected virtual void OnMoreInfoButtonClicked()
	{
	}

	CollectableSlot GetSlot(int index) {
		return collectablesGrid.transform.GetChild(index).FindAnyChild<CollectableSlot>("Slot");
    }
}
