/*
 * Runs an orthographic game camera along with its HUD, background, monitor and two screen-blocker
 * cameras. Start adds side bars on screens wider than 3:4 and clears the shake state. It then
 * starts a coroutine that waits for the board, widens the view until the board corner marker fits
 * on screen, and may add top and bottom bars. The monitor methods set a target size and tween the
 * monitor camera toward it through iTween callbacks. SetCameraShake sets a shake time and force,
 * and LateUpdate counts the time down each frame.
 */
using UnityEngine;
using System.Collections;
 
public class CameraScript_DR : CameraParentScript
{
	/// <summary>
	/// Holds the remaining shake time, its strength and the latest random offset. It is a struct
	/// kept in a field, so its methods change that field in place.
	/// </summary>
	struct ScreenShake 
	{
		public float time;
		public float force;
		public float currentAmount;
		
		public void ClearInfo()
		{
			time = 0;
			force = 0;
			currentAmount = 0;
		}
		
		/// <summary>
		/// Picks an offset in [-force, force] scaled by the remaining time clamped to 1, so the
		/// shake fades over its last second. For example, force 2 with 0.5 s left gives an offset
		/// in [-1, 1].
		/// </summary>
		public void ComputeForce()
		{
			float factor = Mathf.Clamp(time, -1.0f, 1.0f);
			currentAmount = (Random.Range(-1.0f, 1.0f) * force * factor);
		}
	}
	
	// Public Member Data
	public GameObject cam_hudObj;
	public GameObject cam_backgroundObj;	
	public GameObject cam_monitorObj;
		
	public GameObject cam_screenBlockerObj_left;
	public GameObject cam_screenBlockerObj_right;
	
	// Private Members
	bool useModifiedOrthoVal = false;
	/// <summary>
	/// Counts the shake down by frame time. Once it passes zero, time, force and offset are all
	/// zeroed, so nothing carries over into the next shake.
	/// </summary>
	protected virtual void LateUpdate()
	{
		if (shake.time > 0)
		{
			shake.time -= Time.deltaTime;
			// Clamp to 0
			if (shake.time < 0)
			{
				shake.time = 0;
				shake.force = 0;
				shake.currentAmount = 0;
			}
		}
		
		// update screen shake
		if (BaseObjectScript.thePlayerScript != null && !BaseObjectScript.thePlayerScript.isDead &&
			BaseObjectScript.theHudScript != null && shake.time > 0)
		{
			// The offset is refreshed only while the player exists and is alive and the HUD
			// exists. Otherwise currentAmount keeps its last value until the countdown clears it.
			shake.ComputeForce();
		}
    }
	
	ScreenShake shake;	
	float targetOrtho;
	/// <summary>
	/// Holds the size found by SetupOrthographicSize. ShowMonitor uses it only after
	/// useModifiedOrthoVal is set; before that it uses the default 5.12.
	/// </summary>
	float modifiedOrthoSize = 5.12f;
		
	/// <summary>
	/// Polls once per frame until the board script exists. It then grows the size by 0.015 per
	/// frame while the corner marker's screen x is past the right edge, so needing 0.3 more takes
	/// 20 frames. The HUD, background and monitor cameras copy each step so they stay aligned.
	/// </summary>
	IEnumerator SetupOrthographicSize()
	{
		while (BaseObjectScript.theBoardScript == null)
		{
			yield return new WaitForEndOfFrame();
		}
				
		while (camera.WorldToScreenPoint(BaseObjectScript.theBoardScript.marker_boardCorner.transform.position).x > Screen.width)
		{
			camera.orthographicSize += .015f;
			cam_hudObj.camera.orthographicSize = camera.orthographicSize;
			cam_backgroundObj.camera.orthographicSize = camera.orthographicSize;
			cam_monitorObj.camera.orthographicSize = camera.orthographicSize;
			
			yield return new WaitForEndOfFrame();
		}
		
		useModifiedOrthoVal = true;
		modifiedOrthoSize = camera.orthographicSize;
		
		// Runs only after the size is final, because it reads the marker's screen position at that
		// size.
		SetBlackBorders_TopBottom();
		
		yield return null;
	}
	
	/// <summary>
	/// Applies to screens narrower than about 0.66 width/height, such as 640x1136 (about 0.56). Bar
	/// height is the fraction of the screen above the marker, so a marker at y 1000 gives 136/1136,
	/// about 0.12. The left blocker keeps its rect y, and the right blocker is moved to 1 - height,
	/// at the top edge.
	/// </summary>
	void SetBlackBorders_TopBottom()
	{
		float currAspectRatio = ((float)Screen.width / (float)Screen.height);
		if (currAspectRatio < .66f)
		{
			cam_screenBlockerObj_left.camera.enabled = true;
			cam_screenBlockerObj_right.camera.enabled = true;

			Vector3 testScreenPoint = camera.WorldToScreenPoint(BaseObjectScript.theBoardScript.marker_boardCorner.transform.position);
			float supposedHeight = (Screen.height-testScreenPoint.y) / Screen.height;
			
			Rect tempViewportRect = cam_screenBlockerObj_left.camera.rect;
			tempViewportRect.height = supposedHeight;
			cam_screenBlockerObj_left.camera.rect = tempViewportRect;		
			
			tempViewportRect.y = 1f - supposedHeight;
			cam_screenBlockerObj_right.camera.rect = tempViewportRect;
		}
	}
	
	
	/// <summary>
	/// Applies to screens wider than 0.75 width/height. Each bar takes half the width beyond a 3:4
	/// area: 1024x768 gives (1024-576)/1024 = 0.4375, so 0.21875 per side. This range does not
	/// overlap the one in SetBlackBorders_TopBottom, so 0.66 to 0.75 gets no bars.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		
		SetCamerasEnabled(true);
		
		cam_monitorObj.camera.enabled = true;
		
		float currAspectRatio = ((float)Screen.width / (float)Screen.height);
		if (currAspectRatio > .75f)
		{
			cam_screenBlockerObj_left.camera.enabled = true;
			cam_screenBlockerObj_right.camera.enabled = true;

			float supposedWidth = (Screen.width-(Screen.height * .75f)) / Screen.width;	
			supposedWidth *= .5f;
			
			Rect tempViewportRect = cam_screenBlockerObj_left.camera.rect;
			tempViewportRect.width = supposedWidth;
			cam_screenBlockerObj_left.camera.rect = tempViewportRect;		
		
			tempViewportRect.x = 1f - supposedWidth;		
			cam_screenBlockerObj_right.camera.rect = tempViewportRect;		
			
		}		
		
		shake.ClearInfo();
		
		StartCoroutine("SetupOrthographicSize");
	}
	 
    /// <summary>
    /// Enables the monitor camera before tweening so the zoom is visible.
    /// </summary>
    public void ShowMonitor()
    {
		if (useModifiedOrthoVal)
		{
			targetOrtho = modifiedOrthoSize;
		}
		else
		{
			targetOrtho = 5.12f;
		}
		
		cam_monitorObj.camera.enabled = true;
		
		SetupMonitorUpdate();
    }
	
	public void ZoomInForStatsScreen()
	{
		targetOrtho = 4.5f;
		
		SetupMonitorUpdate();		
	}
	
    public void ZoomOutOfStatsScreen()
    {
		targetOrtho = 5.12f;		
		SetupMonitorUpdate();
    }
	
    /// <summary>
    /// 0.7 is below the 0.8 threshold in MonitorUpdateComplete, so the monitor camera is switched
    /// off once this zoom finishes.
    /// </summary>
    public void HideMonitor()
    {
		targetOrtho = .7f; // orthographic size
		
		SetupMonitorUpdate();
    }
	
	/// <summary>
	/// Stops any tween on this object first, so a new target replaces one in progress. It then
	/// tweens from the current monitor size over 2 s. iTween calls MonitorUpdate each step and
	/// MonitorUpdateComplete at the end by name, so renaming those methods breaks the zoom.
	/// </summary>
	void SetupMonitorUpdate()
	{
		iTween.Stop(this.gameObject);
		
        Hashtable iTweenParams = iTween.Hash("from", cam_monitorObj.camera.orthographicSize, "to", targetOrtho, "time", 2.0f, "easeType", "easeInOutQuad", "onupdate", "MonitorUpdate", "oncomplete", "MonitorUpdateComplete");
		iTween.ValueTo(this.gameObject, iTweenParams);
	}
	
	void MonitorUpdate(float newValue)
	{
		cam_monitorObj.camera.orthographicSize = newValue;
	}
	
	/// <summary>
	/// Snaps to the exact target. Only the hide size is below 0.8; 4.5, 5.12 and the fitted size
	/// keep the camera on.
	/// </summary>
	void MonitorUpdateComplete()
	{
		if (targetOrtho < .8)
		{
			cam_monitorObj.camera.enabled = false;
		}
		
		cam_monitorObj.camera.orthographicSize = targetOrtho;
	}

    public void SetHudEnabled(bool isEnabled)
    {
        cam_hudObj.camera.enabled = isEnabled;
    }

    public void SetCamerasEnabled(bool isEnabled)
    {
    }

    /// <summary>
    /// Replaces any running shake instead of adding to it. LateUpdate counts it down from here.
    /// </summary>
    public void SetCameraShake(float theTime, float theForce)
    {
        shake.time = theTime;
        shake.force = theForce;
    }

    public override void ResetObject()
    {
        base.ResetObject();
        shake.ClearInfo();
    }
}
