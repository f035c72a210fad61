// Stand-in for CameraFade (the screen-overlay fade component): keeps the overlay colour and moves it
// from the current colour to the target over the given time, frame by frame in Update. Nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color currentScreenOverlayColor = new Color(0f, 0f, 0f, 0f);

	Color fromColor;
	Color targetColor;
	float fadeDuration;
	float fadeTime;
	bool fading;

	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		currentScreenOverlayColor = newScreenOverlayColor;
		fading = false;
	}

	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		if (fadeDuration <= 0f)
		{
			SetScreenOverlayColor(newScreenOverlayColor);
			return;
		}
		fromColor = currentScreenOverlayColor;
		targetColor = newScreenOverlayColor;
		this.fadeDuration = fadeDuration;
		fadeTime = 0f;
		fading = true;
	}

	void Update()
	{
		if (!fading)
			return;
		fadeTime += Time.deltaTime;
		float t = Mathf.Clamp01(fadeTime / fadeDuration);
		currentScreenOverlayColor = Color.Lerp(fromColor, targetColor, t);
		if (t >= 1f)
			fading = false;
	}
}
