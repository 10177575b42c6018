/*
 * Lets the player turn the current puzzle block by panning. Start grabs the block, resets its
 * orientation and replaces all TouchKit recognizers with a single pan recognizer. Each pan step
 * then rotates the block, except while the zoom slider is being dragged.
 */
using UnityEngine;

public class BlockRotation: MonoBehaviour {
	Transform block;
	[SerializeField]
	Transform yaw, pitch;

	public float rotateSpeed = 5f;
	float speed = 500;

	float xInput, yInput;

	public void Start() {
		block = GameManager.instance.currentBlock.transform;
		ResetRotation();

        TouchKit.removeAllGestureRecognizers();

        TKPanRecognizer panRecognizer = new TKPanRecognizer(0.5f);
        panRecognizer.gestureRecognizedEvent += OnPan;
        panRecognizer.gestureCompleteEvent += (r) => {
            Debug.Log("pan gesture complete");
        };
        TouchKit.addGestureRecognizer(panRecognizer);
    }

    void OnPan(TKPanRecognizer r) {
        if (ZoomSlider.sliding) return;
        // Horizontal drag yaws and vertical drag pitches, each scaled by frame time and
        // rotateSpeed, and the x term is negated.
        Rotate(r.deltaTranslation.x * Time.deltaTime * -rotateSpeed, r.deltaTranslation.y * Time.deltaTime * rotateSpeed);
    }

	void Update() {
	}

	public void SetRotation(Quaternion rotation) {
		block.rotation = rotation;
	}

	public void Rotate(float yawRotation, float pitchRotation) {
		// Reparenting with world position kept leaves the block in place under each pivot, so yaw
		// turns about the yaw pivot and pitch about the pitch pivot.
		block.SetParent(yaw, true);
		yaw.Rotate(new Vector3(0, yawRotation, 0));
		block.SetParent(pitch, true);
		pitch.Rotate(new Vector3(pitchRotation, 0, 0));
	}

	public void ResetRotation() {
		SetRotation(Quaternion.Euler(320, 38.3f, 269.95f));
	}
}
