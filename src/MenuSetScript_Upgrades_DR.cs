using UnityEngine;

/// <summary>
/// Item menu offering a set of distinct instant-use items, highlighting the chosen one and showing
/// its description.
/// </summary>
public class MenuSetScript_Upgrades_DR : MenuSetScript_DR
{
	public MenuOptionScript_DR[] menuOptionObjs;
	public tk2dTextMesh windowTextMesh; //used when selecting instant use items

	private Vector3 originalItemScale;
	protected override void Start()
	{
		base.Start();
		windowTextMesh.text	= "Choose 1 Item To Use Instantly"; //REM for all other menus, defaults.
		windowTextMesh.Commit();

		if(menuOptionObjs != null && menuOptionObjs.Length > 0){
			for(int i = 0; i < menuOptionObjs.Length; i++){

				//populate the menu options based on stage
				#region upgrade menu populate

				menuOptionObjs[i].type = 0;

				if(name == "MenuSet_Offense" || name == "MenuSet_Defense"){
					while(menuOptionObjs[i].type == 0){ //make unique icons on each menu item
						menuOptionObjs[i].type = BaseObjectScript.theBoardScript.GetInstantUseItemType();
						for(int j = 0; j < i; j++){
							if(menuOptionObjs[i].type == menuOptionObjs[j].type){ //if repeat, parent loop repeats with new rand instant item
								menuOptionObjs[i].type = 0;
							}
						}
					}
					menuOptionObjs[i].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForInstantUseItemType(menuOptionObjs[i].type);
					menuOptionObjs[i].SetHighlighted(false);
				}

				#endregion
			}
		}


		// Assumes at least one option; an empty or unassigned array throws here despite the guard
		// above.
		originalItemScale = menuOptionObjs[0].sprite.scale; //for color / scale effect on highlighted item
	}
	protected override void Update()
	{		
		if(highlightedOption != null){
			//cute little effect for color change on selected option and scale bounce
			float curveVal = BaseObjectScript.theHudScript.curve_zeroOneZero.Evaluate(BaseObjectScript.theHudScript.halfSecondCurveTimer);
			
			// Scale pulses between 0.9x and 1.1x of the original as the curve goes 0 to 1 to 0.
			highlightedOption.sprite.scale = (0.9f + 0.2f * curveVal) * originalItemScale;
			
			Color origColor = BaseObjectScript.miscFuncs.GetColorForInstantItemType(highlightedOption.type);
			Color colorGap = Color.white;
			// At curve peak each channel becomes orig + (0.95 - orig) = 0.95, so the sprite pulses
			// from its item color toward near-white.
			colorGap.r = 0.95f - origColor.r;
			colorGap.g = 0.95f - origColor.g;
			colorGap.b = 0.95f - origColor.b;
			origColor += colorGap * curveVal;
			highlightedOption.sprite.color = origColor;
			//end effect
		}
	}

	//this is called by HudScript
	public override int GetAcceptedMenuOptionType()
	{
		int returnType = 0;
		
		// Returning 0 while any animation plays blocks accepting an item during show or hide.
		if(animation.isPlaying){ //don't reveal highlighted option during startup or opting out animation
			return returnType; //higher levels define what happens when type is null (0)
		}
		
		if(menuOptionObjs != null && menuOptionObjs.Length > 0 && highlightedOption != null){
			returnType = highlightedOption.type;
		}
		return returnType;
	}
	
	//this is called by HudScript
	public override Vector3 GetAcceptedMenuOptionPosition()
	{
		if(menuOptionObjs != null && menuOptionObjs.Length > 0 && highlightedOption != null){
			return highlightedOption.transform.position;
		}
		return new Vector3( 0,0,0 ); //otherwise return zero vector
	}
	
	//highlight the selected element, unhighlight all others
	public override void HighlightOption(Clickable option)
	{
		if(option == null){
			return;
		}
		
		if(menuOptionObjs == null){
			Debug.LogWarning("Need to assign menuOptionObjs for GUI element");
			return;
		}
		
		for(int i = 0; i < menuOptionObjs.Length; i++){
			if(menuOptionObjs[i] != null && menuOptionObjs[i] == option){
				this.highlightedOption = menuOptionObjs[i].GetComponent<MenuOptionScript_DR>();
				menuOptionObjs[i].SetHighlighted(true);

				if( acceptButton != null && acceptButton.textScript != null ){ //fade in Use button
					StartCoroutine(acceptButton.textScript.RevealText_TypingStyle());
				}
				
				if(windowTextMesh != null){ //reveal text corresponding to instant effect filled value set by menu anim
					windowTextMesh.text = BaseObjectScript.miscFuncs.GetInstantUseItemText(highlightedOption.type);
					windowTextMesh.Commit();
				}
			} else {
				menuOptionObjs[i].SetHighlighted(false);
			}
		}
	}	
}
