// Stand-in for Unity's Space: world or local coordinates for Translate.
namespace UnityEngine
{
	public enum Space { World, Self }
}
