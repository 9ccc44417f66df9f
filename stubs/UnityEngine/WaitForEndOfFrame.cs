// Stand-in for Unity's WaitForEndOfFrame: resumes a coroutine on the next frame.
namespace UnityEngine
{
	public class WaitForEndOfFrame { }
}
