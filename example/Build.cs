// The host's helpers for building scenes in code, as the engine would load them from scene files.
using System;
using System.Reflection;
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	public static UILabel Label(string name, Transform parent, string text = "", float x = 0, float y = 0)
	{
		UILabel label = Add<UILabel>(name, parent, x, y);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, Transform parent, float x = 0, float y = 0)
	{
		UISprite sprite = Add<UISprite>(name, parent, x, y);
		sprite.spriteName = name;
		return sprite;
	}

	/// <summary>A sprite with a UIButton whose onClick calls target.method, as the inspector wires it.</summary>
	public static UISprite Button(string name, Transform parent, MonoBehaviour target, string method, float x = 0, float y = 0)
	{
		UISprite sprite = Sprite(name, parent, x, y);
		UIButton button = sprite.gameObject.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		return sprite;
	}

	public static ParticleSystem Particle(string name, Transform parent, float duration = 1f)
	{
		ParticleSystem ptc = Add<ParticleSystem>(name, parent);
		ptc.duration = duration;
		return ptc;
	}

	/// <summary>A blank placeholder image.</summary>
	public static Sprite Art(string name, float width = 10, float height = 10) => new Sprite(name, new Vector2(width, height));

	/// <summary>Fills every empty AudioClip field of a component with a clip named after the field.</summary>
	public static T Clips<T>(T component) where T : Component
	{
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.FieldType == typeof(AudioClip) && f.GetValue(component) == null) f.SetValue(component, new AudioClip(f.Name));
		}
		return component;
	}

	/// <summary>Sets a field that only the inspector can set (private [SerializeField] ones).</summary>
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new ArgumentException("no field " + field + " on " + target.GetType().Name);
	}

	/// <summary>The managers that every scene file holds; the copies after the first destroy themselves.</summary>
	public static void PersistentManagers()
	{
		SuperManager superMng = Add<SuperManager>("SuperManager");
		superMng.isiPhone = true;
		superMng.iOSURL = "https://itunes.apple.com/app/id000000000";
		superMng.androidURL = "https://play.google.com/store/apps/details?id=com.example.game";
		Clips(Add<SoundManager>("SoundManager"));
		Add<FadeManager>("FadeManager");
	}
}
