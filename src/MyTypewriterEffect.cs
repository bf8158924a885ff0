using UnityEngine;

/// <summary>
/// Typewriter for the multi-message label: shows the label's text a few characters per frame
/// and, once all of it shows, brings back the window's Next button. A new text set on the label
/// starts it again from the beginning.
/// </summary>
public class MyTypewriterEffect : MonoBehaviour {

	public int charsPerFrame = 2;

	private UILabel label;
	private string fullText;
	private string shownText;
	private bool finished = true;

	void Awake () {
		label = GetComponent<UILabel>();
	}

	// Reopening the window types its text again, even when it is the same text.
	void OnEnable () {
		shownText = null;
	}

	void Update () {
		if (label.text != shownText) {
			fullText = label.text;
			shownText = "";
			finished = false;
		}
		if (finished) {
			return;
		}
		shownText = fullText.Substring(0, System.Math.Min(shownText.Length + charsPerFrame, fullText.Length));
		label.text = shownText;
		if (shownText.Length == fullText.Length) {
			finished = true;
			MultiMessageUIManager.Instance.ShowNextButton();
		}
	}
}
