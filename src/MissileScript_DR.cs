/// <summary>
/// Starts inactive once base setup in Start has run. ResetObject turns it back on before the base
/// reset. Explode plays the robot-fail sound and then turns it off again.
/// </summary>
public class MissileScript_DR : BaseObjectScript
{
    public bool playSound = true;

    protected override void Start()
    {
        base.Start();
        Deactivate();
    }

    public void MissileUpdate()
    {
        if (gameObject.active && transform.parent == null)
        {
        }
    }

    public override void ResetObject()
    {
        gameObject.active = true;
        base.ResetObject();
    }

    private void Deactivate()
    {
        gameObject.active = false;
    }

    private void Explode()
    {
        theMainScript.PlayThisSound(SoundManager.SoundTypes.SFX_ROBOT_FAIL, true);

        Deactivate();
    }

    private void GivePlayerPoints()
    {

    }
}
