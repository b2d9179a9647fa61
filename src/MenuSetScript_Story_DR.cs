using UnityEngine;

/// <summary>
/// Story window: shows the HUD's current story a page at a time. Continue goes to the next page and
/// closes the window after the last; skip closes it at once.
/// </summary>
public class MenuSetScript_Story_DR : MenuSetScript_DR
{
	public TextScript_DR textScript_story;

	string[] pages;
	int currentPage = 0;

	protected override void Start()
	{
		base.Start();
		pages = GetStoryPages(theHudScript.GetCurrentStoryNum());
	}

	public override void ShowAnimFinished()
	{
		base.ShowAnimFinished();
		ShowPage(0);
	}

	/// <summary>
	/// The story texts are not part of this build: every story is one blank page.
	/// </summary>
	string[] GetStoryPages(int storyNum)
	{
		return new string[] { string.Empty };
	}

	void ShowPage(int page)
	{
		currentPage = page;
		if (textScript_story != null)
		{
			textScript_story.SetFullText(pages[currentPage]);
			textScript_story.StartCoroutine("RevealText_TypingStyle");
		}
	}

	public void ContinueStory()
	{
		if (currentPage + 1 < pages.Length)
		{
			ShowPage(currentPage + 1);
		}
		else
		{
			theHudScript.CloseStoryWindow();
		}
	}

	public void SkipStory()
	{
		theHudScript.CloseStoryWindow();
	}
}
