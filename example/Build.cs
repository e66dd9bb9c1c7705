/*
 * Helpers that stand in for the Unity editor when the host lays out scenes and prefabs: named
 * objects under a parent, UI pieces, and the On Click lists the editor keeps on buttons.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>One call of a button's On Click list (a target component's or object's method, or a
    /// message to the button itself when target is null), with the editor's optional object or
    /// string argument; a button with several calls holds one each, in order. Hold buttons name a
    /// release method too. Kept on the button so that Instantiate copies it with the target
    /// remapped, as Unity does with persistent listeners.</summary>
    public class OnClickWiring : MonoBehaviour
    {
        public UnityEngine.Object target;
        public string method;
        public string releaseMethod;
        public GameObject objectArgument;
        public string stringArgument;
    }

    public static class Build
    {
        public static GameObject Asset(string name, string tag = null)
        {
            GameObject go = EngineHost.CreateAsset(name);
            if (tag != null) go.tag = tag;
            return go;
        }

        public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
            return go;
        }

        public static GameObject Obj(string name, Transform parent, Vector3 position)
        {
            GameObject go = Obj(name, parent);
            go.transform.position = position;
            return go;
        }

        public static Text Label(Transform parent, string name, string text = "")
        {
            Text label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        public static Image Picture(Transform parent, string name, string sprite = null)
        {
            Image image = Obj(name, parent).AddComponent<Image>();
            if (sprite != null) image.sprite = Resources.Load<Sprite>(sprite);
            return image;
        }

        public static Slider Bar(Transform parent, string name)
        {
            return Obj(name, parent).AddComponent<Slider>();
        }

        /// <summary>A button with an image, an optional caption and its On Click wiring.</summary>
        public static GameObject Button(Transform parent, string name, Component target, string method, GameObject argument = null, string release = null)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<Image>();
            go.AddComponent<UnityEngine.UI.Button>();
            Wire(go, target, method, argument, release);
            return go;
        }

        /// <summary>Buttons on one parent wired to one script, each given as "Name:method".</summary>
        public static void Buttons(Transform parent, Component target, params string[] buttons)
        {
            foreach (string button in buttons)
            {
                string[] parts = button.Split(':');
                Button(parent, parts[0], target, parts[1]);
            }
        }

        public static OnClickWiring Wire(GameObject button, UnityEngine.Object target, string method, GameObject argument = null, string release = null)
        {
            OnClickWiring wiring = button.AddComponent<OnClickWiring>();
            wiring.target = target;
            wiring.method = method;
            wiring.objectArgument = argument;
            wiring.releaseMethod = release;
            return wiring;
        }

        /// <summary>Gives each still empty public UI field of a script a fresh child object named
        /// after the field: Text, Image, Slider, GameObject, Transform, AudioSource, Animator.</summary>
        public static T Fill<T>(T script) where T : Component
        {
            Transform parent = script.transform;
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(script) as UnityEngine.Object != null) continue;
                Type type = field.FieldType;
                if (type == typeof(GameObject)) field.SetValue(script, Obj(field.Name, parent));
                else if (type == typeof(Transform)) field.SetValue(script, Obj(field.Name, parent).transform);
                else if (type == typeof(Text) || type == typeof(Image) || type == typeof(Slider)
                    || type == typeof(AudioSource) || type == typeof(Animator))
                    field.SetValue(script, Obj(field.Name, parent).AddComponent(type));
                else if (type == typeof(Material)) field.SetValue(script, new Material(Shader.Find("Standard")));
            }
            return script;
        }
    }
}
