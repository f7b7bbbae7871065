// Stand-in of Unity 4's sound, animation and rendering components (UnityEngine): plain, with no
// output. They keep what is set on them: a source plays, an animator keeps its parameters and the
// state the host plays, an animation keeps the clip it cross-fades to.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> parameters;
		int state;

		Dictionary<string, object> Parameters { get { return parameters ?? (parameters = new Dictionary<string, object>()); } }

		public static int StringToHash(string name) { return name.GetHashCode(); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = state }; }
		/// <summary>Enters the state, named with its layer: "Base Layer.Drive".</summary>
		public void Play(string stateName) { state = StringToHash(stateName); }
		public void SetTrigger(string name) { Parameters[name] = true; }
		public void SetBool(string name, bool value) { Parameters[name] = value; }
		public bool GetBool(string name) { object v; return Parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { Parameters[name] = value; }
	}

	public class Animation : Behaviour
	{
		string playing;
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Renderer : Component
	{
		[NonSerialized] Material instance;
		/// <summary>This renderer's own material.</summary>
		public Material material { get { return instance ?? (instance = new Material()); } }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Behaviour
	{
		public float intensity;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class HideInInspector : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
