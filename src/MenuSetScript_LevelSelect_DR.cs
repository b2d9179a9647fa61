using UnityEngine;
using System.Collections;

/// <summary>
/// Level select page: one opponent per page, with prev/next paging, a difficulty label and a launch
/// code whose unknown tail keeps changing.
/// </summary>
public class MenuSetScript_LevelSelect_DR : MenuSetScript_DR{

	public tk2dSprite opponentSprite;
	public GlobeLevelSelectScript_DR globeLevelSelectObj;

	//...prefabs...
	public GameObject marker_firstButton;
	public GameObject buttonContainer;
	public GameObject prefab_levelButton;
	
	//...textmeshes...
	public TextScript_DR textScript_launchCode;
	private string text_knownLaunchCode;
	
	//...buttons...
	public Clickable button_difficulty;
	public Clickable button_prev;
	public Clickable button_next;
	
	//...data...
	private ClickableLevelSelect_DR[] levelSelectButtons;
	/// <summary>
	/// The loops below assume 8 slots: level numbers start at 2 per page and run i from start-2 to
	/// start+5, so the modulo maps each page onto slots 0..7.
	/// </summary>
	private int NUM_LEVELS_PER_PAGE = 8; //...this value must be an even multiple of 4 (since we squish 4 per row)...don't change this unless the art changes too...
	private bool isShowAnimFinished = false;
	private int updateCode = 0;

	//...constructor...
	public MenuSetScript_LevelSelect_DR(){}
	
	//...called on start...
	protected override void Start(){
		base.Start();
		button_prev.SetActiveAndVisible(false);
		button_next.SetActiveAndVisible(false);
		button_next.specialSprite.renderer.enabled = false;
		opponentSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(BaseObjectScript.theHudScript.GetCurrentEnemyNum());
		BaseObjectScript.theHudScript.ComputeKnownLaunchCode();
		textScript_launchCode.ClearVisibleText();
	}//...end of Start()...
	
	protected override void Update(){
		base.Update();
		// Counts 1,2,3,0 so the code text only redraws on every fourth frame.
		if(++updateCode > 3){ updateCode = 0; }
		if(updateCode == 0 && this.isShowAnimFinished && BaseObjectScript.theHudScript.launchCodeSize > 0){
			string tempLaunchCodeString = BaseObjectScript.theHudScript.knownLaunchCodeChars;
			// Always pads to 10 characters; with launchCodeSize 4, six random characters follow
			// the four known ones, e.g. a 4-char known code gives 4+6.
			int droppedCharsCount = 10 - BaseObjectScript.theHudScript.launchCodeSize;
			for(int i=0; i<droppedCharsCount; i++){ tempLaunchCodeString += this.GetRandomChar(); }
			textScript_launchCode.InstantlySetAndShowText(tempLaunchCodeString);
		}//...end if...
	}//...end of Update()...
	
	
	/// <summary>
	/// Each branch covers a 0.05 slice of Random.value, so the 20 characters are about equally
	/// likely and "0" takes the rest.
	/// </summary>
	private string GetRandomChar(){
		float randValue = Random.value;
		if(randValue > 0.95f){ return "Z";
		}else if(randValue > 0.9f){ return "Y";
		}else if(randValue > 0.85f){ return "X";
		}else if(randValue > 0.8f){ return "V";
		}else if(randValue > 0.75f){ return "T";
		}else if(randValue > 0.7f){ return "R";
		}else if(randValue > 0.65f){ return "Q";
		}else if(randValue > 0.6f){ return "P";
		}else if(randValue > 0.55f){ return "N";
		}else if(randValue > 0.5f){ return "L";
		}else if(randValue > 0.45f){ return "K";
		}else if(randValue > 0.4f){ return "J";
		}else if(randValue > 0.35f){ return "I";
		}else if(randValue > 0.3f){ return "E";
		}else if(randValue > 0.25f){ return "9";
		}else if(randValue > 0.2f){ return "6";
		}else if(randValue > 0.15f){ return "4";
		}else if(randValue > 0.1f){ return "3";
		}else if(randValue > 0.05f){ return "1"; }
		return "0";
	}//...end of GetRandomChar()...
	
	//...executed by menu control (when show animation has finished)...
	public override void ShowAnimFinished(){
		base.ShowAnimFinished();
		this.SetupDifficultyButton();
		StartCoroutine(this.SetupLevelButtons());
		globeLevelSelectObj.RevealGlobe();
		// Set last so Update only starts redrawing the code once the buttons and globe have been
		// started.
		this.isShowAnimFinished = true;
	}//...end of ShowAnimFinished()...
	
	
	//...creates level buttons...
	private IEnumerator CreateLevelButtons(){
		GameObject clone = null;
		Vector3 newPos = prefab_levelButton.transform.position;
		ClickableLevelSelect_DR newButton = null; 
		levelSelectButtons = new ClickableLevelSelect_DR[this.NUM_LEVELS_PER_PAGE];
		for(int i=0; i<this.NUM_LEVELS_PER_PAGE; i++){
			clone = (GameObject)Instantiate(prefab_levelButton);
			if(clone != null){
				newButton = clone.GetComponent<ClickableLevelSelect_DR>();
				if(newButton != null){
					newPos = this.marker_firstButton.transform.position;
					newPos.x += (i%4)*1.25f;
					// i/4 is 0 for slots 0-3 and 1 for slots 4-7, giving the second row one unit
					// lower.
					newPos.y -= (i/4); //...integer division!!!
					newButton.transform.position = newPos;
					newButton.transform.parent = this.buttonContainer.transform;
					levelSelectButtons[i] = newButton;
					levelSelectButtons[i].SetActiveAndVisible(false);
					levelSelectButtons[i].specialTextMesh.gameObject.active = false;
					levelSelectButtons[i].HideStarSprite();
					levelSelectButtons[i].lockSprite.renderer.enabled = false;
				}//...end of if the Clickable could be retrieved...
			}//...end of if the prefab could be instantiated...
			if(i%4 == 3){ yield return new WaitForEndOfFrame(); }
		}//...end of i loop...
	}//...end of CreateLevelButtons()...	
	
	
	//...executed when the show animation has finished...
	private void SetupDifficultyButton(){
		string difficultyString = BaseObjectScript.theMainScript.GetDifficultyStringName() + "\nDIFFICULTY";
		this.button_difficulty.textScript.SetFullText(difficultyString);
		base.StartCoroutine(this.button_difficulty.textScript.RevealText_TypingStyle());
	}//...end of SetupDifficultyButton()...
	
	
	//...executed from above or from the main script...
	public IEnumerator SetupLevelButtons(){
		float delay = 0.033f;
		int enemyNum = BaseObjectScript.theHudScript.GetCurrentEnemyNum(); //...gets the 'current' enemy, which is the enemy associated with the latest downloads level played...
		this.opponentSprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForEnemyType(enemyNum);
		
		//...resetting buttons...
		this.button_prev.SetActiveAndVisible(false);
		this.button_next.SetActiveAndVisible(false);
		this.button_next.specialSprite.renderer.enabled = false;
		
		//...showing the previous and/or next buttons...
		if(enemyNum > 0){
			yield return new WaitForSeconds(delay);
			this.button_prev.SetActiveAndVisible(true);
		}//...end if...
		// 6 is the last opponent, so next is only offered below it; the special sprite marks a
		// next opponent that is still locked.
		if(enemyNum < 6){
			yield return new WaitForSeconds(delay);
			this.button_next.SetActiveAndVisible(true);
			if(!BaseObjectScript.theHudScript.IsEnemyUnlocked(enemyNum+1)){ this.button_next.specialSprite.renderer.enabled = true; }
		}//...end if...
	
		//...creating the buttons if necessary...
		if(this.levelSelectButtons == null){
			yield return base.StartCoroutine(this.CreateLevelButtons());
			while(this.levelSelectButtons[0].doneLoading == false){ yield return new WaitForEndOfFrame(); } //...wait...
			yield return new WaitForSeconds(0.1f);
		}//...end if...
		
		//...the tutorial level is 0-1...
		if(enemyNum == 0){
		
			//...setting all buttons to inactive...
			for(int i=0; i<NUM_LEVELS_PER_PAGE; i++){
				this.levelSelectButtons[i].HideStarSprite();
				this.levelSelectButtons[i].lockSprite.renderer.enabled = false;
				this.levelSelectButtons[i].SetActiveAndVisible(false);
				this.levelSelectButtons[i].specialTextMesh.gameObject.active = false;
				yield return new WaitForSeconds(delay);
			}//...end i loop...
			
			//...make the tutorial appear...
			this.levelSelectButtons[1].name = "button_Level1";
			this.levelSelectButtons[1].SetButtonInfoAndMakeVisible(1, "0-1");
			this.levelSelectButtons[1].specialTextMesh.gameObject.active = true;
			// The text mesh is only edited a frame after being activated.
			yield return new WaitForEndOfFrame();
			levelSelectButtons[1].specialTextMesh.scale = new Vector3(0.3f, 0.3f, 1.0f);
			levelSelectButtons[1].specialTextMesh.text = "Tutorial";
			levelSelectButtons[1].specialTextMesh.Commit();
		
		//...the immortality level is 6-1 (unlisted in prefs as level42)...
		}else if(enemyNum == 6){
		
			//...setting all buttons to inactive...
			for(int i=0; i<NUM_LEVELS_PER_PAGE; i++){
				this.levelSelectButtons[i].HideStarSprite();
				this.levelSelectButtons[i].lockSprite.renderer.enabled = false;
				this.levelSelectButtons[i].SetActiveAndVisible(false);
				this.levelSelectButtons[i].specialTextMesh.gameObject.active = false;
				yield return new WaitForSeconds(delay);
			}//...end i loop...
			
			//...make the immortality level appear...
			this.levelSelectButtons[1].name = "button_Level42";
			this.levelSelectButtons[1].SetButtonInfoAndMakeVisible(42, "6-1");
			this.levelSelectButtons[1].specialTextMesh.gameObject.active = false;
			yield return new WaitForEndOfFrame();
			// A pref value of 1 marks the level as new.
			if(levelSelectButtons[1].specialTextMesh != null && P31Prefs.getInt("level" + 42) == 1){
				this.levelSelectButtons[1].specialTextMesh.gameObject.active = true;
				yield return new WaitForEndOfFrame();
				this.levelSelectButtons[1].specialTextMesh.text = "New";
				levelSelectButtons[1].specialTextMesh.scale = new Vector3(0.45f, 0.45f, 1.0f);
				levelSelectButtons[1].specialTextMesh.Commit();
			}//...end if...
		
		//...all other levels arranged in groups of 8...
		}else{
			int levelNum = 0;
			int slotNum = 0;
			// Opponent 1 starts at level 2, opponent 2 at 10, opponent 3 at 18: 2 +
			// (enemyNum-1)*8. The clamp keeps the start at 2 if enemyNum drops below 1.
			int startingLevelNum = 2 + Mathf.Clamp(enemyNum-1, 0, 999)*NUM_LEVELS_PER_PAGE;
			string visibleText = string.Empty;
			// For enemyNum 2, i runs 8..15, slots 0..7, levels 10..17, shown as "2-1".."2-8".
			for(int i=startingLevelNum-2; i<startingLevelNum+6; i++){
				slotNum = (i)%NUM_LEVELS_PER_PAGE;
				if(levelSelectButtons[slotNum] != null){
					yield return new WaitForSeconds(delay);
					levelNum = i+2;
					levelSelectButtons[slotNum].name = "button_Level" + levelNum;
					visibleText = enemyNum + "-" + (slotNum+1);
					levelSelectButtons[slotNum].SetButtonInfoAndMakeVisible(levelNum, visibleText);
					if(levelSelectButtons[slotNum].specialTextMesh != null){
						if(P31Prefs.getInt("level" + levelNum) == 1){
							this.levelSelectButtons[slotNum].specialTextMesh.gameObject.active = true;
							yield return new WaitForEndOfFrame();
							levelSelectButtons[slotNum].specialTextMesh.text = "New";
							levelSelectButtons[slotNum].specialTextMesh.scale = new Vector3(0.45f, 0.45f, 1.0f);
							levelSelectButtons[slotNum].specialTextMesh.Commit();
						}else{
							// Cleared explicitly because the button may still show "New" from an
							// earlier page.
							this.levelSelectButtons[slotNum].specialTextMesh.gameObject.active = false;
						}//...end if else...
					}//...end if...
				}//...end if...
			}//...end i loop...
		}//...end if else...
	}//...end of SetupLevelButtons()...
	
	
}//...end of class...
