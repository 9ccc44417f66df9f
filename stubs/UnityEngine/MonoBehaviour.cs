// Stand-in for Unity's MonoBehaviour: a script; Engine calls its messages; coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			if (m == null)
			{
				System.Console.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartRoutine(this, Engine.Call(m, this, value) as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.routines.ToArray())
				if (c.owner == this && c.name == methodName) Engine.Stop(c);
		}

		public void Invoke(string methodName, float time)
		{
			// A method with one parameter passes this check and is later called with null. Unity's
			// Invoke calls only parameterless methods.
			if (Engine.Method(GetType(), methodName) == null)
				System.Console.WriteLine("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else
				Engine.invokes.Add((this, methodName, Engine.now + time, Engine.frame));
		}
	}
}
