using UnityEngine;

/// <summary>
/// The HUD camera's own component. PauseMenuScript keeps a field of this type and calls nothing on it.
/// </summary>
public class HudCameraScript : MonoBehaviour
{
}
