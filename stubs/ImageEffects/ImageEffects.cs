// Plain stand-ins for the FastBloom and Crease camera image effects: components that keep
// their enabled flag and intensity; nothing is drawn.
public class FastBloom : UnityEngine.MonoBehaviour { }

public class Crease : UnityEngine.MonoBehaviour
{
	public float intensity = 2;
}
