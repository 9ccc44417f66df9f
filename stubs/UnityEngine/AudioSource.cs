// Stand-in for Unity's AudioSource: Play prints "[sound] <object name>"; it stops after clipLength unless it loops.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool loop;
		public float clipLength = 1f;
		bool playing;
		float played;

		public bool isPlaying { get { return playing && isActiveAndEnabled; } }

		// Like Unity, a disabled or inactive source does not play.
		public void Play()
		{
			if (!isActiveAndEnabled) return;
			playing = true;
			played = 0f;
			System.Console.WriteLine("[sound] " + gameObject.name);
		}

		public void Stop() { playing = false; }

		internal void Advance()
		{
			if (!isPlaying || loop) return;
			played += Time.deltaTime;
			if (played >= clipLength) playing = false;
		}
	}
}
