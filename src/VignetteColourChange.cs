/*
 * Tints a vignette image by whether the player is in grass, at a death wall or both, fading
 * between colours over lerpDuration seconds. Each enter or exit method moves the four-state colour
 * type by one step. SetVignetteColour restarts the fade from the colour now on screen, and Update
 * lerps toward the current type's colour each frame until the timer goes below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class VignetteColourChange : MonoBehaviour
{

	[SerializeField]
	private Color regularColour;
	[SerializeField]
	private Color grassColour;
	[SerializeField]
	private Color deathWallColour;
	[SerializeField]
	private Color deathWallGrassColour;
	[SerializeField]
	private Image imageToColour;
	[SerializeField]
	private float lerpDuration;

	private Color lerpStartColour;
	private float lerpRemainingTime = 0;
	public static VignetteColourChange instance;

	void Awake () {
		instance = this;
		colourType = VignetteColour.REGULAR;
		imageToColour.color = regularColour;
	}

	public enum VignetteColour
	{
		REGULAR,
		GRASS,
		DEATH_WALL,
		DEATH_WALL_AND_GRASS
	}

	private VignetteColour colourType;
	private bool isInGrass;

	void SetVignetteColour(VignetteColour a_colourType) {
		// Repeating the current type returns early so a fade already running is not restarted.
		if (a_colourType == colourType)
			return;
		colourType = a_colourType;
		// Starting from the displayed colour lets an interrupted fade carry on smoothly instead of
		// jumping.
		lerpStartColour = imageToColour.color;
		lerpRemainingTime = lerpDuration;
	}


	public void OnEnterGrass() {
		isInGrass = true;
		switch(colourType) {
			case VignetteColour.GRASS:
			case VignetteColour.DEATH_WALL_AND_GRASS:
				break;
			case VignetteColour.REGULAR:
				SetVignetteColour(VignetteColour.GRASS);
				break;
			case VignetteColour.DEATH_WALL:
				SetVignetteColour(VignetteColour.DEATH_WALL_AND_GRASS);
				break;
		}
	}

	public void OnExitGrass() {
		isInGrass = false;
		switch(colourType) {
			case VignetteColour.REGULAR:
			case VignetteColour.DEATH_WALL:
				break;
			case VignetteColour.GRASS:
				SetVignetteColour(VignetteColour.REGULAR);
				break;
			case VignetteColour.DEATH_WALL_AND_GRASS:
				SetVignetteColour(VignetteColour.DEATH_WALL);
				break;
		}
	}

	public void OnEnterDeathWall() {
		switch(colourType) {
			case VignetteColour.DEATH_WALL:
			case VignetteColour.DEATH_WALL_AND_GRASS:
				break;
			case VignetteColour.REGULAR:
				SetVignetteColour(VignetteColour.DEATH_WALL);
				break;
			case VignetteColour.GRASS:
				SetVignetteColour(VignetteColour.DEATH_WALL_AND_GRASS);
				break;
		}
	}

	public void OnExitDeathWall() {
		switch(colourType) {
			case VignetteColour.REGULAR:
			case VignetteColour.GRASS:
				break;
			case VignetteColour.DEATH_WALL:
				SetVignetteColour(VignetteColour.REGULAR);
				break;
			case VignetteColour.DEATH_WALL_AND_GRASS:
				SetVignetteColour(VignetteColour.GRASS);
				break;
		}
	}

	void Update () {
		// The timer starts at zero, which is not below zero, so the first frame still runs once
		// and snaps to the regular colour.
		if (lerpRemainingTime < 0)
			return;

		Color targetColour;
		switch(colourType) {
			case VignetteColour.REGULAR:
				targetColour = regularColour;
				break;
			case VignetteColour.GRASS:
				targetColour = grassColour;
				break;
			case VignetteColour.DEATH_WALL:
				targetColour = deathWallColour;
				break;
			case VignetteColour.DEATH_WALL_AND_GRASS:
				targetColour = deathWallGrassColour;
				break;
			default:
				targetColour = regularColour;
				break;
		}

		// With lerpDuration 0.5 and 0.2 seconds left, the lerp factor is 1 - 0.2 / 0.5 = 0.6.
		lerpRemainingTime -= Time.deltaTime;
		if (lerpRemainingTime < 0)
			imageToColour.color = targetColour;
		else
			imageToColour.color = Color.Lerp(lerpStartColour, targetColour, 1 - lerpRemainingTime / lerpDuration);
	}
}
