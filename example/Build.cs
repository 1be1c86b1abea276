using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene or prefab file would hold, made in code: objects, components with their inspector
/// values, placeholder materials, textures, sounds and clips. Nothing here is art.
/// </summary>
public static class Build
{
    /// <summary>
    /// A new object at a local position under an optional parent.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Asset(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = EngineHost.CreateAsset(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Sets an inspector field, serialized private or protected ones included.
    /// </summary>
    public static T Set<T>(this T target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return target;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    public static BoxCollider Box(this GameObject go, float w, float h, float d, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        box.isTrigger = trigger;
        return box;
    }

    public static Material Mat(string name, Texture texture = null)
    {
        var material = new Material { name = name };
        material.mainTexture = texture ?? Tex(name);
        return material;
    }

    public static Texture2D Tex(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }

    /// <summary>
    /// A mesh renderer with its own placeholder material.
    /// </summary>
    public static Renderer Look(this GameObject go, string material = null)
    {
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = Mat(material ?? go.name);
        return renderer;
    }

    /// <summary>
    /// A text mesh with its renderer on the object itself.
    /// </summary>
    public static TextMesh Text(this GameObject go, string text)
    {
        go.Look(go.name + " font");
        var mesh = go.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    public static GameObject Label(GameObject parent, string text, float x = 0, float y = 0)
    {
        var label = Obj("Label", parent, x, y);
        label.Text(text);
        return label;
    }

    /// <summary>
    /// A button as the menus have it: on layer Button with a box collider, its label as the first
    /// child, and the Button press tint.
    /// </summary>
    public static GameObject Button(string name, float x, float y, string label = null, GameObject parent = null)
    {
        var go = Obj(name, parent, x, y);
        go.layer = LayerMask.NameToLayer("Button");
        go.Box(2.4f, 0.6f, 0.2f);
        go.Look();
        Label(go, label ?? name);
        go.AddComponent<global::Button>();
        return go;
    }

    public static SendMessageButton Sender(this GameObject button, GameObject target, string message)
    {
        var sender = button.AddComponent<SendMessageButton>();
        sender.target = target;
        sender.message = message;
        return sender;
    }

    /// <summary>
    /// A button to the next scene that logs its tap as page = its scene, label = its name.
    /// </summary>
    public static T SceneButton<T>(this GameObject button, string page, string nextScene) where T : SurveyButton
    {
        var survey = button.AddComponent<T>();
        survey.nextScene = nextScene;
        survey.page = page;
        survey.category = "Button";
        survey.action = "Go to " + nextScene;
        survey.label = button.name;
        return survey;
    }

    /// <summary>
    /// An audio source on its own child object, playing a placeholder clip.
    /// </summary>
    public static AudioSource Sound(GameObject parent, string name)
    {
        var source = Obj(name, parent).AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.clip = Clip(name);
        return source;
    }

    public static AudioClip Clip(string name)
    {
        return AudioClip.FromSamples(name, new float[800], 8000, 1);
    }

    public static AnimationClip Anim(string name, float length, params string[] eventsAtEnd)
    {
        var clip = new AnimationClip { name = name, length = length };
        foreach (string function in eventsAtEnd)
            clip.AddEvent(new AnimationEvent { time = length, functionName = function });
        return clip;
    }

    public static Camera MainCamera(float z = -10)
    {
        var go = Obj("Main Camera", null, 0, 0, z);
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }
}
