using UnityEngine;

/// <summary>
/// Store screen that shows the player's memory total.
/// </summary>
public class MenuSetScript_RamStore_DR : MenuSetScript_DR{

	public TextScript_DR text_ram;

	//...constructor...
	public MenuSetScript_RamStore_DR(){}
	
	
	protected override void Start(){
		base.Start();
		// Cleared at start so the total only appears through the reveal once the screen has
		// finished showing.
		if(text_ram != null){ text_ram.ClearVisibleText(); }
	}//...end of Start()...
	
	//...called when the display animation starts...
	public override void ShowAnimStarted(){
		base.ShowAnimStarted();
	}//...end of ShowAnimStarted()...
	
	
	//...called when the display animation has finished...
	public override void ShowAnimFinished(){
		base.ShowAnimFinished();
		this.SetRamText();
	}//...end of ShowAnimFinished()...
	
	
	//...called from above and from BaseObjectScript...
	public void SetRamText(){
		if(this.text_ram != null){
			this.text_ram.SetFullText( "^3RAM:^0" + BaseObjectScript.thePlayerScript.GetRam() + "kB" );
			this.text_ram.StartCoroutine("RevealText_TypingStyle");
		}//...end of if...
	}//...end of SetRamText()...

}//...end of class...
