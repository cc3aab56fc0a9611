// Stand-in for the Unity engine's UI Text and its standard assets' ExplosionPhysicsForce, not the
// engine's: bare behaviours, of which the scripts use only enabled.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { }
}

namespace UnityStandardAssets.Effects
{
	public class ExplosionPhysicsForce : UnityEngine.MonoBehaviour { }
}
