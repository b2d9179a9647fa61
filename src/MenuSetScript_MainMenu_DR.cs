using UnityEngine;

/// <summary>
/// Main menu; hides the game-service buttons when the service is unavailable.
/// </summary>
public class MenuSetScript_MainMenu_DR : MenuSetScript_DR{

	public Clickable button_gamecenter_achievements;
	public Clickable button_gamecenter_leaderboards;
	public Clickable button_main_menu_quit;
	
	
	//...constructor...
	public MenuSetScript_MainMenu_DR(){}
	
	
	//...called on start...
	protected override void Start(){
		base.Start();
		// Checked once on Start; buttons stay hidden for the rest of this screen's life.
		if(GameCenterBinding.isGameCenterAvailable() == false){
			if(button_gamecenter_achievements != null){ 
				button_gamecenter_achievements.SetActiveAndVisible(false);
			}//...end if...
			if(button_gamecenter_leaderboards != null){ 
				button_gamecenter_leaderboards.SetActiveAndVisible(false);
			}//...end if...
		}//...end if...
	}//...end of Start()...
	
	
	//...executed when the show animation is started (by the menu control)...
	public override void ShowAnimStarted(){
		base.ShowAnimStarted();
	}//...end of ShowAnimStarted()...
	
	
	//...executed when the show animation has finished (by the menu control)...
	public override void ShowAnimFinished(){
		base.ShowAnimFinished();
		// The quit label's text is only revealed when the service is unavailable, matching the
		// hidden service buttons in Start.
		if(GameCenterBinding.isGameCenterAvailable() == false && button_main_menu_quit != null && button_main_menu_quit.textScript != null){
			button_main_menu_quit.textScript.StartCoroutine("RevealText_TypingStyle");
		}//...end if...
	}//...end of ShowAnimFinished()...
	
	
}//...end of class...
