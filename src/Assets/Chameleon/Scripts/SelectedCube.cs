/*
 * Shows a spinning preview of the selected cube. Awake adds a UV mapper and deactivates the
 * object, Show bounces it up from zero scale with the cube's tile mapped onto it, and Hide shrinks
 * it away. Clicking it plays the deselect sound and clears the current block's selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectedCube: MonoBehaviour, IPointerClickHandler {
	Renderer rend;
	bool hiding;
	Vector3 initialScale;
	CubeUVMapper uvMapper;

	void Awake() {
		rend = GetComponent<Renderer>();
		uvMapper = gameObject.AddComponent<CubeUVMapper>();
		gameObject.SetActive(false);
		initialScale = transform.localScale;
	}

	public void Show(Cube cube) {
		transform.localScale = Vector3.zero;
        Go.defaultEaseType = GoEaseType.BounceOut;
		transform.scaleTo(0.75f, initialScale.x);
		uvMapper.MapUV(cube.imageInfo.tileNumber);
		gameObject.SetActive(true);        
	}

	public void Hide() {
        // The hiding flag ignores repeat calls until the shrink tween's completion handler
        // deactivates the object and clears it.
        if (hiding) return;
        Go.defaultEaseType = GoEaseType.BackIn;
        hiding = true;
        transform.scaleTo(0.35f, 0).setOnCompleteHandler((result) => { gameObject.SetActive(false); hiding = false; });
	}

	void Update() {
		var rotationVector = new Vector3(20, 20, 20) * Time.deltaTime;
		transform.Rotate(rotationVector);
	}

	public void OnPointerClick(PointerEventData eventData) {
        SoundManager.instance.playDeselectCubeSound();
		GameManager.instance.currentBlock.ResetSelectedCubes();
	}
}
