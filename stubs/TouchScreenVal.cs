// Mobile controls stand-in: the touch aim type that GunRotation names; nothing uses it.
public class TouchScreenVal : UnityEngine.MonoBehaviour
{
}
