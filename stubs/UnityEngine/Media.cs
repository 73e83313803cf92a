// Stand-in for Unity's animation, sound, particles, lights, terrain, renderers and GUI elements
// (not Unity's code): each keeps its state where the host can show it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public string playing;
		float until;

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string animation)
		{
			AnimationState s = states.FirstOrDefault(x => x.name == animation);
			if (s == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			playing = animation;
			until = Time.time + s.length;
			return true;
		}
		public bool isPlaying { get { return playing != null && Time.time < until; } }
		public bool IsPlaying(string name) { return isPlaying && playing == name; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public string state;
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioSource : Behaviour
	{
		float until = -1f;
		/// <summary>
		/// Play counts as playing for one second of Time.time whatever the clip, unlike Unity,
		/// where playback lasts as long as the clip.
		/// </summary>
		public void Play() { until = Time.time + 1f; }
		public void Stop() { until = -1f; }
		public bool isPlaying { get { return Time.time < until; } }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Emit does nothing in this stub, unlike Unity, which emits count particles at once.
		/// </summary>
		public void Emit(int count) { }
	}

	public class Light : Behaviour { public float intensity = 1f; }
	public class Terrain : Behaviour { public bool drawTreesAndFoliage; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class GUIText : Behaviour { public string text = ""; }
	public class GUITexture : Behaviour { }
}
