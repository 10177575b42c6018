/*
 * Builds a pairs puzzle from the Cube children of this object, gives each a random picture, and
 * removes cubes once two are selected. Awake must run before Start: it detaches any centre cube,
 * works out how often each picture repeats, keeps a copy of the picture list and fills a particle
 * pool shared by every Block. SetCubePictures uses up repeat counts from picturesInfo, so Reset
 * refills the list from picturesInfoCopy before dealing pictures again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Block: MonoBehaviour {
	public List<ImageInfo> picturesInfo;
	public ImageInfo[] picturesInfoCopy;

    /// <summary>
    /// Static, so every Block draws on the same pool of disintegrate effects.
    /// </summary>
    static List<ParticleSystem> disintegrateParticles = new List<ParticleSystem>();
    [SerializeField] ParticleSystem disintegratePrefab;
    ParticleSystem sparkle;
    protected Transform centreCube;
	int repeatCount;

	public List<Cube> selectedCubes = new List<Cube>();
	public List<Cube> allCubes = new List<Cube>();

    public System.Action BlocksMatched;

	/// <summary>
	/// Builds a new list on each read, keeping only cubes whose GameObject is active.
	/// </summary>
	public List<Cube> activeCubes {
		get {
			var activeCubes = new List<Cube>();
			for (int i = 0; i < allCubes.Count; i++) {
				if (allCubes[i].gameObject.activeSelf) activeCubes.Add(allCubes[i]);
			}
			return activeCubes;
		}
	}

	int _activeCubesCount;
	protected virtual int activeCubesCount {
		get {
			return _activeCubesCount;
		}
		// Each assignment also reports the new count to GameManager.
		set {
			_activeCubesCount = value;
			GameManager.instance.OnCubesRemoved(value);
		}
	}
	public static bool canClick = true;

    public int matchQty = 2;

    public string defaultDisintegrateClipName = "Disintegrate";

    public virtual void Awake() {
		if (IsOdd(transform.childCount)) {
            centreCube = transform.Find("CentreCube");
            // Unparenting drops the centre cube from childCount, so the count below is even.
            centreCube.SetParent(null);
            centreCube.gameObject.SetActive(false);
		}

		// With 16 cubes and 4 pictures this gives 16 / 8 * 2 = 4, so each picture is used four
		// times.
		repeatCount = (transform.childCount / (picturesInfo.Count * 2)) * 2;
		for (int i = 0; i < picturesInfo.Count; i++) {
			if (picturesInfo[i].repeatCount == 0) picturesInfo[i].repeatCount = repeatCount;
		}
		picturesInfoCopy = picturesInfo.ToArray();

        // Drops pooled systems Unity has already destroyed before the pool is topped up to four.
        disintegrateParticles.RemoveAll(particle => particle == null);
        if (disintegrateParticles.Count < 4) {
            for (int i = disintegrateParticles.Count; i < 4; i++) {
                var particle = Instantiate(disintegratePrefab);
                particle.transform.localScale = GameManager.instance.blockRotator.transform.localScale;
                disintegrateParticles.Add(particle);
            }
        }

		for (int i = 0; i < transform.childCount; i++) {
			allCubes.Add(transform.GetChild(i).GetComponent<Cube>());
		}
	}

	void Start() {
		SetCubePictures();
	}

	void SetCubePictures() {
		if (picturesInfoCopy == null || picturesInfoCopy.Length == 0) return;
		// An empty list means the last deal used up every picture, so counts are reset and the
		// list is refilled.
		if (picturesInfo.Count == 0) {
			foreach (var imageInfo in picturesInfoCopy) {
				imageInfo.repeatCount = repeatCount;
			}
			picturesInfo.AddRange(picturesInfoCopy);
			picturesInfoCopy = picturesInfo.ToArray();
		}
		GameManager.SetPictures(picturesInfo);
		for (int i = 0; i < transform.childCount; i++) {
			var cube = transform.GetChild(i).GetComponent<Cube>();
			// A picture leaves the list once its count reaches zero, so it appears at most that
			// many times.
			var imageInfo = picturesInfo[Random.Range(0, picturesInfo.Count)];
			cube.SetPicture(imageInfo);
			imageInfo.repeatCount -= 1;
			if (imageInfo.repeatCount == 0) picturesInfo.Remove(imageInfo);
		}
	}

	public void AddCube(Cube cube) {
		selectedCubes.Add(cube);
		if (selectedCubes.Count == 1) HUD.instance.selectedCubeDisplay.Show(cube);
		// The second selection goes straight to removal.
		if (selectedCubes.Count == 2) RemoveMatchingCubes();
	}

	protected virtual void RemoveMatchingCubes() {
		GameManager.instance.lastCubeRemoved = selectedCubes[0];
		GameManager.instance.AddScore();

        activeCubesCount -= selectedCubes.Count;
		// Runs from index 1 down to 0 because each pass removes an entry, which keeps index 0
		// valid.
		for (int i = 1; i >= 0; i--) {
			Disintegrate(i);
            selectedCubes[i].Hide();
			RemoveSelectedCube(selectedCubes[i]);
		}

        SoundManager.instance.playSoundEffect(defaultDisintegrateClipName, 0.5f);

        if (BlocksMatched != null) BlocksMatched();
	}

	public void ResetSelectedCubes() {
		for (int i = selectedCubes.Count - 1; i >= 0; i--) {
			selectedCubes[i].Reset();
			RemoveSelectedCube(selectedCubes[i]);			
		}
	}

	public virtual void Reset() {
		SetCubePictures();
		gameObject.SetActive(true);
		// Counts only cubes still parented here, so a detached centre cube is not counted.
		activeCubesCount = transform.childCount;
		selectedCubes.Clear();
		HUD.instance.selectedCubeDisplay.Hide();
		GetComponentInParent<BlockRotation>().ResetRotation();
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).GetComponent<Cube>().Reset();
			transform.GetChild(i).GetComponent<Cube>().DoAssembleAnimation(GameManager.instance.cubeAnimationSpeed);
		}
	}

	public static bool IsOdd(int value) {
		return value % 2 != 0;
	}

	public bool AlreadySelected(Cube cube) {
		// Compares only the first selected cube.
		return selectedCubes.Count > 0 && selectedCubes[0] == cube;
	}

	public void RemoveSelectedCube(Cube cube) {
		selectedCubes.Remove(cube);
		HUD.instance.selectedCubeDisplay.Hide();
	}

	public void Disintegrate(int index) {
		var particleScript = GetDisintegrateParticle();

		var rend = particleScript.GetComponent<Renderer>();
		var material = rend.material;
		var texture = (Texture2D)material.mainTexture;

		// Builds the particle texture the first time this pooled system is used.
		if (texture == null) {
			texture = TextureBuilder.GetEmptyTexture();
			rend.material.mainTexture = texture;
		}

		// Paints the cube's tile image onto the particles.
		texture.SetPixels(TextureBuilder.GetPixels(selectedCubes[index].imageInfo.tileNumber));
		texture.Apply();

		particleScript.transform.position = selectedCubes[index].transform.position;
		particleScript.Play();
	}

    ParticleSystem GetDisintegrateParticle() {
        foreach(var particle in disintegrateParticles) {
            if (!particle.isPlaying) return particle;
        }

        // When every pooled system is playing, a new one is added; it is not playing yet, so the
        // recursive call returns it.
        disintegrateParticles.Add(Instantiate(disintegratePrefab));
        return GetDisintegrateParticle();
    }

	public void KillTweens() {
		for (int i = 0; i < transform.childCount; i++) {
			var cube = transform.GetChild(i).GetComponent<Cube>();
			// Stops the running tweens on each cube's transform.
			Go.killAllTweensWithTarget(cube.transform);
		}
	}

   
}
