/*
 * Sets the per-frame update order for board, player, opponent, main script and globe, and runs
 * each turn as one chained sequence. Every attack, heal, defense or money gain has two parts: an
 * FX flies from a start position to the target, and a coroutine applies the effect after the same
 * time plus delay. The FX come from a fixed pool of 37 instances that is built once and reused by
 * taking the first inactive one. The pool is reset when objects are reset and cleared of active
 * effects at level end. Callers can poll IsAdvanceTurnActive to learn whether a turn sequence is
 * still running.
 */
using UnityEngine;
using System.Collections;

public class ObjectsController_DR : BaseObjectScript
{
    public GameObject fxPrefab;

    public GlobeScript_DR theGlobeObj;

    /// <summary>
    /// Pool filled by CreateFxIfNeeded. An entry counts as free when its GameObject is inactive.
    /// </summary>
    protected FxScript_DR[] fx;

    private Vector3 defaultStartScale;
    private Vector3 defaultEndScale;
    /// <summary>
    /// Set for the whole of AdvanceTurn, and also cleared by DoLevelEndTasks when a turn is stopped
    /// partway through.
    /// </summary>
    private bool advanceTurnActive = false;
    /// <summary>
    /// Pool size. SpawnFX returns false once all 37 entries are active at the same time.
    /// </summary>
    private int NUM_FX_MAX = 37;


    /// <summary>
    /// Counts entries that exist and are active. Returns 0 before the pool is built.
    /// </summary>
    public int GetNumActiveFX()
    {
        int numActiveFx = 0;

        if (fx != null)
        {
            foreach (FxScript_DR thisFx in fx)
            {
                if (thisFx && thisFx.gameObject.active)
                {
                    numActiveFx += 1;
                }
            }
        }

        return numActiveFx;
    }



    protected override void Start()
    {
        // Start scale is one tile wide in x and y, with z at 1. The SpawnFX overloads without
        // scale arguments read these two defaults.
        defaultStartScale = new Vector3(theBoardScript.GetTileWidth(), theBoardScript.GetTileWidth(), 1f);
        defaultEndScale = new Vector3(0.5f, 0.5f, 1f);

        CreateFxIfNeeded();
    }

    public void Update()
    {
        // Board, player and opponent update only while the main game runs with no menu open. The
        // main script and globe below update every frame.
        if (theMainScript.IsMainGameActive() && !theHudScript.IsAnyMenuActive())
        {
            if (theBoardScript != null) theBoardScript.BoardUpdate();
            if (thePlayerScript != null) thePlayerScript.MyUpdate();
            if (theOpponentScript != null) theOpponentScript.MyUpdate();
        }
        else if (theHudScript.IsStatScreenActive())
        {
        }

        theMainScript.MyUpdate();

        if (theGlobeObj != null) theGlobeObj.MyUpdate();
    }

    public bool IsAdvanceTurnActive()
    {
        return advanceTurnActive;
    }


    /// <summary>
    /// Steps run strictly in order: board, then opponent, then player, each waiting for the one
    /// before to finish, then the board's post-player step. This adds 0.1 s before and 0.3 s after.
    /// </summary>
    public IEnumerator AdvanceTurn()
    {
        advanceTurnActive = true;
        yield return new WaitForSeconds(.1f);

        // Started by name on the board script, so it runs on that object and is not stopped by
        // this controller's StopAllCoroutines. The opponent and player coroutines below do run on
        // this controller.
        yield return theBoardScript.StartCoroutine("AdvanceTurn_Board");
        yield return StartCoroutine(theOpponentScript.AdvanceTurn());
        yield return StartCoroutine(thePlayerScript.AdvanceTurn());
        theBoardScript.AdvanceTurn_Board_PostPlayer();
        yield return new WaitForSeconds(.3f);

        advanceTurnActive = false;

        // Runs after the flag is cleared, so IsAdvanceTurnActive already reports false here.
        theBoardScript.ScrubTileText();
    }


    /// <summary>
    /// The FX flight and the damage share time + delay, so damage lands as the effect arrives. For
    /// example, time 0.5 and delay 0.2 applies damage after 0.7 s. type only picks the visual; the
    /// damage type passed on is always Redline. Damage is applied whatever SpawnFX returns.
    /// </summary>
    public void AttackPlayer(Vector3 startingPos, int type, int damage, float time, float delay)
    {
        Vector3 endingPos = thePlayerScript.transform.position;
        SpawnFX(startingPos, endingPos, type, time, delay);
        StartCoroutine(DamagePlayer(damage, (int)FxScript_DR.FxType.Redline, time + delay));
    }

    /// <summary>
    /// Applies only the delayed damage and its globe trail, with no flying FX.
    /// </summary>
    public void AttackOpponent(int damage, float time, float delay)
    {
        StartCoroutine(DamageOpponent(damage, (int)FxScript_DR.FxType.Redline, time + delay));
    }

    public void AttackOpponent(Vector3 startingPos, int type, int damage, float time, float delay)
    {
        Vector3 endingPos = theOpponentScript.marker_mainTargetPos.transform.position;
        SpawnFX(startingPos, endingPos, type, time, delay);
        StartCoroutine(DamageOpponent(damage, (int)FxScript_DR.FxType.Redline, time + delay));
    }

    /// <summary>
    /// Same pattern as AttackOpponent. The FX flies to the opponent's main target marker, then a
    /// coroutine applies the gain and plays its sound after time + delay.
    /// </summary>
    public void HealOpponent(Vector3 startingPos, int type, int amount, float time, float delay)
    {
        Vector3 endingPos = theOpponentScript.marker_mainTargetPos.transform.position;
        SpawnFX(startingPos, endingPos, type, time, delay);
        StartCoroutine(GiveOpponentHealth(amount, time + delay));
    }

    public void OpponentDefenseActivated(Vector3 startingPos, int amount, float time, float delay)
    {
        Vector3 endingPos = theOpponentScript.marker_mainTargetPos.transform.position;
        // Always uses the RadarXp visual, and the gain goes to GiveRadarXp.
        SpawnFX(startingPos, endingPos, (int)FxScript_DR.FxType.RadarXp, time, delay);
        StartCoroutine(GiveOpponentDefense(amount, time + delay));
    }

    public void OpponentMoneyActivated(Vector3 startingPos, int amount, float time, float delay)
    {
        Vector3 endingPos = theOpponentScript.marker_mainTargetPos.transform.position;
        SpawnFX(startingPos, endingPos, (int)FxScript_DR.FxType.Money, time, delay);
        StartCoroutine(GiveOpponentMoney(amount, time + delay));
    }

    public bool SpawnFX(Vector3 startingPos, Vector3 targetPos, int type, float time, float delay)
    {
        return SpawnFX(startingPos, targetPos, defaultStartScale, defaultEndScale, type, time, delay);
    }

    /// <summary>
    /// Each float becomes a uniform x/y scale with z at 1. For example, 2 and 0.5 give (2,2,1) and
    /// (0.5,0.5,1).
    /// </summary>
    public bool SpawnFX(Vector3 startingPos, Vector3 targetPos, float startScaleFloat, float endScaleFloat, int type, float time, float delay)
    {
        Vector3 startScale = new Vector3(startScaleFloat, startScaleFloat, 1f);
        Vector3 endScale = new Vector3(endScaleFloat, endScaleFloat ,1f);
        return SpawnFX(startingPos, targetPos, startScale, endScale, type, time, delay);
    }

    /// <summary>
    /// Takes the first inactive entry in array order and returns true. Returns false with nothing
    /// shown when the pool is not built or every entry is active.
    /// </summary>
    public bool SpawnFX(Vector3 startingPos, Vector3 targetPos, Vector3 startScale, Vector3 endScale, int type, float time, float delay)
    {
        if (fx != null)
        {
            foreach (FxScript_DR thisFx in fx)
            {
                if (thisFx && !thisFx.gameObject.active)
                {
                    thisFx.ActivateFx_Attack(startingPos, targetPos, type, startScale, endScale, time, delay);
                    return true;
                }
            }
        }
        return false;
    }

    public bool SpawnSkillActivationFX(Vector3 startingPos, Vector3 targetPos, int type, float inTime, float outTime, float centerScreenDelay)
    {
        Vector3 centerDelayPos = new Vector3(0f, 0f, 0f);
        // The centre stop is the world origin, and the size is fixed at 2.75.
        return SpawnSkillActivationFX(startingPos, centerDelayPos, targetPos, type, 2.75f, inTime, outTime, centerScreenDelay);
    }

    /// <summary>
    /// Uses the same first-inactive search as SpawnFX, but the entry plays the giant skill effect,
    /// which pauses at centerDelayPos between inTime and outTime.
    /// </summary>
    public bool SpawnSkillActivationFX(Vector3 startingPos, Vector3 centerDelayPos, Vector3 targetPos, int type, float size, float inTime, float outTime, float centerScreenDelay)
    {
        if (fx != null)
        {
            foreach (FxScript_DR thisFx in fx)
            {
                if (thisFx && !thisFx.gameObject.active)
                {
                    thisFx.ActivateGiantSkillFx(startingPos, centerDelayPos, targetPos, type, size, inTime, outTime, centerScreenDelay);
                    return true;
                }
            }
        }
        return false;
    }

    IEnumerator DamageOpponent(int damage, int damageType, float delay)
    {
        theBoardScript.FadeTilesOut(0f, 0, true, false);
        // Damage of 17 or more counts as large; 16 still gives the small explosion.
        bool largeExplosion = damage > 16;
        // The trail is started on its own with the same delay, so it plays while this coroutine
        // waits.
        StartCoroutine(theGlobeObj.ShowTrail(true, delay, largeExplosion));

        yield return new WaitForSeconds(delay);

        // The opponent takes damage only after the delay.
        theOpponentScript.Damage(damage, damageType);
        yield return new WaitForSeconds(.1f);
    }

    public IEnumerator DamagePlayer(int damage, int damageType, float delay)
    {
        bool largeExplosion = damage > 16;
        StartCoroutine(theGlobeObj.ShowTrail(false, delay, largeExplosion));

        yield return new WaitForSeconds(delay);

        thePlayerScript.Damage(damage, damageType);
        // The voice line plays in the same frame the damage is applied.
        theMainScript.PlayBadRobotVoice(damage, .6f);

        yield return null;
    }

    /// <summary>
    /// The gain and its sound both wait for the full delay, so they fire together.
    /// </summary>
    IEnumerator GiveOpponentHealth(int amount, float delay)
    {
        yield return new WaitForSeconds(delay);
        theOpponentScript.GiveHealth(amount);
        theMainScript.PlayThisSound(SoundManager.SoundTypes.SFX_ROBOT_HEAL_ATTACK, false);
    }

    IEnumerator GiveOpponentDefense(int amount, float delay)
    {
        yield return new WaitForSeconds(delay);
        theOpponentScript.GiveRadarXp(amount);
        theMainScript.PlayThisSound(SoundManager.SoundTypes.SFX_RADAR_ADVANCE, false);
    }

    IEnumerator GiveOpponentMoney(int amount, float delay)
    {
        yield return new WaitForSeconds(delay);
        theOpponentScript.GiveMoney(amount);
        theMainScript.PlayThisSound(SoundManager.SoundTypes.SFX_MONEY_ADVANCE, false);
    }


    /// <summary>
    /// Does anything only when the pool is null, so the call from ResetFX costs nothing once the
    /// pool is built. Instances are placed at (500,-500,-500) and named with the prefab name plus
    /// index, from _0 to _36.
    /// </summary>
    private void CreateFxIfNeeded()
    {
        if (fx == null)
        {
            Vector3 fxSpawnPos = new Vector3(500f, -500f, -500f);
            fx = new FxScript_DR[NUM_FX_MAX];

            GameObject fxParent = GameObject.Find("_FX");
            if (fxParent == null)
            {
                // Creation still goes ahead; instances simply stay at the scene root.
                Debug.LogWarning("FX could not be placed in _FX");
            }

            for (int i = 0; i < NUM_FX_MAX; i++)
            {
                GameObject thisFx = SpawnObject(fxPrefab, fxSpawnPos);
                thisFx.name = fxPrefab.name + "_" + i;
                if (fxParent != null)
                {
                    thisFx.transform.parent = fxParent.transform;
                }
                fx[i] = thisFx.GetComponent<FxScript_DR>();

                if (!fx[i] || !fx[i].gameObject)
                {
                    // Only logs. The slot can stay null, which is why the loops elsewhere check
                    // each entry before use.
                    Debug.LogError("Fx creation is broke like a joke");
                }
            }
        }
    }

  

    /// <summary>
    /// Deactivates every entry, active or not, whereas KillActiveFX touches only active ones.
    /// </summary>
    public void ResetFX()
    {
        CreateFxIfNeeded();

        for (int i = 0; i < NUM_FX_MAX; i++)
        {
            if (fx[i] != null)
            {
                fx[i].DeactivateFx();
            }
            else
            {
                Debug.LogWarning("fx[i].DeactivateFx() is null");
            }
        }
    }

    /// <summary>
    /// Destroys the instances but keeps the array, so CreateFxIfNeeded will not build a new pool
    /// afterwards.
    /// </summary>
    public void DestroyFx()
    {
        if (fx != null)
        {
            foreach (FxScript_DR thisFx in fx)
            {
                if (thisFx)
                {
                    Object.Destroy(thisFx.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Stops this controller's pending turn, damage and opponent gain coroutines (the damage ones
    /// are started from their iterators, which a stop by name does not reach), then clears the
    /// busy flag so a new level does not wait on a turn that was cut off.
    /// </summary>
    public void DoLevelEndTasks()
    {
        // Only coroutines started on this controller stop. One started on another script, such as
        // AdvanceTurn_Board, is not stopped by this call.
        StopAllCoroutines();
        advanceTurnActive = false;

        theBoardScript.DoLevelEndTasks();
        KillActiveFX();
    }

    /// <summary>
    /// Only entries that are currently active are deactivated.
    /// </summary>
    private void KillActiveFX()
    {
        foreach (FxScript_DR thisFx in fx)
        {
            if (thisFx != null && thisFx.gameObject.active)
            {
                thisFx.DeactivateFx();
            }
        }
    }

    public void StartNewGame()
    {
        // The board itself is not revealed here, though HideObjects hides it; only its skill
        // container and pause button are shown.
        RevealObjects();
    }

    #region ObjectToggling

    public void HideObjects()
    {
        theGlobeObj.HideGlobe();
        theBoardScript.HideBoard(false, false);
        theBoardScript.HideSkillContainer();
        theBoardScript.pauseButton.SetActiveAndVisible(false);
        thePlayerScript.Hide();
        theOpponentScript.Hide();
    }
    public void RevealObjects()
    {
        theGlobeObj.RevealGlobe();
        theBoardScript.RevealSkillContainer();
        theBoardScript.pauseButton.SetActiveAndVisible(true);
        thePlayerScript.Reveal();
        theOpponentScript.Reveal();
    }
    #endregion

    /// <summary>
    /// Player and opponent reset first, then the board, then this controller and its FX, with an
    /// end-of-frame wait between each stage.
    /// </summary>
    public IEnumerator ResetAllObjects()
    {
        thePlayerScript.ResetObject();
        theOpponentScript.ResetObject();
        yield return new WaitForEndOfFrame();

        theBoardScript.ResetObject();
        yield return new WaitForEndOfFrame();

        ResetObject();
    }

    /// <summary>
    /// The base reset runs first, then every FX is deactivated. ResetFX builds the pool first if
    /// Start has not built it yet.
    /// </summary>
    public override void ResetObject()
    {
        base.ResetObject();
        ResetFX();
    }

    public void DestroyObjects()
    {
    }

    public GameObject SpawnObject(UnityEngine.Object obj, Vector3 pos)
    {
        GameObject thisObj = Instantiate(obj) as GameObject;
        // The position is set after Instantiate, so the copy appears at pos rather than at the
        // prefab's stored position.
        thisObj.transform.position = new Vector3(pos.x, pos.y, pos.z);

        return thisObj;
    }
}
