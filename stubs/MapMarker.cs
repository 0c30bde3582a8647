// Minimap marker stand-in: it only holds whether the marker shows.
public class MapMarker : UnityEngine.MonoBehaviour
{
	public bool isActive;
}
