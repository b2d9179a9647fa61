/*
 * Base menu panel. Each frame it pulses the colour of its listed texts and lets any key press
 * switch text reveals to instant mode. Its show and hide animation callbacks clear the flagged
 * texts when showing starts, start their typing once showing ends, and destroy the panel when
 * hiding ends. Subclasses override RevealAllText and build their sequences from
 * RevealIndividualTextWithDelays, which follows the skip state set in Update.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_DR : BaseObjectScript 
{
	public TextScript_DR[] pulsingTextScripts = null;



	protected MenuOptionScript_DR highlightedOption = null;

	public Clickable acceptButton = null;

	[HideInInspector]
	public bool allowButtonClicks = true;

	/// <summary>
	/// Set to false by the first key press and never set back, so the skip lasts for the rest of
	/// this panel's life.
	/// </summary>
	protected bool waitForTextReveal = true;
	float textRevealdelay = 0.35f;

	float pulseTimer = 0.0f;

	
	// Update is called once per frame
	protected virtual void Update () 
	{
		// Any key skips the remaining waits, and dropping the delay to zero also removes the pause
		// before value text is added.
		if(Input.anyKey == true && waitForTextReveal)
		{
			waitForTextReveal = false;
			textRevealdelay = 0.0f;
		}




		if(pulsingTextScripts != null)
		{	
			// The pulse pauses while any listed text is still typing or while the panel's
			// animation is playing.
			bool canPulse = true;
			foreach(TextScript_DR ts in pulsingTextScripts)
			{
				if(ts != null)
				{
					if(ts.isTyping || animation.isPlaying)		{ canPulse = false; }
				}
			}

			if(canPulse == true)
			{
				float curveEval = theHudScript.curve_oneZeroPause.Evaluate(pulseTimer);
                Color tempPulseColor = theHudScript.buttonTextColorTop;
				// The brightness offset is added to the top button colour. With curveEval 0.5,
				// each RGB channel is raised by 0.125.
				tempPulseColor += curveEval * new Color(0.25f, 0.25f, 0.25f);


				pulseTimer += theHudScript.GetTimeDelta();
				// The timer wraps instead of resetting, so 1.02 becomes 0.02 and the curve keeps
				// its phase.
				if(pulseTimer > 1.0f)	{ pulseTimer--; }

				Color tempActiveColor;

				foreach(TextScript_DR parentTextScript in pulsingTextScripts)
				{
					if(parentTextScript == null)		{ continue; }

					if(parentTextScript.button_slicedSprite != null)
					{
						// The music and sound buttons show the inactive colour while their setting
						// is off. Every other text takes the pulse colour.
						if(parentTextScript.button_slicedSprite.name == "button_Music")
						{
							if(theMainScript.GetMusicEnabled() == false)
							{
								tempActiveColor = theHudScript.buttonTextcolorInactive;	
							}
							else
							{
								tempActiveColor = tempPulseColor;
							}
						}
						else if(parentTextScript.button_slicedSprite.name == "button_Sound")
						{
							if(theMainScript.GetSoundEnabled() == false)
							{
								tempActiveColor = theHudScript.buttonTextcolorInactive;	
							}
							else
							{
								tempActiveColor = tempPulseColor;
							}
						}
						else
						{
							tempActiveColor = tempPulseColor;
						}
					}
					else
					{
						tempActiveColor = tempPulseColor;
					}




					if(parentTextScript.textMesh != null)
					{
						parentTextScript.textMesh.color = tempActiveColor;
						// Commit is needed for the text mesh to apply the new colour.
						parentTextScript.textMesh.Commit();
					}
				}
			}

		}
	}


	public void ShakeButtons()
	{
		// PunchButton is called on every option under this panel, including nested ones.
		MenuOptionScript_DR[] buttons = gameObject.GetComponentsInChildren<MenuOptionScript_DR>();
		foreach(MenuOptionScript_DR opTemp in buttons)
		{
			opTemp.PunchButton();
		}
	}


	public virtual void ShowAnimStarted()
	{
		HideAllText();
	}
	
	public virtual void ShowAnimFinished()
	{
		// RevealAllText is started here, so the virtual override in a subclass decides what is
		// revealed.
		StartCoroutine(RevealAllText());	//This coroutine should be overwritten by child classes, and uses the textscripts'/child's ShowText() functions.
	}

	public virtual void HideAnimFinished()
	{
		GameObject.Destroy(gameObject);
	}


	public void HideAndDisable(string animName)
	{
		if(animation != null)
		{
			animation.Play(animName);
			// Clicks stay blocked once hiding starts, because nothing in this class turns them
			// back on.
			allowButtonClicks = false;
		}
		else
		{
			Debug.LogWarning("MenuSet.HideAndDisable() failed to play the animation");
		}
	}



	/// <summary>
	/// After a 0.1 s wait, this starts typing on each flagged child text and does not wait for any
	/// of them to finish.
	/// </summary>
	protected virtual IEnumerator RevealAllText()
	{
		yield return new WaitForSeconds(0.1f);

		TextScript_DR[] textScripts = gameObject.GetComponentsInChildren<TextScript_DR>();
		foreach(TextScript_DR ts in textScripts)
		{
			if(ts.revealTextAtEndOfMenuShowAnim == true)
			{
				// The typing coroutine runs on the text script itself, so it belongs to that
				// component rather than to this panel.
				ts.StartCoroutine("RevealText_TypingStyle");
			}
		}
		
		yield return null;
	}
	
	protected virtual IEnumerator RevealAllTextInParentObj(GameObject parentObj)
	{
		yield return new WaitForSeconds(0.1f);
		
		TextScript_DR[] textScripts = parentObj.GetComponentsInChildren<TextScript_DR>();
		foreach(TextScript_DR ts in textScripts)
		{
			if(ts.revealTextAtEndOfMenuShowAnim == true)
			{
				// Unlike RevealAllText, this clears the visible text first, so an object that is
				// already showing text retypes it from empty.
				ts.ClearVisibleText();
				ts.StartCoroutine("RevealText_TypingStyle");
			}
		}
		
		yield return null;
	}



	/// <summary>
	/// Types mainText, waits, then appends valueText in one step with a tick sound; a skipped
	/// reveal shows mainText at once and replaces the waits with one frame.
	/// </summary>
	protected IEnumerator RevealIndividualTextWithDelays(TextScript_DR textScriptObj, string mainText, string valueText)
	{
		string tempText = mainText;
		textScriptObj.SetFullText(mainText);
		if(waitForTextReveal)
		{
			yield return textScriptObj.StartCoroutine("RevealText_TypingStyle");
		}
		else
		{
			textScriptObj.InstantlySetAndShowText(mainText);
			yield return new WaitForEndOfFrame();
		}


		if(valueText != string.Empty)
		{
			// The delay is 0.35 s, or 0 once a key press has skipped the reveal.
			yield return new WaitForSeconds(textRevealdelay);
			tempText += valueText;
			theMainScript.PlayThisSound(10, true);			//Plays when the value is appended after the main text.
			textScriptObj.InstantlySetAndShowText(tempText);
		}

		if(waitForTextReveal)
		{
			yield return new WaitForSeconds(textRevealdelay);
		}
		else
		{
			yield return new WaitForEndOfFrame();
		}

	}

	public void HideAllText()
	{
		TextScript_DR[] textScripts = gameObject.GetComponentsInChildren<TextScript_DR>();
		foreach(TextScript_DR ts in textScripts)
		{
			if(ts.revealTextAtEndOfMenuShowAnim == true)
			{
				ts.ClearVisibleText();
			}
		}
	}



	/// <summary>
	/// Nothing in this class assigns highlightedOption, so these two getters depend on a subclass
	/// having set it.
	/// </summary>
	public int GetHighlightedOptionType()
	{
		return highlightedOption.type;
	}

	public int GetHighlightedOptionSlot()
	{
		return highlightedOption.slot;
	}



	/// <summary>
	/// These defaults return type 0 and the origin, and HighlightOption does nothing, until a
	/// subclass overrides them.
	/// </summary>
	public virtual int GetAcceptedMenuOptionType()
	{
		return 0;
	}

	public virtual Vector3 GetAcceptedMenuOptionPosition()
	{
		return new Vector3(0, 0, 0);
	}


	public virtual void HighlightOption(Clickable option)
	{
	}



}
