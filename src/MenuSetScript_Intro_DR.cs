/*
 * Intro menu that runs the base reveal and then clears the optional loading text two seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_Intro_DR : MenuSetScript_DR
{
	//==============================================================================================
	public TextScript_DR text_loading = null;
	


	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		
	}
	
	public override void ShowAnimFinished()
	{
		base.ShowAnimFinished();
		// Starting it by name lets StopCoroutine cancel it by that string, and its wait runs
		// alongside the base reveal.
		StartCoroutine("ClearLoadingText");
	}

	IEnumerator ClearLoadingText()
	{
		yield return new WaitForSeconds(2.0f);
		if(text_loading != null)
		{
			text_loading.ClearVisibleText();
		}
	}
}
