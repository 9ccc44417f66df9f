// Stand-in for Unity's Animation (legacy): the playing clip, and actions the host sets at times in a clip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		string clip;
		List<string> eventClips = new List<string>();
		List<float> eventTimes = new List<float>();
		List<Action> eventActions = new List<Action>();
		float clipTime = -1f;

		public bool Play(string animation)
		{
			clip = animation;
			clipTime = -1f;
			return true;
		}

		// action runs once per play when the clip reaches time (scaled).
		public void AddClipEvent(string clip, float time, Action action)
		{
			eventClips.Add(clip);
			eventTimes.Add(time);
			eventActions.Add(action);
		}

		internal void Advance()
		{
			if (!isActiveAndEnabled || clip == null) return;
			float prev = clipTime;
			clipTime = Math.Max(clipTime, 0f) + Time.deltaTime;
			Engine.ClipEvents(clip, prev, clipTime, eventClips, eventTimes, eventActions);
		}
	}
}
