using UnityEngine;

/// <summary>
/// Tutorial tip window that shows one panel per tipType and, when hidden, starts the follow-up step
/// chosen by the last tipType shown.
/// </summary>
public class MenuSetScript_Tooltip_DR : MenuSetScript_DR
{
	//reveal for images / tqxt in explanatory content
	#region Tooltip Containers
	public GameObject toolTipContainer;
	public GameObject instructionsObj_howToPlayCards;
	public GameObject instructionsObj_howToPlayCards_tactics;
	public GameObject instructionsObj_howToDrag;
	public GameObject instructionsObj_missiles;
	public GameObject instructionsObj_enemyTilesA;
	public GameObject instructionsObj_enemyTilesB;
	public GameObject instructionsObj_enemyTiles_damaged;
	public GameObject instructionsObj_enemyTiles_health;
	public GameObject instructionsObj_enemyTiles_money;
	public GameObject instructionsObj_enemyTiles_radar;
	public GameObject instructionsObj_skillsA;
	public GameObject instructionsObj_skills_replay;
	public GameObject instructionsObj_tile_function_health;
	public GameObject instructionsObj_tile_function_money;
	public GameObject instructionsObj_tile_function_radar;
	#endregion


	
	public Clickable button_next;
	public Clickable button_prev;
	
	/// <summary>
	/// Expected range 1..15; 0 or any value outside the switch reveals no panel but still fades the
	/// board tiles.
	/// </summary>
	private int tipType;

	[HideInInspector]
	public bool closingTasksAllowed = true; //for scripted and cut-scene tutorial searching

	public void ShowPrevTooltip()
	{
		// Tips cycle through 1..15 skipping 11; stepping back from 12 lands on 10, and stepping
		// back from 1 wraps to 15.
		tipType--;
		if(tipType == 11){ //skip tips 11 - skill icons, but show text
			tipType--;
		}
		if(tipType <= 0){
			tipType = 15;
		}
		HideAllTooltips();
		RevealCurrentTooltip();
	}
	public void ShowNextTooltip()
	{
		// Mirrors ShowPrevTooltip: forward from 10 lands on 12, and forward from 15 wraps to 1.
		tipType++;
		if(tipType == 11){ //skip tips 11 - skill icons, but show text
			tipType++;
		}
		if(tipType >= 16){
			tipType = 1;
		}
		HideAllTooltips();
		RevealCurrentTooltip();
	}

	//called from HudScript to reveal specific tooltip window
	public void SetWindowType(int newType)
	{
		tipType = newType;
	}
	
	#region MenuSet_Base method overrides

	//override Start to handle connecting the subscript in the anim finish method
	protected override void Start(){
		base.Start();
		HideAllTooltips();
		animation.Play("menu_show_down");
	}

	public override void ShowAnimStarted()
	{
		base.ShowAnimStarted();
	}
	//reveal the current tooltip on new GUI windows
	public override void ShowAnimFinished ()
	{
		RevealCurrentTooltip();
	}

	//commit to the closing tasks of the overall tooltip windows here
	//(such as revealing missiles for the missile explanation sequence)
	//THIS GETS TRIGGERED FOR REPLAY TOP LEVEL WINDOW!!!
	public override void HideAnimFinished ()
	{
		if(closingTasksAllowed){
			DoClosingTasks();
		}

		base.HideAnimFinished ();
	}

	#endregion

	#region helper methods

	//hide tooltips
	private void HideAllTooltips()
	{
		Vector3 hiddenPos = new Vector3(0,-999,0); //move wide of the game camera
		instructionsObj_howToPlayCards.transform.localPosition = hiddenPos;
		instructionsObj_howToPlayCards_tactics.transform.localPosition = hiddenPos;
		instructionsObj_howToDrag.transform.localPosition = hiddenPos;
		instructionsObj_missiles.transform.localPosition = hiddenPos;
		instructionsObj_enemyTilesA.transform.localPosition = hiddenPos;
		instructionsObj_enemyTilesB.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_damaged.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_health.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_money.transform.localPosition = hiddenPos;
		instructionsObj_enemyTiles_radar.transform.localPosition = hiddenPos;
		instructionsObj_skillsA.transform.localPosition = hiddenPos;
		instructionsObj_skills_replay.transform.localPosition = hiddenPos;
		instructionsObj_tile_function_health.transform.localPosition = hiddenPos;
		instructionsObj_tile_function_money.transform.localPosition = hiddenPos;
		instructionsObj_tile_function_radar.transform.localPosition = hiddenPos;
	}

	private void RevealCurrentTooltip()
	{
		// Case 11 is reachable only through SetWindowType, since prev/next never stop on it.
		switch(tipType){
		case 1:
			SetObjectsActive(instructionsObj_howToPlayCards);
			break;
		case 2:
			SetObjectsActive(instructionsObj_howToPlayCards_tactics);
			break;
		case 3:
			SetObjectsActive(instructionsObj_howToDrag);
			break;
		case 4:
			SetObjectsActive(instructionsObj_tile_function_health);
			break;
		case 6:
			SetObjectsActive(instructionsObj_tile_function_money);
			break;
		case 7:
			SetObjectsActive(instructionsObj_tile_function_radar);
			break;
		case 5:
			SetObjectsActive(instructionsObj_missiles);
			break;
		case 8:
			SetObjectsActive(instructionsObj_enemyTilesA);
			break;
		case 9:
			SetObjectsActive(instructionsObj_enemyTilesB);
			break;
		case 10:
			SetObjectsActive(instructionsObj_enemyTiles_damaged);
			break;
		case 12:
			SetObjectsActive(instructionsObj_enemyTiles_health);
			break;
		case 13:
			SetObjectsActive(instructionsObj_enemyTiles_money);
			break;
		case 14:
			SetObjectsActive(instructionsObj_enemyTiles_radar);
			break;
		case 11:
			SetObjectsActive(instructionsObj_skillsA);
			break;
		case 15:
			SetObjectsActive(instructionsObj_skills_replay);
			break;
		}
		
		// Tiles fade out on every reveal, including when no panel matches; the default closing
		// case fades them back in.
		BaseObjectScript.theBoardScript.FadeTilesOut( 0.1f, 0, true, true );
	}

	//called from Update_offlineTutorial to allow prev / next navigation of tipset
	//won't do much if closingTasksAllowed is false (i.e. scripted sequences have control instead of user)
	public void SetNavigationButtonsVisible(bool enabled) 
	{
		button_next.SetActiveAndVisible(enabled);
		button_prev.SetActiveAndVisible(enabled);
	}
	
	/// <summary>
	/// Tips 1, 3 and 8 chain into another HUD tooltip and leave the tiles faded; every other tip
	/// restores the tiles and the pause button.
	/// </summary>
	public void DoClosingTasks()
	{
		switch(tipType){
		case 3: //drag tutorial window forces pre-pre-play transition
			BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip((int)HUDScript_DR.HudTooltipType.CountDownMeter, false));
			break;
		case 8:	//E.T. tutorial cut-scene needs an extra bit of revealKey work
			BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip((int)HUDScript_DR.HudTooltipType.AdvanceCountdown, false));
			break;
		case 1:
			BaseObjectScript.theHudScript.StartCoroutine(BaseObjectScript.theHudScript.ShowTooltip((int)HUDScript_DR.HudTooltipType.SoundsOption, false));
			break;
		default:
			BaseObjectScript.theBoardScript.FadeTilesIn();
			BaseObjectScript.theBoardScript.pauseButton.SetActiveAndVisible(true);
			break;
		}
	}

	private void SetObjectsActive(GameObject parentObj)
	{
		// Zero local position is the on-screen slot; HideAllTooltips must run first or several
		// panels overlap there.
		parentObj.transform.localPosition = new Vector3(0,0,0);
		
		StartCoroutine(RevealAllTextInParentObj(parentObj));
		
		acceptButton.textScript.StartCoroutine("RevealText_TypingStyle");
	}
	#endregion
}
