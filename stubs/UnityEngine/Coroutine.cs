// Stand-in for Unity's Coroutine: a running iterator of a MonoBehaviour, stepped by Engine.
using System.Collections;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal int frame;
		internal double until;
		internal Coroutine waitFor;
	}
}
