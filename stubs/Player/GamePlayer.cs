// Stand-in for the Unity player on the phone: loads scene 0 from its data file, runs frames at the
// engine's fixed step, and turns typed commands into input (wait, click, swipe, key, show, quit).
// Tests drive the game through this same class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GamePlayer
{
    public bool Ended { get; private set; }

    /// <summary>Starts the game as a fresh launch: loads scene 0.</summary>
    public GamePlayer()
    {
        EngineLoop.Reset();
        System.Reflection.Assembly.Load("Game");
        SceneManager.Loader = DataFile.LoadScene;
        AndroidJavaObject.Exit = () => Ended = true;
        SceneManager.LoadScene(0);
    }

    /// <summary>Runs one command line; returns what it prints.</summary>
    public string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return "";
            case "click": return Click(arg);
            case "swipe": return Swipe(arg);
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); Frame(); return "";
            case "show": return Show();
            case "quit": Ended = true; return "";
            default: return "unknown command: " + words[0] + "\n";
        }
    }

    void Frame() { if (!Ended) EngineLoop.Frame(); }

    void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / Time.step);
        for (int i = 0; i < frames && !Ended; i++) Frame();
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static IEnumerable<GameObject> Active()
    {
        return EngineLoop.Objects().Where(g => g.activeInHierarchy && !Hidden(g.transform));
    }

    /// <summary>Under a disabled Canvas: active, but not on screen.</summary>
    static bool Hidden(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            Canvas canvas = t.gameObject.GetComponents<Canvas>().FirstOrDefault();
            if (canvas != null && !canvas.enabled) return true;
        }
        return false;
    }

    static GameObject FindActive(string name)
    {
        GameObject[] found = Active().Where(g => g.name == name || PathOf(g.transform).EndsWith("/" + name)).ToArray();
        return found.FirstOrDefault(g => g.GetComponents<IEventSystemHandler>().Any()) ?? found.FirstOrDefault();
    }

    /// <summary>Sends a pointer event to the first object from the target up that handles it, as the EventSystem does.</summary>
    static void Send<T>(GameObject target, Action<T> call) where T : class
    {
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>().Where(h => !((object)h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToArray();
            if (handlers.Length == 0) continue;
            foreach (T h in handlers)
            {
                try { call(h); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return;
        }
    }

    /// <summary>As the EventSystem's raycast: a disabled GraphicRaycaster above it, or graphics that all
    /// have raycastTarget off, let a tap pass through.</summary>
    static bool Hittable(GameObject target)
    {
        for (Transform t = target.transform; t != null; t = t.parent)
            if (t.gameObject.GetComponents<UnityEngine.UI.GraphicRaycaster>().Any(r => !r.enabled)) return false;
        UnityEngine.UI.Graphic[] graphics = target.GetComponents<UnityEngine.UI.Graphic>();
        return graphics.Length == 0 || graphics.Any(g => g.raycastTarget);
    }

    string Click(string name)
    {
        GameObject target = FindActive(name);
        if (target == null) return "no active object " + name + "\n";
        bool hit = Hittable(target);
        PointerEventData data = new PointerEventData();
        if (hit)
        {
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }
        // The finger is seen by Input.touches too, as on the phone: down in this frame, up in the next,
        // so two clicks in a row are a double tap.
        if (Input.touchCount > 0) Frame();
        Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.SetTouch(TouchPhase.Began, at);
        Frame();
        Input.SetTouch(TouchPhase.Ended, at);
        return hit ? "" : name + " does not take taps now\n";
    }

    string Swipe(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        Vector2 dir;
        switch (parts.Length > 0 ? parts[0] : "")
        {
            case "left": dir = new Vector2(-1, 0); break;
            case "right": dir = new Vector2(1, 0); break;
            case "up": dir = new Vector2(0, 1); break;
            case "down": dir = new Vector2(0, -1); break;
            default: return "swipe left, right, up or down\n";
        }
        GameObject target = parts.Length > 1 ? FindActive(parts[1]) : null;
        if (parts.Length > 1 && target == null) return "no active object " + parts[1] + "\n";
        UnityEngine.UI.Slider slider = target == null ? null : target.GetComponent<UnityEngine.UI.Slider>();
        if (slider != null) slider.value = dir.x + dir.y > 0 ? 1f : 0f;  // the handle dragged to that end
        PointerEventData data = new PointerEventData();
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        const int steps = 4;
        float length = Screen.width / 3f;
        if (target != null) { Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data)); Send<IPointerDownHandler>(target, h => h.OnPointerDown(data)); }
        Input.SetTouch(TouchPhase.Began, start);
        Frame();
        for (int i = 1; i <= steps; i++)
        {
            Input.SetTouch(i < steps ? TouchPhase.Moved : TouchPhase.Ended, start + dir * (length * i / steps));
            Frame();
        }
        if (target != null) { Send<IPointerUpHandler>(target, h => h.OnPointerUp(data)); Send<IPointerExitHandler>(target, h => h.OnPointerExit(data)); }
        return "";
    }

    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject g in Active())
        {
            UnityEngine.UI.Text text = g.GetComponents<UnityEngine.UI.Text>().FirstOrDefault(x => x.enabled);
            if (text != null && text.text != "") sb.AppendLine("text " + PathOf(g.transform) + ": " + text.text);
        }
        foreach (GameObject g in Active())
        {
            Animator animator = g.GetComponents<Animator>().FirstOrDefault(a => a.enabled && a.PlayedState != null);
            if (animator != null && g.GetComponentInParent<Canvas>() != null) sb.AppendLine("anim " + PathOf(g.transform) + ": " + animator.PlayedState);
        }
        foreach (GameObject g in Active())
            if (g.GetComponents<IPointerClickHandler>().Any() || g.GetComponents<IPointerDownHandler>().Any() || g.GetComponents<IPointerEnterHandler>().Any())
                sb.AppendLine("button " + PathOf(g.transform));
        return sb.ToString();
    }
}
