using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a scene file holds, made in code: objects with their components, box colliders,
/// cameras and audio sources. Keeps every object built by name, so the host can find inactive
/// ones too.
/// </summary>
public static class SceneKit
{
	public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	public static readonly List<Camera> cameras = new List<Camera>();

	public static void Clear()
	{
		objects.Clear();
		cameras.Clear();
	}

	public static GameObject Find(string name)
	{
		return objects.TryGetValue(name, out GameObject go) && go ? go : GameObject.Find(name);
	}

	public static GameObject Make(string name, Transform parent, Vector3 localPosition, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		go.SetActive(active);
		objects[name] = go;
		return go;
	}

	/// <summary>An object with a box collider of the given size, such as a button.</summary>
	public static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 size, bool active = true)
	{
		GameObject go = Make(name, parent, localPosition, active);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	public static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text = "", bool active = true)
	{
		TextMesh mesh = Make(name, parent, localPosition, active).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static AudioSource Audio(GameObject go, string clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		if (clip != null) source.clip = Clip(clip);
		return source;
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	public static Camera Camera(string name, Transform parent, Vector3 localPosition, bool orthographic, float depth)
	{
		Camera camera = Make(name, parent, localPosition).AddComponent<Camera>();
		camera.orthographic = orthographic;
		camera.depth = depth;
		cameras.Add(camera);
		return camera;
	}
}
