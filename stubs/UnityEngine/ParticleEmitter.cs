// Stand-in for Unity's legacy ParticleEmitter: only the emit switch.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
