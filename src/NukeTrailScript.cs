/*
 * Controls twelve trail segment objects and one explosion particle system. Start hides every
 * segment. Callers then turn segments on or off by number through SetTrailNumEnabled.
 * TriggerExplosionFX moves the particle system to the nuke marker and plays it, with a faster
 * random start speed for a big explosion.
 */
using UnityEngine;

public class NukeTrailScript : MonoBehaviour 
{
	public ParticleSystem fx_explosion;
	public GameObject marker_nukeObj;
	public GameObject trailObj_a;
	public GameObject trailObj_b;
	public GameObject trailObj_c;
	public GameObject trailObj_d;
	public GameObject trailObj_e;
	public GameObject trailObj_f;
	public GameObject trailObj_g;
	public GameObject trailObj_h;
	public GameObject trailObj_i;
	public GameObject trailObj_j;
	public GameObject trailObj_k;
	public GameObject trailObj_l;

	[HideInInspector] public bool isBusy;

	void Start () 
	{
		HideTrail();
	}

	/// <summary>
	/// Numbers 1 to 12 map in order to trailObj_a through trailObj_l. Any other number falls to the
	/// default case and changes nothing.
	/// </summary>
	public void SetTrailNumEnabled(int trailNum, bool enabled)
	{
		switch (trailNum)
		{
		case 1:
			trailObj_a.gameObject.active = enabled;
			break;
		case 2:
			trailObj_b.gameObject.active = enabled;
			break;
		case 3:
			trailObj_c.gameObject.active = enabled;
			break;
		case 4:
			trailObj_d.gameObject.active = enabled;
			break;
		case 5:
			trailObj_e.gameObject.active = enabled;
			break;
		case 6:
			trailObj_f.gameObject.active = enabled;
			break;
		case 7:
			trailObj_g.gameObject.active = enabled;
			break;
		case 8:
			trailObj_h.gameObject.active = enabled;
			break;
		case 9:
			trailObj_i.gameObject.active = enabled;
			break;
		case 10:
			trailObj_j.gameObject.active = enabled;
			break;
		case 11:
			trailObj_k.gameObject.active = enabled;
			break;
		case 12:
			trailObj_l.gameObject.active = enabled;
			break;
		default:
			break;
		}
	}

	public void HideTrail()
	{
		trailObj_a.gameObject.active = false;
		trailObj_b.gameObject.active = false;
		trailObj_c.gameObject.active = false;
		trailObj_d.gameObject.active = false;
		trailObj_e.gameObject.active = false;
		trailObj_f.gameObject.active = false;
		trailObj_g.gameObject.active = false;
		trailObj_h.gameObject.active = false;
		trailObj_i.gameObject.active = false;
		trailObj_j.gameObject.active = false;
		trailObj_k.gameObject.active = false;
		trailObj_l.gameObject.active = false;
	}

	public void TriggerExplosionFX(bool bigExplosion)
	{
		// If either reference is unset, nothing plays and no error is raised.
		if (fx_explosion != null && marker_nukeObj != null)
		{
			// The null check keeps a particle system that has no Animation component from failing
			// here.
			if (fx_explosion.animation != null)
			{
				fx_explosion.animation.Play();
			}

            // A big explosion draws its start speed from 4.5 to 5.5 and a small one from 2.0 to
            // 2.5, so a big burst spreads about twice as fast.
            if (bigExplosion)
            {
                fx_explosion.startSpeed = Random.Range(4.5f, 5.5f);
            }
            else
            {
                fx_explosion.startSpeed = Random.Range(2.0f, 2.5f);
            }
			// The position is moved before Play, so the burst starts at the marker rather than
			// where it last played.
			fx_explosion.transform.position = marker_nukeObj.transform.position;
			fx_explosion.Play();
		}
	}
}
