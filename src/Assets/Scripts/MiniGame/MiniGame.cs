/*
 * Runs a name-the-flag round loop: a spin shows an ad, scrolls the flags and receives the landed
 * flag sprite, then offers three country names with a countdown. Clicking a name or letting the
 * timer run out goes through DoAnswer, which judges the answer, locks the choices and re-enables
 * the spin. A correct answer raises score, awards scraps and reports both online. A wrong one
 * shows a result dialog and resets score to zero, so score counts a streak. Show resets both score
 * and scraps for a new session.
 */
using System;
using Achievements;
using Milenia.Localization;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MiniGame : MonoBehaviour {
	Button[] chooseButtons = new Button[3];
	static int addCount;
	FlagScroller flagsScroller;
	Button spinButton;
	Sprite flag;
	TextMeshProUGUI scoreText;
	TextMeshProUGUI scrapsCountText;
	TextMeshProUGUI scoreMessageText;
	Color defaultDisabledColour;
	MiniGameTimer timer;
	int _score;
	int _scraps;

	/// <summary>
	/// Setting score also refreshes its label, so every assignment, including the reset to 0, shows
	/// on screen; scraps below works the same way.
	/// </summary>
	int score {
		get { return _score; }
		set {
			_score = value;
			scoreText.SetText("{0}", _score);
		}
	}

	int scraps {
		get { return _scraps; }
		set {
			_scraps = value;
			scrapsCountText.SetText("{0}", _scraps);
		}
	}

	void Awake() {
		flagsScroller = GetComponentInChildren<FlagScroller>();
		chooseButtons[0] = transform.FindAnyChild<Button>("Flag1Button");
		chooseButtons[1] = transform.FindAnyChild<Button>("Flag2Button");
		chooseButtons[2] = transform.FindAnyChild<Button>("Flag3Button");
		scoreText = transform.FindAnyChild<TextMeshProUGUI>("ScoreText");
		scrapsCountText = transform.FindAnyChild<TextMeshProUGUI>("ScrapsCountText");
		scoreMessageText = transform.FindAnyChild<TextMeshProUGUI>("ScoreMessageText");
		scoreMessageText.gameObject.SetActive(false);
		timer = transform.FindAnyChild<MiniGameTimer>("Timer");
		defaultDisabledColour = chooseButtons[0].colors.disabledColor;

		for (var b = 0; b < chooseButtons.Length; b++) {
			// Copying b into a per-iteration local gives each listener its own index; capturing b
			// directly would share one variable that ends at 3.
			var buttonIndex = b;
			chooseButtons[buttonIndex].onClick.AddListener(() => { DoAnswer(chooseButtons[buttonIndex]); });
		}

		// Answers stay locked until a spin has produced a flag.
		ChooseButtonsSetInteractable(false);

		spinButton = transform.FindAnyChild<Button>("SpinButton");
		spinButton.onClick.AddListener(() => {
			spinButton.GetComponent<Pulse>().enabled = false;
			spinButton.transform.scaleTo(0.5f, 1);
			spinButton.interactable = false;
			SetChooseButtonsQuestionMarks();
			// The scroll runs only after the ad callback fires, and the timer starts only once the
			// scroller reports the landed sprite; the timeout path passes null to DoAnswer,
			// meaning no button was picked.
			MyAdManager.ShowInterstitialOrVideo(() => {
				flagsScroller.Scroll(sprite => {
					flag = sprite;
					SetChooseButtonAnswers();
					timer.StartTimer(score, () => { DoAnswer(null); });
				});
			});
		});

		transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(() => {
			HUD.instance.mainMenu.gameObject.SetActive(true);
			GetComponent<TweenDialog>().HideDialog();
		} );
	}

	/// <summary>
	/// Awake has already wired all listeners, so the dialog can start hidden and be opened later
	/// through Show.
	/// </summary>
	void Start() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets a session: score and scraps go to zero, the spin button is restored to full size,
	/// pulsing and clickable, and flag images are cleared; the main menu is hidden only in the
	/// dialog's show callback.
	/// </summary>
	public void Show() {
		MyAdManager.ResetNextAdTime();
		score = 0;
		scraps = 0;
		spinButton.transform.localScale = Vector3.one;
		spinButton.interactable = true;
		spinButton.GetComponent<Pulse>().enabled = true;
		flagsScroller.ClearImages();
		SetChooseButtonsQuestionMarks();
		GetComponent<TweenDialog>().ShowDialog(() => {
			HUD.instance.mainMenu.gameObject.SetActive(false);
		});
	}

	void SetChooseButtonAnswers() {
		var hasFlag = false;
		ChooseButtonsSetInteractable(true);
		var randomFlags = new int[3];
		// Decoy indices step forward by 10 to 19 and wrap with Mathf.Repeat; e.g. with 50
		// pictures, 45 plus 12 gives 57, which wraps to 7.
		randomFlags[0] = UnityEngine.Random.Range(0, flagsScroller.pictureCount);
		randomFlags[1] = (int) Mathf.Repeat(randomFlags[0] + UnityEngine.Random.Range(10, 20), flagsScroller.pictureCount);
		randomFlags[2] = (int) Mathf.Repeat(randomFlags[1] + UnityEngine.Random.Range(10, 20), flagsScroller.pictureCount);
		for (var b = 0; b < chooseButtons.Length; b++) {
			// The button's name doubles as its answer key: DoAnswer compares it with the landed
			// flag's sprite name, and it also builds the Country_ localisation key.
			chooseButtons[b].name = flagsScroller.GetPicture(randomFlags[b]).name;
			chooseButtons[b].GetComponentInChildren<TextMeshProUGUI>().SetText(LocalizationManager.GetLocalizedValue("Country_" + chooseButtons[b].name));
			if (chooseButtons[b].name == flag.name)
				hasFlag = true;
		}
		// If no random pick matched the landed flag, one random button is overwritten with it, so
		// the right answer is always offered.
		if (hasFlag) return;
		var i = UnityEngine.Random.Range(0, chooseButtons.Length);
		chooseButtons[i].name = flag.name;
		chooseButtons[i].GetComponentInChildren<TextMeshProUGUI>().SetText(LocalizationManager.GetLocalizedValue("Country_" + flag.name));
	}

	/// <summary>
	/// Stops the timer before judging the answer; whichever path runs, the choices lock and the
	/// spin button is re-enabled for the next round.
	/// </summary>
	void DoAnswer(Button button) {
		timer.StopTimer();
		if (button != null) {
			if (flag.name == button.name) {
				DoCorrectAnswer(button);
			} else {
				DoWrongAnswer(button);
			}
		} else {
			// On timeout no button was chosen, so all three are marked red.
			for (var b = 0; b < chooseButtons.Length; b++) {
				SetButtonDisabledColor(chooseButtons[b], Color.red);
			}
			DoWrongAnswer(null);
		}
		ChooseButtonsSetInteractable(false);
		spinButton.interactable = true;
		spinButton.GetComponent<Pulse>().enabled = true;
	}

	void ChooseButtonsSetInteractable(bool value) {
		for (var b = 0; b < chooseButtons.Length; b++) {
			chooseButtons[b].interactable = value;
		}
	}

	void SetChooseButtonsQuestionMarks() {
		for (var b = 0; b < chooseButtons.Length; b++) {
			SetButtonDisabledColor(chooseButtons[b], defaultDisabledColour);
			chooseButtons[b].GetComponentInChildren<TextMeshProUGUI>(true).SetText("???");
		}
	}

	void DoCorrectAnswer(Button button) {
		SoundManager.instance.playSoundEffect("Disintegrate");
		SoundManager.instance.playSoundEffect("Spell");
		score++;
		// Integer Random.Range excludes the upper bound, so the roll is 6 to 11, multiplied by the
		// streak capped at 30; e.g. score 3 and roll 8 give 24 scraps, and the maximum is 11 × 30
		// = 330.
		var scrapsWon = UnityEngine.Random.Range(6, 12) * Mathf.Min(score, 30);
		scraps += scrapsWon;
		ShowScoreMessage(scrapsWon);
		if (button != null) {
			SetButtonDisabledColor(button, Color.green);
		}
		// The weekly mode key combines the game name with the current week of year and year, so
		// each week's scores go under a separate mode name.
		new LogEventRequest_POST_SCORE()
			.Set_GAME_MODE("NameThatFlag")
			.Set_GAME_MODE_WEEKLY("{0}_Week_{1}_Year_{2}".Fmt("NameThatFlag", DateTime.Today.WeekOfYear(), DateTime.Today.Year) )
			.Set_SCORE(score)
			.SetDurable(true)
			.Send(response => {});
		new LogEventRequest_ADD_CURRENCY()
			.Set_CURRENCY_REF(1)
			.Set_AMOUNT(scrapsWon)
			.Send(response => {
				// Achievements are checked only inside the currency response callback, after the
				// add request has answered.
				new CollectScrapsAchievements().DoScrapsCollectionAchievements(scrapsWon);
			});
	}

	void DoWrongAnswer(Button button) {
		SoundManager.instance.playSoundEffect("GameLost");
		var result = string.Empty;
		// Bands by streak length: 0, 1 to 4, exactly 5, 6 to 10, 11 to 15, 16 to 20, 21 to 30 and
		// 31 to 40 each pick a different message.
		if (score == 0) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose1");
		} else if (score <= 4) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose2");
		} else if (score <= 5) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose3");
		} else if (score <= 10) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose4");
		} else if (score <= 15) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose5");
		} else if (score <= 20) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose6");
		} else if (score <= 30) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose7");
		} else if (score <= 40) {
			result = LocalizationManager.GetLocalizedValue("MinigameLose8");
		}
		if (button != null) {
			SetButtonDisabledColor(button, Color.red);
		}
		var localisedText1 = LocalizationManager.GetLocalizedValue("MinigameSequence");
		var localisedText2 = LocalizationManager.GetLocalizedValue("MinigameIdentifiedFlags");
		MessageDialog.instance.Show("\n<color=orange><size=200%>{0}</size>\n\n<color=yellow>{1}\n\n<size=500%><color=green>{2}</size>\n\n<color=yellow>{3}\n ".Fmt(result, localisedText1, score, localisedText2), "Result");
		// Resetting after the dialog text is built keeps the final streak in the message while the
		// next round starts from zero.
		score = 0;
	}

	/// <summary>
	/// Button.colors is a ColorBlock struct, so it must be copied, changed and assigned back for
	/// the change to take effect.
	/// </summary>
	void SetButtonDisabledColor(Button button, Color color) {
		var cb = button.colors;
		cb.disabledColor = color;
		button.colors = cb;
	}

	void ShowScoreMessage(int scrapsWon) {
		var correct = LocalizationManager.GetLocalizedValue("MinigameCorrect");
		var clothScraps = LocalizationManager.GetLocalizedValue("MinigameClothScraps");
		scoreMessageText.SetText("<size=250%>{0}</size>\n+{1} {2}".Fmt(correct, scrapsWon, clothScraps));
		scoreMessageText.gameObject.SetActive(true);
		// Position and colour are reset because the previous message was left moved up and faded
		// out.
		scoreMessageText.transform.localPosition = Vector3.zero;
		scoreMessageText.color = Color.white;
		var moveVec = scoreMessageText.transform.localPosition + (Vector3.up * 300);
		var flow = new GoTweenFlow();
		var task = new GoTween(scoreMessageText.transform, 2, new GoTweenConfig().localPosition(moveVec).setEaseType(GoEaseType.Linear), result => {
			scoreMessageText.gameObject.SetActive(false);
			});

		var fade = new GoTween(scoreMessageText, 1, new GoTweenConfig().colorProp("color", Color.clear).setEaseType(GoEaseType.Linear));
		var task2 = new GoTween(scoreMessageText.transform, 1, new GoTweenConfig().scale(3, false).setEaseType(GoEaseType.Punch));
		// Timeline: a rise of 300 units over 2 seconds and a 1-second punch scale both start at 0;
		// the fade to clear starts at 1 second, so the text turns fully transparent just as the
		// rise ends and hides itself.
		flow.insert(0, task);
		flow.insert(0, task2);
		flow.insert(1, fade);
		flow.autoRemoveOnComplete = true;
		flow.play();
	}
}
