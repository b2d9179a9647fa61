/*
 * Keeps the player's lasting progress and per-battle state on top of the shared competitor
 * behaviour. InitPlayer reads skill and mod levels, the five equipped skill and mod slots, ram and
 * lifetime counters from P31Prefs. SavePlayerStats writes them back, and most methods that change
 * them call it straight away. ResetObject clears the per-battle counters and then rebuilds health
 * through SetPlayerStats. Tile clears and instant-use items go through GiveTileAwards,
 * GiveCardMoney and TriggerInstantUseItem, which add mod bonuses before calling the base give
 * methods. A battle ends through LevelLost or LevelWon, both guarded by levelEnded.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript_DR : CompetitorScript
{
  public enum INPUT
  {
    /// <summary>
    /// MAXOPTIONS sits after the last real state, so its value is the count of input states, four.
    /// </summary>
    NONE,
    NEWLYDOWN,
    HELD,
    NEWLYUP,
    MAXOPTIONS
  }

  /// <summary>
  /// Set by DoLevelEndTasks and cleared by CleanGame. While it is true, Damage is ignored and
  /// LevelLost and LevelWon do nothing, so level-end work runs once per battle.
  /// </summary>
  [HideInInspector]
  public bool levelEnded;

  /// <summary>
  /// Lifetime total, loaded and saved through P31Prefs. IncrementTotalDamageTaken raises it
  /// together with damageFromCurrentBattle, and ResetObject sets only the per-battle figure back to
  /// zero.
  /// </summary>
  private int totalDamageTaken;
  protected int damageFromCurrentBattle;

  protected int numDeaths;
  /// <summary>
  /// Counts successful instant-use items this battle, clamped to 0..6. It lowers the radar XP
  /// multiplier in GiveModifiedRadarXp.
  /// </summary>
  private int numInstantUseItemsUsed;

  /// <summary>
  /// Lifetime count. DoLevelEndTasks adds the per-battle numNukesLaunched to it just before saving.
  /// </summary>
  [HideInInspector]
  public int totalNukesLaunched;

  [HideInInspector]
  public int numNukesLaunched;

  [HideInInspector]
  public int numTacticsUsed;

  protected float score;
  protected float bonusWinScore;
  protected float bonusScore;

  /// <summary>
  /// Only CleanGame writes these, setting both to 99999. Otherwise they are just read back through
  /// the getters.
  /// </summary>
  private float endLevelTimer = 999.0f;
  private float endLevelTimerMax = 999.0f;

  /// <summary>
  /// Loaded and saved through P31Prefs. InitSavedData raises any stored value below 100 to 100.
  /// </summary>
  private int ram;

  /// <summary>
  /// The slot arrays hold item ids, and 0 marks an empty slot. The level arrays are indexed by id:
  /// 0 is locked, 1 unlocked, 2 or more owned, and the cap is MAX_SKILL_MOD_LEVEL.
  /// </summary>
  private int[] activeSkills;
  private int[] skillLevels;
  private int[] activeMods;
  private int[] modLevels;

  /// <summary>
  /// Sets the length of both slot arrays. The level cap is 7.
  /// </summary>
  private int MAX_ACTIVE_SKILLS_MODS = 5;
  private int MAX_SKILL_MOD_LEVEL = 7;

  [HideInInspector]
  public int maxStatLevel = 25;

  private int statPoints = 20;
  private int missilesKicked;

  public int GetRam() {
    return ram;
  }

  public void GiveRam(int amount) {
    ram += amount;
  }

  public int GetActiveMod(int slot) {
    return activeMods[slot];
  }

  public int GetActiveSkill(int slot) {
    return activeSkills[slot];
  }

  public int GetModLevel(int mod) {
    return modLevels[mod];
  }

  public int GetSkillLevel(int skill) {
    return skillLevels[skill];
  }

  /// <summary>
  /// The null check covers calls made before Awake allocates the arrays. The index is not
  /// range-checked, so an id past the array length throws.
  /// </summary>
  public bool IsModLevelMaxed(int mod) {
    if (modLevels != null && modLevels[mod] >= MAX_SKILL_MOD_LEVEL)
      return true;
    return false;
  }

  public bool IsSkillLevelMaxed(int skill) {
    if (skillLevels != null && skillLevels[skill] >= MAX_SKILL_MOD_LEVEL)
      return true;
    return false;
  }

  /// <summary>
  /// Only raises a level from 0 to 1. A mod that is already unlocked keeps its level and nothing is
  /// saved.
  /// </summary>
  public void UnlockMod(int mod, bool saveIfUnlocked) {
    if (!IsModUnlocked(mod)) {
      modLevels[mod] = 1;
      if (saveIfUnlocked)
        SavePlayerStats();
    }
  }

  public void UnlockSkill(int skill, bool saveIfUnlocked) {
    if (!IsSkillUnlocked(skill)) {
      skillLevels[skill] = 1;
      if (saveIfUnlocked)
        SavePlayerStats();
    }
  }

  /// <summary>
  /// Unlocks first, so one call on a locked mod goes 0, then 1, then 2, reaching owned. At level 7
  /// the level stays put, but the save still happens.
  /// </summary>
  public void IncrementModLevel(int mod) {
    UnlockMod(mod, false);
    if (!IsModLevelMaxed(mod))
      modLevels[mod]++;
    SavePlayerStats();
  }

  public void IncrementSkillLevel(int skill) {
    UnlockSkill(skill, false);
    if (!IsSkillLevelMaxed(skill))
      skillLevels[skill]++;
    SavePlayerStats();
  }

  /// <summary>
  /// Clears only the first slot holding the id and returns that slot's index, or -1 if none holds
  /// it. It does not save, so the caller must persist the change, for example through SetModActive.
  /// </summary>
  public int RemoveActiveMod(int mod) {
    for (int a = 0; a < activeMods.Length; a++) {
      if (activeMods[a] == mod) {
        activeMods[a] = 0;
        return a;
      }
    }
    return -1;
  }

  public int RemoveActiveSkill(int skill) {
    for (int a = 0; a < activeSkills.Length; a++) {
      if (activeSkills[a] == skill) {
        activeSkills[a] = 0;
        return a;
      }
    }
    return -1;
  }

  /// <summary>
  /// Overwrites the slot without checking whether the id is already equipped elsewhere. It saves
  /// even when the arrays are missing.
  /// </summary>
  public void SetModActive(int mod, int slot) {
    if (activeMods != null) {
      activeMods[slot] = mod;
    }
    SavePlayerStats();
  }

  public void SetSkillActive(int skill, int slot) {
    if (activeSkills != null) {
      activeSkills[slot] = skill;
    }
    SavePlayerStats();
  }
  
  /// <summary>
  /// Only ids 1 through 12 can count as unlocked. Id 0, the empty-slot marker, is always reported
  /// locked.
  /// </summary>
  public bool IsModUnlocked(int mod) {
    if (mod > 0 && mod < 13) {
      if (modLevels != null && modLevels[mod] > 0)
        return true;
    }
    return false;
  }

  public bool IsSkillUnlocked(int skill) {
    if (skill > 0 && skill < 13) {
      if (skillLevels != null && skillLevels[skill] > 0)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Owned means level 2 or more, one step past the unlock level.
  /// </summary>
  public bool IsModOwned(int mod) {
    if (mod > 0 && mod < 13) {
      if (modLevels != null && modLevels[mod] >= 2)
        return true;
    }
    return false;
  }

  public bool IsSkillOwned(int skill) {
    if (skill > 0 && skill < 13) {
      if (skillLevels != null && skillLevels[skill] >= 2)
        return true;
    }
    return false;
  }

  /// <summary>
  /// The non-zero test makes IsModActive(0) false, even though empty slots hold 0.
  /// </summary>
  public bool IsModActive(int type) {
    if (activeMods != null) {
      for (int a = 0; a < activeMods.Length; a++) {
        if (activeMods[a] != 0 && activeMods[a] == type) {
          return true;
        }
      }
    }
    return false;
  }

  public bool IsSkillActive(int type) {
    if (activeSkills != null) {
      for (int a = 0; a < activeSkills.Length; a++) {
        if (activeSkills[a] != 0 && activeSkills[a] == type) {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Returns the first slot holding 0. It returns -1 when every slot is filled or the array is not
  /// yet allocated.
  /// </summary>
  public int GetEmptyModSlot() {
    if (activeMods != null) {
      for (int a = 0; a < activeMods.Length; a++) {
        if (activeMods[a] == 0) {
          return a;
        }
      }
    }
    return -1;
  }

  public int GetEmptySkillSlot() {
    if (activeSkills != null) {
      for (int a = 0; a < activeSkills.Length; a++) {
        if (activeSkills[a] == 0) {
          return a;
        }
      }
    }
    return -1;
  }
  
  public int GetNumMissilesKicked() {
    return missilesKicked;
  }

  public int GetScore() {
    return (int) score;
  }

  /// <summary>
  /// The sum is truncated only after the two floats are added.
  /// </summary>
  public int GetScorePlusBonus() {
    return (int) (score + bonusScore);
  }

  public int GetBonusWinScore() {
    return (int) bonusWinScore;
  }

  public int GetBonusScore() {
    return (int) bonusScore;
  }

  public int GetNumDeaths() {
    return numDeaths;
  }

  /// <summary>
  /// Also true when the opponent has died, so it depends on theOpponentScript being set.
  /// </summary>
  public bool IsLevelOver() {
    if (levelEnded || isDead || BaseObjectScript.theOpponentScript.isDead) {
      return true;
    }
    return false;
  }

  public void SetBonusWinScore(float num) {
    bonusWinScore = num;
  }

  public void SetBonusScore(float num) {
    bonusScore = num;
  }

  public void IncrementTotalDamageTaken(int amount) {
    damageFromCurrentBattle += amount;
    totalDamageTaken += amount;
  }

  public float GetEndLevelTimer() {
    return endLevelTimer;
  }

  public float GetEndLevelTimerMax() {
    return endLevelTimerMax;
  }

  public int GetTotalDamageTaken() {
    return totalDamageTaken;
  }

  public int GetDamageTakenFromCurrentBattle() {
    return damageFromCurrentBattle;
  }
  
  /// <summary>
  /// Only persists the current values; no field is changed here.
  /// </summary>
  public void ZeroOutAttributes() {
    SavePlayerStats();
  }

  /// <summary>
  /// awardType 1 reports a stage clear and 2 a bonus; any other value gets the generic message. The
  /// first two appear at a random height between 50 and 70 percent of the screen for 6 seconds. It
  /// always saves.
  /// </summary>
  public void AwardStatPoints(int amount, int awardType) {
    statPoints += amount;
    if (awardType == 1)
      BaseObjectScript.theHudScript.AddSystemMessageWithOptions("You gained " + amount + " coin for clearing the stage", (int) (Screen.height * Random.Range(0.5f, 0.7f)), 6.0f);
    else if (awardType == 2)
      BaseObjectScript.theHudScript.AddSystemMessageWithOptions("You gained " + amount + " coin for achieving the bonus", (int) (Screen.height * Random.Range(0.5f, 0.7f)), 6.0f);
    else
      BaseObjectScript.theHudScript.AddSystemMessage("You've gained " + amount + " coin(s)");
    SavePlayerStats();
  }

  /// <summary>
  /// Allocating here lets the null checks elsewhere pass. InitPlayer must run after Awake, because
  /// the loads index into these arrays.
  /// </summary>
  void Awake() {
    skillLevels = new int[ItemType.SKILL_MAXOPTIONS];
    modLevels = new int[ItemType.MOD_MAXOPTIONS];
    activeSkills = new int[MAX_ACTIVE_SKILLS_MODS];
    activeMods = new int[MAX_ACTIVE_SKILLS_MODS];
  }

  /// <summary>
  /// Each value lives under a key made of the array name plus its index, for example skillLevels3.
  /// SavePlayerStats writes under the same keys.
  /// </summary>
  private void InitModsAndSkills() {
    for (int a = 0; a < ItemType.SKILL_MAXOPTIONS; a++) {
      skillLevels[a] = P31Prefs.getInt("skillLevels" + a);
    }

    for (int a = 0; a < ItemType.MOD_MAXOPTIONS; a++) {
      modLevels[a] = P31Prefs.getInt("modLevels" + a);
    }

    for (int a = 0; a < MAX_ACTIVE_SKILLS_MODS; a++) {
      activeSkills[a] = P31Prefs.getInt("activeSkills" + a);
    }

    for (int a = 0; a < MAX_ACTIVE_SKILLS_MODS; a++) {
      activeMods[a] = P31Prefs.getInt("activeMods" + a);
    }

    // Missile Extraction is always unlocked, so a fresh save starts with at least that skill.
    if (GetSkillLevel(ItemType.SKILL_MISSILE_EXTRACT) < 1) {
      UnlockSkill(ItemType.SKILL_MISSILE_EXTRACT, false);
    }
  }

  protected override void Start() {
    base.Start();
  }

  /// <summary>
  /// Levels and slots must load before SetPlayerStats, because maximum health counts upgrades and
  /// checks the equipped Max Health mod.
  /// </summary>
  public void InitPlayer() {
    InitModsAndSkills();
    SetPlayerStats();
    InitSavedData();
  }

  private void InitSavedData() {
    // Ram is reloaded here, so the 100 floor applies on every load, not just to a fresh save.
    missilesKicked = P31Prefs.getInt("missilesKicked");
    ram = P31Prefs.getInt("ram");
    if (ram < 100)
      ram = 100;
    numDeaths = P31Prefs.getInt("numDeaths");
    totalDamageTaken = P31Prefs.getInt("totalDamageTaken");
    totalNukesLaunched = P31Prefs.getInt("totalNukesLaunched");
  }

  /// <summary>
  /// Loss is checked only while the main loop is running. LevelLost guards itself against repeat
  /// calls each frame.
  /// </summary>
  public override void MyUpdate() {
    base.MyUpdate();

    if (BaseObjectScript.theMainScript.gameState != (int)MainScript_DR.LOOP.RUNNING) {
      return;
    }

    if (health <= 0) {
      LevelLost();
    }
  }

  /// <summary>
  /// After the base turn, the Money and Radar mods, if equipped, pay their mod power once per turn.
  /// </summary>
  public override IEnumerator AdvanceTurn() {
    yield return StartCoroutine(base.AdvanceTurn());

    if (BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_MONEY)) {
      GiveMoney(BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_MONEY));
    }

    if (BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_RADAR)) {
      GiveRadarXp(BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_RADAR));
    }

    yield return null;
  }

  /// <summary>
  /// Returns 0 unless the Bonus mod is equipped and the chain has at least 8 tiles. The tile count
  /// is chain times mod power over 100, rounded up: a chain of 10 at power 25 gives 2.5, so 3
  /// tiles. Callers add the returned count to their award; this method only plays the effect.
  /// </summary>
  public int LaunchBonusTile(int theType, int chainLength, float time, float delay) {
    if (!BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_BONUS))
      return 0;
    if (chainLength < 8)
      return 0;

    int numTiles = 0;

    Vector3 tilePos = marker_mainTargetPos.transform.position;
    Vector3 endPoint = transform.position;
    int endType = 0;

    switch (theType) {
      case TileType.MISSILE:
        tilePos = marker_mainTargetPos.transform.position;
        endPoint = BaseObjectScript.theOpponentScript.transform.position;
        // endType is compared only with 0 in this method. A tile type outside the four cases
        // leaves it at 0, so nothing spawns and 0 is returned.
        endType = 1; // 1 = dmg
        break;
      case TileType.HEALTH:
        tilePos = marker_mainTargetPos.transform.position;
        endPoint = BaseObjectScript.thePlayerScript.marker_health.transform.position;
        endType = 4;
        break;
      case TileType.RADAR:
        tilePos = marker_mainTargetPos.transform.position;
        endPoint = BaseObjectScript.thePlayerScript.defenseXpAnimSprite.transform.position;
        endType = 3;
        break;
      case TileType.MONEY:
        tilePos = marker_mainTargetPos.transform.position;
        endPoint = BaseObjectScript.thePlayerScript.textMesh_money.transform.position;
        endType = 2;
        break;
    }

    if (endType != 0) {
      float num = chainLength * BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_BONUS) * 0.01f;
      numTiles = Mathf.CeilToInt(num);

      for (int a = 0; a < numTiles; a++) {
        Vector3 startPoint = tilePos;
        // The offsets are uneven: x moves by -0.35 to 0.5 and y by -0.5 to 0.35 around the target
        // marker.
        startPoint.x += Random.Range(-0.35f, 0.5f);
        startPoint.y += Random.Range(-0.5f, 0.35f);

        BaseObjectScript.theObjectsControllerScript.SpawnFX(startPoint, endPoint, theType, time, delay);
      }
      if (numTiles > 0)
        DrawBonusTileFloatingText(theType, numTiles);
    }

    return numTiles;
  }

  private void DrawBonusTileFloatingText(int theType, int numTiles) {
    string message = "Mod\nBonus\n+" + numTiles;
    BaseObjectScript.theHudScript.AddFloatingText(message, marker_mainTargetPos.transform.position, 5, 0.475f);
    BaseObjectScript.theHudScript.SetLastFloatingTextLifetime(2.5f);
    BaseObjectScript.theHudScript.SetLastFloatingTextSpeed(new Vector2(0, 0.075f));
    Color lastCol = BaseObjectScript.miscFuncs.GetColorForTileType(theType);
    BaseObjectScript.theHudScript.SetLastFloatingTextGradients(lastCol, Color.white);
  }

  /// <summary>
  /// Ignored once the level has ended. The damage tally and the globe effects, scaled by damage,
  /// run only when the base reports that damage was done.
  /// </summary>
  public override bool Damage(int damage, int damageType) {
    if (levelEnded) {
      return false;
    }
    bool didDamage = base.Damage(damage, damageType);

    if (didDamage) {
      IncrementTotalDamageTaken(damage);
      BaseObjectScript.theObjectsControllerScript.theGlobeObj.ActivateRedFx(damage);
      BaseObjectScript.theObjectsControllerScript.theGlobeObj.PunchScale(damage);
    }

    return didDamage;
  }

  protected override void Kill(int damageType) {
    base.Kill(damageType);
  }

  private void PrepPlayerForDeath(int damageType) {

  }

  /// <summary>
  /// numDeaths goes up before DoLevelEndTasks so that its save includes the new death.
  /// Random.Range(0, 5) on integers picks banner variant 0 to 4.
  /// </summary>
  private void LevelLost() {
    if (!levelEnded) {
      numDeaths++;
      DoLevelEndTasks();
      isDead = true;
      health = 0;
      BaseObjectScript.theHudScript.ShowLoseBanner(Random.Range(0, 5));
      BaseObjectScript.theHudScript.StartCoroutine("LevelFinished", false);
    }
  }
  
  public void LevelWon() {
    if (!levelEnded) {
      DoLevelEndTasks();
      BaseObjectScript.theHudScript.ShowWinBanner(Random.Range(0, 5));
      // The HUD runs LevelFinished with true here and with false in LevelLost.
      BaseObjectScript.theHudScript.StartCoroutine("LevelFinished", true);
    }
  }

  /// <summary>
  /// levelEnded is set first, so any call made during these steps finds the level already over. The
  /// nukes are folded in before SavePlayerStats writes the total.
  /// </summary>
  private void DoLevelEndTasks() {
    levelEnded = true;

    totalNukesLaunched += numNukesLaunched;

    AwardStatAchievements();
    SavePlayerStats();

    BaseObjectScript.theObjectsControllerScript.DoLevelEndTasks();
  }

  /// <summary>
  /// Successful items leave soundID at 0. An unknown type plays the error sound and is not counted.
  /// </summary>
  public override void TriggerInstantUseItem(int theType, Vector3 startPos) {
    base.TriggerInstantUseItem(theType, startPos);
    bool skillWorked = false;
    int soundID = 0;
    int skillPower = BaseObjectScript.miscFuncs.GetInstantUseItemPower(theType);

    Vector3 theEndPos = marker_mainTargetPos.transform.position;

    float inTime = 0.3f;
    float outTime = 0.5f;
    float centerDelay = 0.2f;

    switch (theType) {
      case ItemType.ATTACK_POTION: // POINT / DMG
        StartCoroutine(BaseObjectScript.theBoardScript.LaunchDirectDamageTactic(false, skillPower, startPos));
        skillWorked = true;
        break;
      case ItemType.HEALTH_POTION: // HEAL
        BaseObjectScript.theObjectsControllerScript.SpawnSkillActivationFX(startPos, theEndPos, 4, inTime, outTime, centerDelay);
        // The health is given after the combined in, out and center-delay times, so it lands when
        // the effect arrives.
        BaseObjectScript.thePlayerScript.StartCoroutine(GiveHealth(skillPower, (inTime + outTime + centerDelay)));
        skillWorked = true;
        break;
      case ItemType.MONEY_POTION: // MONEY
        // Money is aimed at the money sprite instead of the default target marker.
        theEndPos = moneySprite.transform.position;
        BaseObjectScript.theObjectsControllerScript.SpawnSkillActivationFX(startPos, theEndPos, 6, inTime, outTime, centerDelay);
        BaseObjectScript.thePlayerScript.StartCoroutine(GiveMoney(skillPower, (inTime + outTime + centerDelay)));
        skillWorked = true;
        break;
      case ItemType.HAND_GRENADE: // MISSILE
        StartCoroutine(BaseObjectScript.theBoardScript.ChangeTopRowToGrenades(startPos));
        skillWorked = true;
        break;
      case ItemType.HAND_BOMBER: // DAMAGE
        StartCoroutine(BaseObjectScript.theBoardScript.DamageEnemyTiles(startPos, skillPower));
        skillWorked = true;
        break;
      default:
        soundID = SoundManager.SoundTypes.ERROR;
        break;
    }

    BaseObjectScript.theMainScript.PlayThisSound(soundID, true);
    if (skillWorked) {
      numInstantUseItemsUsed++;
      // The cap of 6 keeps the later radar multiplier at or above 4 - 6 * 0.33 = 2.02.
      numInstantUseItemsUsed = Mathf.Clamp(numInstantUseItemsUsed, 0, 6);
    }
  }

  public override void ActivateBiohazard(Vector3 startPos) {
    base.ActivateBiohazard(startPos);
    // These values are set after the base call, so they replace whatever the base set.
    biohazardTurns = 5;
    biohazardDamage = 5;
  }

  public void GiveCardMoney(int numCardTilesCleared, float time, float delay) {
    // Card clears use the money bonus tile, so the bonus effect flies to the money text.
    int bonusMoney = BaseObjectScript.thePlayerScript.LaunchBonusTile(TileType.MONEY, numCardTilesCleared, time, delay);
    if (BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_CHAIN_BASE)) {
      bonusMoney += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_CHAIN_BASE);
    }
    // The bonus tiles and the base chain mod are added to the cleared count before halving, with integer
    // division rounding down. Example: 9 cleared, 2 bonus and 3 base chain gives (9 + 5) / 2 = 7.
    int totalMoney = (bonusMoney + numCardTilesCleared) / 2;
    GiveMoney(totalMoney);
  }

  /// <summary>
  /// Every money gain runs ScrubSkills on the board, including per-turn mod income and the Healthy
  /// Bonus payout.
  /// </summary>
  public override void GiveMoney(int amount) {
    base.GiveMoney(amount);
    BaseObjectScript.theBoardScript.ScrubSkills();
  }

  /// <summary>
  /// The base returns the health actually added. This can be less than amount when health reaches
  /// its maximum.
  /// </summary>
  public override int GiveHealth(int amount) {
    int hpGiven = base.GiveHealth(amount);

    // Nothing is paid when all the healing fits under the maximum.
    if (amount > hpGiven && IsModActive(ItemType.MOD_HEALTH_BONUS)) {
      // Healthy Bonus turns the health that full health turned away into money at the mod power
      // percent, rounded up. Example: 7 hp over at power 20 gives 1.4, which pays 2.
      float bonusMoney = (amount - hpGiven) * BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_HEALTH_BONUS) * 0.01f;
      int bonusMoneyRoundedUp = Mathf.CeilToInt(bonusMoney);
      GiveMoney(bonusMoneyRoundedUp);
    }

    return hpGiven;
  }

  /// <summary>
  /// Missile tiles and unknown types award nothing here. Health and money add the bonus tiles and
  /// the Chain Base power to the amount. Radar passes the base amount through the modified XP path,
  /// but the bonus goes to plain GiveRadarXp.
  /// </summary>
  public void GiveTileAwards(int awardType, int amount, float time, float delay) {
    int amountToGive = 1;
    switch (awardType) {
      case TileType.MISSILE: // DMG
        break;
      case TileType.HEALTH: // HP
        amountToGive = amount + BaseObjectScript.thePlayerScript.LaunchBonusTile(awardType, amount, time, delay);
        if (BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_CHAIN_BASE)) {
          amountToGive += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_CHAIN_BASE);
        }
        GiveHealth(amountToGive);
        break;
      case TileType.RADAR: // RADAR
        amountToGive = amount;
        GiveModifiedRadarXp(amountToGive);
        int totalBonus = BaseObjectScript.thePlayerScript.LaunchBonusTile(awardType, amount, time, delay);
        if (BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_CHAIN_BASE)) {
          totalBonus += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_CHAIN_BASE);
        }
        if (totalBonus > 0) {
          GiveRadarXp(totalBonus);
        }
        break;
      case TileType.MONEY: // MONEY
        amountToGive = amount + BaseObjectScript.thePlayerScript.LaunchBonusTile(awardType, amount, time, delay);
        if (BaseObjectScript.thePlayerScript.IsModActive(ItemType.MOD_CHAIN_BASE)) {
          amountToGive += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_CHAIN_BASE);
        }
        GiveMoney(amountToGive);
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// On level 1, XP is unscaled. On other levels the multiplier is 4 minus 0.33 per item used, and
  /// the result is floored: 5 XP after 2 items gives 5 * 3.34 = 16.7, so 16.
  /// </summary>
  public override void GiveModifiedRadarXp(int amount) {
    if (BaseObjectScript.theHudScript.GetCurrentLevelNum() == 1) {
      GiveRadarXp(amount);
    }
    else {
      float num = amount * (4.0f - (numInstantUseItemsUsed * 0.33f));
      int numFloored = Mathf.FloorToInt(num);
      GiveRadarXp(numFloored);
    }
  }

  private void AwardStatAchievements() {

  }

  /// <summary>
  /// CleanGame clears the end flags first. SetPlayerStats runs last, so health refills against the
  /// current equipped mods.
  /// </summary>
  public override void ResetObject() {
    base.ResetObject();
    CleanGame();

    damageFromCurrentBattle = 0;
    numInstantUseItemsUsed = 0;
    numNukesLaunched = 0;
    numTacticsUsed = 0;
    score = 0;
    SetBonusScore(0);
    // Every battle starts with 25 money, plus the Hoarding mod power in money and radar if that mod is equipped.
    money = 25;

    if (IsModActive(ItemType.MOD_ENDGAME_MONEY)) {
      money += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_ENDGAME_MONEY);
      // Hoarding gives its power as radar XP too, so the radar text is refreshed here.
      xp_radars += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_ENDGAME_MONEY);
      UpdateRadarText();
    }

    UpdateMoneyText();
    SetPlayerStats();
  }

  /// <summary>
  /// Writes the four scalar counters and every level and slot value under the keys
  /// InitModsAndSkills and InitSavedData read.
  /// </summary>
  public void SavePlayerStats() {
    int a = 0;

    P31Prefs.setInt("ram", ram);
    P31Prefs.setInt("numDeaths", numDeaths);
    P31Prefs.setInt("totalDamageTaken", totalDamageTaken);
    P31Prefs.setInt("totalNukesLaunched", totalNukesLaunched);

    for (a = 0; a < ItemType.SKILL_MAXOPTIONS; a++) {
      P31Prefs.setInt("skillLevels" + a, skillLevels[a]);
    }

    for (a = 0; a < ItemType.MOD_MAXOPTIONS; a++) {
      P31Prefs.setInt("modLevels" + a, modLevels[a]);
    }

    for (a = 0; a < activeSkills.Length; a++) {
      P31Prefs.setInt("activeSkills" + a, activeSkills[a]);
    }
    
    for (a = 0; a < activeMods.Length; a++) {
      P31Prefs.setInt("activeMods" + a, activeMods[a]);
    }
  }

  public void CleanGame() {
    isDead = false;
    levelEnded = false;
    endLevelTimer = 99999.0f;
    endLevelTimerMax = 99999.0f;
  }

  /// <summary>
  /// Maximum health is 50, plus 3 per upgrade, plus the Max Health mod power if it is equipped.
  /// Example: one skill at level 3 and one mod at level 2 give 3 upgrades, so 59. Health is then
  /// filled to that maximum.
  /// </summary>
  public void SetPlayerStats() {
    healthMax = 50;

    healthMax += GetNumUpgrades() * 3;

    if (IsModActive(ItemType.MOD_MAX_HEALTH)) {
      healthMax += BaseObjectScript.miscFuncs.GetModPower(ItemType.MOD_MAX_HEALTH);
    }

    health = healthMax;
    
    meleePoints = 0;
    rangedPoints = 0;
    BaseObjectScript.thePlayerScript.ComputeHealthMeter();
  }

  /// <summary>
  /// Each level above 1 counts as one upgrade, so unlock level 1 adds nothing and level 7 adds 6.
  /// </summary>
  private int GetNumUpgrades() {
    int numUpgrades = 0;
    if (skillLevels != null && modLevels != null) {
      for (int a = 0; a < skillLevels.Length; a++) {
        if (GetSkillLevel(a) >= 2) {
          numUpgrades += (GetSkillLevel(a) - 1);
        }
      }
      for (int a = 0; a < modLevels.Length; a++) {
        if (GetModLevel(a) >= 2) {
          numUpgrades += (GetModLevel(a) - 1);
        }
      }
    }
    return numUpgrades;
  }

  private void AddPoints(int amount, Vector3 objPos) {
    // Points arriving after death are dropped.
    if (isDead)
      return;

    IncreaseScore(amount);
  }

  private void IncreaseScore(float amount) {
    score += amount;
  }

  public void DEBUG_SetupSkillsAndMods(int level) {

  }

  /// <summary>
  /// Deletes the saved keys and then reloads through InitModsAndSkills, which unlocks Missile
  /// Extraction again. Ram is set straight to 100.
  /// </summary>
  public void FullReset() {
    DeletePlayerPrefKeys();
    InitModsAndSkills();
    ram = 100;
  }

  /// <summary>
  /// Removes the four per-index key families for indices below SKILL_MAXOPTIONS, plus the four
  /// scalar keys.
  /// </summary>
  private void DeletePlayerPrefKeys() {
    for (int a = 0; a < ItemType.SKILL_MAXOPTIONS; a++) {
      P31Prefs.removeObjectForKey("skillLevels" + a);
      P31Prefs.removeObjectForKey("modLevels" + a);
      P31Prefs.removeObjectForKey("activeSkills" + a);
      P31Prefs.removeObjectForKey("activeMods" + a);
    }
    P31Prefs.removeObjectForKey("ram");
    P31Prefs.removeObjectForKey("numDeaths");
    P31Prefs.removeObjectForKey("totalDamageTaken");
    P31Prefs.removeObjectForKey("totalNukesLaunched");
  }
}
