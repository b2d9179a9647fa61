/// <summary>
/// Base of the camera script.
/// </summary>
public class CameraParentScript : BaseObjectScript
{
}
