using UnityEngine;
using System.Collections;

/// <summary>
/// A text that types itself out a few characters a frame with the typing sound, or shows at once.
/// The text mesh's label at wake-up is the full text until SetFullText changes it.
/// </summary>
public class TextScript_DR : BaseObjectScript
{
	public tk2dTextMesh textMesh;
	public tk2dSlicedSprite button_slicedSprite;
	public bool revealTextAtEndOfMenuShowAnim = true;
	const int CHARS_PER_FRAME = 2;

	[HideInInspector]
	public bool isTyping = false;

	string fullText = null;
	// Raised by every reveal, clear or instant set, so a reveal still running from before stops.
	int revealNum = 0;

	void Awake()
	{
		if (textMesh == null)
		{
			textMesh = GetComponent<tk2dTextMesh>();
		}
		if (textMesh != null && fullText == null)
		{
			fullText = textMesh.text;
		}
	}

	public void SetFullText(string text)
	{
		fullText = text;
	}

	public IEnumerator RevealText_TypingStyle()
	{
		int myRevealNum = ++revealNum;
		isTyping = true;
		string text = (fullText != null) ? fullText : string.Empty;
		int shown = 0;
		while (shown < text.Length)
		{
			if (myRevealNum != revealNum)
			{
				yield break;
			}
			shown = Mathf.Min(shown + CHARS_PER_FRAME, text.Length);
			ShowText(text.Substring(0, shown));
			if (Time.frameCount % 3 == 0)
			{
				theMainScript.PlayThisSound(MainParentScript.SOUND_TYPING, false);
			}
			yield return null;
		}
		ShowText(text);
		isTyping = false;
	}

	public void ClearVisibleText()
	{
		revealNum++;
		isTyping = false;
		ShowText(string.Empty);
	}

	public void InstantlySetAndShowText(string text)
	{
		revealNum++;
		isTyping = false;
		fullText = text;
		ShowText(text);
	}

	void ShowText(string text)
	{
		if (textMesh != null)
		{
			textMesh.text = text;
			textMesh.Commit();
		}
	}
}
