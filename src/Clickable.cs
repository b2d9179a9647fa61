/*
 * A HUD button that lazily finds its sprite, sliced sprite, text mesh and text script on itself or
 * its children. Input reaches it as integer codes through ComputeInput. Hover swaps the sliced
 * sprite and its color. Activation, on input down or up per the flags, locks the button, notifies
 * the HUD and plays a random rotation and scale punch. After the longest punch, ResetElement
 * restores scale and color and unlocks it. Several behaviours depend on the GameObject's name, and
 * the code relies on the static HUD and main scripts being set before Start.
 */
using UnityEngine;
 
public class Clickable : BaseObjectScript
{
	public string buttonSpriteName_normal;
	public string buttonSpriteName_hover;
	
	tk2dSprite _sprite;
	/// <summary>
	/// Searches the object, then its children. A sprite tagged "Special" is not cached, so the
	/// getter returns null and searches again on every access. The setter lets callers assign a
	/// sprite directly.
	/// </summary>
	public tk2dSprite sprite
	{
		get
		{
			if (_sprite == null)
			{
				tk2dSprite theSprite = gameObject.GetComponent<tk2dSprite>();
				if (theSprite == null)
					theSprite = gameObject.GetComponentInChildren<tk2dSprite>();
				
				if (theSprite != null)
				{
					if (theSprite.tag != "Special")
						_sprite = theSprite;
				}
			}			
			return _sprite;		
		}
		set
		{
			_sprite = value;				
		}
	}
	
	tk2dSlicedSprite _spriteSliced;
	/// <summary>
	/// Unlike the other getters, this has no "Special" tag filter. A null result is searched for
	/// again on each access.
	/// </summary>
	public tk2dSlicedSprite spriteSliced
	{
		get
		{
			if (_spriteSliced == null)
			{
				_spriteSliced = gameObject.GetComponent<tk2dSlicedSprite>();
				if (_spriteSliced == null)
					_spriteSliced = gameObject.GetComponentInChildren<tk2dSlicedSprite>();
			}			
			return _spriteSliced;		
		}
		set
		{
			_spriteSliced = value;				
		}		
	}
	
	tk2dTextMesh _textMesh;
	/// <summary>
	/// Same search and "Special" exclusion as sprite. SetTextColors and SetActiveAndVisible skip
	/// the text when this is null.
	/// </summary>
	public tk2dTextMesh textMesh
	{
		get
		{
			if (_textMesh == null)
			{
				tk2dTextMesh theTextMesh = gameObject.GetComponent<tk2dTextMesh>();
				if (theTextMesh == null)
					theTextMesh = gameObject.GetComponentInChildren<tk2dTextMesh>();
				
				if (theTextMesh != null)
				{
					if (theTextMesh.tag != "Special")
						_textMesh = theTextMesh;
				}
			}
			return _textMesh;		
		}
		set
		{
			_textMesh = value;				
		}	
	}
	
	TextScript_DR _textScript;
	/// <summary>
	/// Same search and "Special" exclusion as sprite.
	/// </summary>
	public TextScript_DR textScript
	{
		get
		{
			if (_textScript == null)
			{
				TextScript_DR theTextScript = gameObject.GetComponent<TextScript_DR>();
				if (theTextScript == null)
					theTextScript = gameObject.GetComponentInChildren<TextScript_DR>();
				
				if (theTextScript != null)
				{
					if (theTextScript.tag != "Special")
						_textScript = theTextScript;
				}
			}
			return _textScript;		
		}
		set
		{
			_textScript = value;				
		}			
	}
	
	public TextScript_DR associatedTextScript;
	[HideInInspector]
	public bool doneLoading = false;
	
	[HideInInspector]
    public bool isClickable = true;
    
    public bool clickableOnStart = true;
	
	[HideInInspector]
	public Color originalButtonColor = Color.white;
	public bool useUniversalTextColor = true;
	
	public bool useGradientOverrides = false;
	public Color topColorOverride = Color.white;
	public Color bottomColorOverride = Color.white;
	
	public bool fadeButtonInWhileTyping = false;
	public tk2dTextMesh specialTextMesh;
	public tk2dSprite specialSprite;
	
	/// <summary>
	/// Runs iTween.Init on this object in Awake, before Start or any punch or scale tween.
	/// </summary>
	void Awake()
	{
		iTween.Init(this.gameObject);
	}
	

	/// <summary>
	/// Records the scale before any tween so ResetElement can return to it. The plain sprite's
	/// color is preferred over the sliced sprite's. Music and Sound buttons register with the HUD
	/// by name. doneLoading is set only after all of this.
	/// </summary>
	protected override void Start()
	{
		base.Start();
				
		originalScale = gameObject.transform.localScale;
		if (sprite != null)
		{
			originalButtonColor = sprite.color;
		}
		else if (spriteSliced != null)
		{
			originalButtonColor = spriteSliced.color;
		}		
		
		SetButtonColor();
		SetHoverActive(false);
		
		if (clickableOnStart == false)
		{
			SetActiveAndVisible(false);
		}
		
		if (name == "button_Music")
			BaseObjectScript.theHudScript.SetMusicButtonText(this);		
		if (name == "button_Sound")
			BaseObjectScript.theHudScript.SetSoundButtonText(this);

		doneLoading = true;
	}
	
	/// <summary>
	/// Pause, slot and level buttons keep their own colors. For every other button, only the sliced
	/// sprite takes the HUD's up color.
	/// </summary>
	public void SetButtonColor()
	{
		if (name == "button_Pause")
		{
			return;
		}
		else if (name.Contains("slot") || name.Contains("button_Level"))
		{
			return;
		}
		
		Color buttonColor = BaseObjectScript.theHudScript.color_buttonUp;
		
		if (spriteSliced != null)
		{
			spriteSliced.color = buttonColor;
		}
	}
	
	/// <summary>
	/// Sets the gradient top (color) and bottom (color2) from the overrides or the HUD's shared
	/// colors. It does nothing if neither flag is set. Music and Sound buttons take the inactive
	/// color on both ends while their setting is off. Commit is needed for the mesh to show the
	/// change.
	/// </summary>
	public void SetTextColors()
	{
		if (textMesh == null)
			return;
		
		if (!useUniversalTextColor && !useGradientOverrides)
			return;
		
		Color desiredTextColor = useGradientOverrides ? topColorOverride : BaseObjectScript.theHudScript.buttonTextColorTop;		
		if (name == "button_Music")
		{
			if (!BaseObjectScript.theMainScript.GetMusicEnabled())
				desiredTextColor = BaseObjectScript.theHudScript.buttonTextcolorInactive;
		}
		else if (name == "button_Sound")
		{
			if (!BaseObjectScript.theMainScript.GetSoundEnabled())
				desiredTextColor = BaseObjectScript.theHudScript.buttonTextcolorInactive;
		}		
		textMesh.color = desiredTextColor;
		
				
		desiredTextColor = useGradientOverrides ? bottomColorOverride : BaseObjectScript.theHudScript.buttonTextColorBottom;		
		if (name == "button_Music")
		{
			if (!BaseObjectScript.theMainScript.GetMusicEnabled())
				desiredTextColor = BaseObjectScript.theHudScript.buttonTextcolorInactive;
		}
		else if (name == "button_Sound")
		{
			if (!BaseObjectScript.theMainScript.GetSoundEnabled())
				desiredTextColor = BaseObjectScript.theHudScript.buttonTextcolorInactive;
		}	
		textMesh.color2 = desiredTextColor;
		
		textMesh.Commit();	
	}
	
	/// <summary>
	/// isActive is set before the HUD call, so ComputeInput drops any input that arrives during the
	/// activation. If the HUD rejects this object, the parent is offered instead. The reset is
	/// delayed by the longest punch time, which is 0 when no punch is configured.
	/// </summary>
	void Activate()
	{
		if (isActive == false && isClickable == true)
		{
			float largestAnimTime = 0f;
			
			isActive = true;
			
			if (!BaseObjectScript.theHudScript.ComputeClickableActivation(gameObject))
			{
				if (gameObject.transform.parent != null)
					BaseObjectScript.theHudScript.ComputeClickableActivation(gameObject.transform.parent.gameObject);
			}
			
			largestAnimTime = PunchButton();
			
			if (objState == onState)
			{
				SetHoverActive(false);
			}
			
			Invoke("OnActivationDone", largestAnimTime);
		}
	}
	
	/// <summary>
	/// Does nothing unless both sprite names are set. It notifies the HUD, then swaps only the
	/// sliced sprite's id and color (down color for hover, up color otherwise).
	/// </summary>
	void SetHoverActive(bool enabled)
	{
		if (buttonSpriteName_normal == string.Empty || buttonSpriteName_hover == string.Empty)
			return;
		
		BaseObjectScript.theHudScript.ActivateHover(gameObject, enabled);
		
		if (enabled)
		{
			if (buttonSpriteName_hover != string.Empty)
			{
				if (sprite != null)
				{
				}
				if (spriteSliced != null)
				{
					spriteSliced.spriteId = spriteSliced.GetSpriteIdByName(buttonSpriteName_hover);
					spriteSliced.color = BaseObjectScript.theHudScript.color_buttonDown;
				}
			}	
		}
		else
		{
			if (buttonSpriteName_normal != string.Empty)
			{
				if (sprite != null)
				{
				}
				if (spriteSliced != null)
				{
					spriteSliced.spriteId = spriteSliced.GetSpriteIdByName(buttonSpriteName_normal);
					spriteSliced.color = BaseObjectScript.theHudScript.color_buttonUp;
				}
			}	
		}
	}
	
	/// <summary>
	/// Clears the lock and hover state and tweens back to the Start scale over 0.3 s.
	/// </summary>
	void ResetElement()
	{
		
		isActive = false;
		objState = inactiveState;
		
		Vector3 tempScale = originalScale;
		iTween.ScaleTo(gameObject, iTween.Hash("x", tempScale.x, "y", tempScale.y, "z", tempScale.z, "easeType", "easeOutSine", "time", .3f));
		
		SetButtonColor();
	}
	
	public bool activateOnInputDown = false;
	public bool activateOnInputUp = false;
	bool isActive = false;
	
	Vector3 originalScale;
			
	public float clickPunchRotMin;
	public float clickPunchRotMax;

	public float clickPunchScaleMin;
	public float clickPunchScaleMax;
	public bool invertYPunchScale = true;
	
	public float activationTimeMin;
	public float activationTimeMax;
		
	/// <summary>
	/// 0 means not hovered; 1 means hovered.
	/// </summary>
	int objState = inactiveState;
	const int inactiveState = 0;
	const int onState = 1;
		
		
	/// <summary>
	/// Code 0 is hover exit, 1 is down, 2 is hover (enter the first time, stay after that) and 3 is
	/// up. Other codes are ignored, as is all input while an activation runs.
	/// </summary>
	public void ComputeInput(int inputType)
	{
		if (isActive == true)
			return;
		
		switch (inputType)
		{
			case 0:
				OnInputHoverExit();
				break;
			case 1:
				OnInputDown();								
				break;
			case 3:
				OnInputUp();				
				break;
			case 2:
				if (objState == onState)
					OnInputHoverStay();
				else
					OnInputHoverEnter();			
				break;
		}
	}
	
	void OnInputDown()
	{
		if (activateOnInputDown)
			Activate();
	}
	
	void OnInputStay()
	{
	}
	
	void OnInputUp()
	{
		if (activateOnInputUp)
			Activate();
	}
	
	void OnInputHoverEnter()
	{
		if (objState != onState)
		{
			objState = onState;
			SetHoverActive(true);
		}
	}
	
	void OnInputHoverStay()
	{
		if (objState == onState)
		{
		}
	}
	
	void OnInputHoverExit()
	{
		if (objState == onState)
		{
			objState = inactiveState;
			SetHoverActive(false);
		}
	}
	
	void OnActivationDone()
	{
		ResetElement();
	}
	
	/// <summary>
	/// Each punch runs only if its min or max is nonzero. The magnitude is random within the range
	/// and the sign flips half the time. The scale punch negates x when invertYPunchScale is set,
	/// so one axis grows while the other shrinks. Each punch draws its own duration, and the longer
	/// one is returned: 0.4 and 0.6 give 0.6.
	/// </summary>
	public float PunchButton()
	{
		float desiredVal;
		float largestAnimTime = 0f;
		
		if (clickPunchRotMin != 0f || clickPunchRotMax != 0f)
		{
			desiredVal = Random.Range(clickPunchRotMin, clickPunchRotMax);
			if (Random.value > .5f)
				desiredVal = -desiredVal;
			
			float actTime = Random.Range(activationTimeMin, activationTimeMax);
			largestAnimTime = actTime;
			iTween.PunchRotation(this.gameObject, new Vector3(0f, 0f, desiredVal), actTime);
		}
		if (clickPunchScaleMin != 0f || clickPunchScaleMax != 0f)
		{
			desiredVal = Random.Range(clickPunchScaleMin, clickPunchScaleMax);
			if (Random.value > .5f)
				desiredVal = -desiredVal;

			Vector3 punchVec = new Vector3(desiredVal, desiredVal, 0f);
			if (invertYPunchScale)
				punchVec.x = -punchVec.x;

			float actTime = Random.Range(activationTimeMin, activationTimeMax);
			if (actTime > largestAnimTime)
				largestAnimTime = actTime;
			
			iTween.PunchScale(this.gameObject, punchVec, actTime);	
		}
		
		return largestAnimTime;
	}
	
	public void SetSpriteColor(Color newColor)
	{
		if (sprite != null)
		{
			sprite.color = newColor;
		}
	}
	
	public virtual void SetHighlighted(bool highlight)
	{
	}
	
	/// <summary>
	/// Hides or shows every renderer found and turns the collider off or on along with them.
	/// </summary>
	public void SetActiveAndVisible(bool visible)
	{
		if (textMesh != null)
			textMesh.renderer.enabled = visible;
		if (sprite != null)
			sprite.renderer.enabled = visible;	
		if (spriteSliced != null)
			spriteSliced.renderer.enabled = visible;
		if (collider != null)
			collider.enabled = visible;
	}
}
