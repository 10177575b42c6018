/*
 * A puzzle cube that the player selects by tapping. A press and release within 50 units counts as
 * a click. A click while playing either deselects a cube that is already selected or, if its tile
 * number matches the first selected cube's, adds it to the current block's selection with a
 * pulsing tween. A mismatch costs 25 points and clears the selection. DoAssembleAnimation flies
 * the cube in from far away to its spherical or initial position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Cube: MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	protected Renderer rend;
	protected bool selected;

	GoTweenConfig config;
	GoTween tween;
    Vector3 initialPos;

	[HideInInspector]
	public CubeUVMapper uvMapper;

	[HideInInspector]
	public ImageInfo imageInfo;

	void Awake() {
		rend = GetComponent<Renderer>();
		// Scales to 1.25 and back, repeating forever (-1 iterations). The tween is added to Go
		// only on selection and removed on Reset or Hide.
		config = new GoTweenConfig().scale(1.25f).setEaseType(GoEaseType.Linear).setIterations(-1, GoLoopType.PingPong);
		tween = new GoTween(this.transform, 0.5f, config);

        // Captured once, as the layout position that DoAssembleAnimation returns to when the
        // layout is not spherical.
        initialPos = transform.localPosition;

        uvMapper = gameObject.AddComponent<CubeUVMapper>();
	}

    public void Hide() {
        Go.removeTween(tween);
        gameObject.SetActive(false);
    }

    public virtual Texture picture {
		get {
			return rend.material.mainTexture;
		}
	}

	public virtual void SetPicture(ImageInfo imageInfo) {
		uvMapper.MapUV(imageInfo.tileNumber);
		this.imageInfo = imageInfo;
	}

	public virtual Texture GetPicture() {
		return rend.material.mainTexture;
	}

    Vector2 startMousePos;
    public virtual void OnPointerUp(PointerEventData eventData) {
        // Pointer movement under 50 between press and release counts as a tap, so drags do not
        // select the cube.
        if ((eventData.position - startMousePos).magnitude < 50) {
            OnPointerClick(eventData);
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData) {
        startMousePos = eventData.position;
    }

    public virtual void OnPointerClick(PointerEventData eventData) {
		if (!GameManager.isPlaying) return;

		var currentBlock = GameManager.instance.currentBlock;
		var selectedCubes = GameManager.instance.currentBlock.selectedCubes;

		if (currentBlock.AlreadySelected(this)) {
			SoundManager.instance.playDeselectCubeSound();
			currentBlock.RemoveSelectedCube(this);
			Reset();
			return;
		}

		// With nothing selected, any cube is accepted. Otherwise DoCubesMatch also applies the
		// mismatch penalty.
		if (selectedCubes.Count > 0 && !DoCubesMatch(selectedCubes)) return;

        SelectCube();
	}

    public virtual void SelectCube() {
        SoundManager.instance.playSelectCubeSound();
        tween.restart(true);
        Go.addTween(tween);
        selected = true;
        GameManager.instance.currentBlock.AddCube(this);

    }

    public virtual bool DoCubesMatch(List<Cube> selectedCubes) {
        // Only the first selected cube is compared, because every cube admitted to the selection
        // passed this same check.
        if (selectedCubes[0].imageInfo.tileNumber != imageInfo.tileNumber) {
            GameManager.instance.DeductScore(25);
            GameManager.instance.currentBlock.ResetSelectedCubes();
            SoundManager.instance.playSoundEffect("BlockError");
            return false;
        }
        return true;
    }

    public virtual void Reset() {
        Go.removeTween(tween);
		transform.localScale = Vector3.one;
		selected = false;
		gameObject.SetActive(true);
	}

	public void DoAssembleAnimation (float duration = 2, GoEaseType easeType = GoEaseType.BounceOut) {

        if (GameManager.instance.spherical) {
            // Spherical layouts get a new random point at radius 4 on each call, so the target
            // differs between runs.
            transform.localPosition = Random.onUnitSphere * 4;
        }
        else {
            transform.localPosition = initialPos;
        }

		var targetPosition = transform.localPosition;
		var targetRotation = transform.localRotation;

		// Starts at a random point at radius 16, with zero scale and a random rotation. The three
		// tweens all begin at time 0 and return the cube to the saved targets.
		transform.localPosition = Random.onUnitSphere * 16;
		transform.localScale = Vector3.zero;
		transform.rotation = Random.rotation;

		var moveTween = new GoTween(this.transform, duration, new GoTweenConfig().localPosition(targetPosition).setEaseType(easeType));
		var scaleTween = new GoTween(this.transform, duration, new GoTweenConfig().scale(1.0f).setEaseType(easeType));
		var rotTween = new GoTween(this.transform, duration, new GoTweenConfig().localRotation(targetRotation).setEaseType(easeType));

		var flow = new GoTweenFlow();
		flow.insert(0, moveTween);
		flow.insert(0, scaleTween);
		flow.insert(0, rotTween);
		flow.autoRemoveOnComplete = true;
		flow.play();
	}
}
