/*
 * Floating "bonus points" popups drawn from a shared static pool. Each instance registers itself
 * in Awake and starts inactive, and GetFreeObject hands out the first inactive one. Show fills in
 * localized text and places the popup at the mouse position. It then runs a tween flow that
 * floats, scales and fades the popup, and deactivates it at the end so it becomes free again.
 */
using System.Collections.Generic;
using Milenia.Localization;
using TMPro;
using UnityEngine;

public class CollectableBonus : MonoBehaviour {

	/// <summary>
	/// Shared by every instance: an active object counts as in use, an inactive one as free.
	/// </summary>
	static List<CollectableBonus> pool;

	TextMeshProUGUI text;
	Canvas canvas;
	Color defaultColour;

	void Awake () {
		if(pool == null) pool = new List<CollectableBonus>();

		text = GetComponent<TextMeshProUGUI>();
		defaultColour = text.color;

		// Starting inactive is what marks a fresh popup as free for GetFreeObject.
		gameObject.SetActive(false);

		if(!pool.Contains(this))
			pool.Add(this);

		canvas = GetComponentInParent<Canvas>();
	}
		
	void OnDestroy () {
		pool.Remove(this);
	}

	public void Show(float bonus, Vector3 pos)
	{
		// The "{0}" placeholder is filled with the bonus value by SetText below.
		string message = LocalizationManager.GetLocalizedValue("Bonus") + "\n" + "{0} " + LocalizationManager.GetLocalizedValue("Points");
		
		gameObject.SetActive(true);

		// Restores the opaque colour, because the previous run's fade left the text fully clear.
		text.color = defaultColour;
		text.SetText(message, bonus);

		transform.position = Input.mousePosition;
		
		// Float target is 500 local units straight above the start point.
		Vector2 pos2 = transform.localPosition + Vector3.up * 500;

		GoTweenFlow flow = new GoTweenFlow();

		GoTween floatTween = new GoTween (transform, 2, new GoTweenConfig ()
			.localPosition (pos2)
			.setEaseType(GoEaseType.Linear), 
			(result) => { gameObject.SetActive(false); });

		GoTween textTween = new GoTween (text, 1, new GoTweenConfig ()
			.colorProp("color", Color.clear, isWorldSpaceProperty: false)
			.setEaseType(GoEaseType.Linear));


		GoTween scaleTween = new GoTween (transform, 1, new GoTweenConfig ()
			.scale(2, isWorldSpaceProperty: false)
			.setEaseType(GoEaseType.BackIn));

		flow.insert(0, floatTween);
		flow.insert(0, scaleTween);
		// The fade starts at 1s and lasts 1s, so the text turns clear just as the 2s float ends
		// and the popup deactivates.
		flow.insert(1, textTween);
		flow.autoRemoveOnComplete = true;

		flow.play();
	}

	public static CollectableBonus GetFreeObject()
	{
		foreach(CollectableBonus cBonus in pool)
		{
			if(cBonus.gameObject.activeSelf == false)
			    return cBonus;
		}
		// Returns null when every pooled popup is currently showing.
		return null;
	}

	public static void SetScreenPosition(Transform transform, Canvas canvas)
	{
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint);
        Vector2 pt = canvas.transform.TransformPoint(localPoint);
		transform.position = pt;
	}
}
