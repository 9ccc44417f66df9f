// Stand-in for Unity's Animator: parameters, the current state, and actions the host sets at times in a state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		public AnimatorUpdateMode updateMode;
		// The state last played or the trigger last set, for display.
		public string state;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		List<string> eventStates = new List<string>();
		List<float> eventTimes = new List<float>();
		List<Action> eventActions = new List<Action>();
		float stateTime = -1f;

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}

		public void SetTrigger(string name) { Play(name); }

		public void Play(string stateName)
		{
			state = stateName;
			stateTime = -1f;
		}

		// action runs once per play when the state reaches time.
		public void AddStateEvent(string state, float time, Action action)
		{
			eventStates.Add(state);
			eventTimes.Add(time);
			eventActions.Add(action);
		}

		internal void Advance()
		{
			if (!isActiveAndEnabled || state == null) return;
			float prev = stateTime;
			stateTime = Math.Max(stateTime, 0f) + (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
			Engine.ClipEvents(state, prev, stateTime, eventStates, eventTimes, eventActions);
		}
	}
}
