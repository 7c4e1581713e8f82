// The player's side: starts the game, runs 30 frames a second of game time and carries out the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    public const float Step = 1f / 30;

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Advertisement.Initialize("game");
        Engine.Load("Splash");
        Engine.Frame(Step);
        Show();
        Wait(4);
        Show();
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step) && !Engine.quit; i++) Engine.Frame(Step);
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null: break;
            case "click": Click(w[1].Split('.'), w.Skip(2).ToArray()); break;
            case "key":
                Engine.keys.Add(Enum.Parse<KeyCode>(w[1]));
                Engine.Frame(Step);
                break;
            case "swipe":
                Engine.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(Number(w[1]), 0) });
                Engine.Frame(Step);
                Engine.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(Number(w[2]), 0) });
                Engine.Frame(Step);
                break;
            case "drive":
                GameObject car = GameObject.FindGameObjectsWithTag("Player")[0];
                car.transform.position = new Vector3(Number(w[1]), car.transform.position.y, Number(w[2]));
                car.transform.rotation = Quaternion.Euler(0, Number(w[3]), 0);
                car.GetComponent<Rigidbody>().velocity = car.transform.forward * (w.Length > 4 ? Number(w[4]) : 0);
                break;
            case "slide": GameObject.Find(w[1]).GetComponent<Slider>().value = Number(w[2]); break;
            case "wait": Wait(Number(w[1])); break;
            case "show": Show(); break;
            case "prefs":
                foreach (var pref in Engine.prefs.OrderBy(p => p.Key)) Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            case "quit": Engine.quit = true; break;
            default: Console.WriteLine("Commands: click Type.method [arg], key Escape, swipe x0 x1, slide name value, drive x z heading [speed], wait seconds, show, prefs, quit"); break;
        }
    }

    // A button press: calls the public method on the active component of that type; a button that isn't interactable isn't pressed.
    static void Click(string[] target, string[] args)
    {
        Type type = typeof(GamePlay).Assembly.GetType(target[0]);
        Component component = type == null ? null : (Component)UnityEngine.Object.FindObjectOfType(type);
        MethodInfo method = component == null ? null : type.GetMethod(target[1]);
        if (method == null)
        {
            Console.WriteLine("Nothing on screen answers " + string.Join(".", target));
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type p = parameters[i].ParameterType;
            string arg = i < args.Length ? args[i] : null;
            if (p == typeof(BaseEventData))
            {
                GameObject pressed = arg == null ? null : GameObject.Find(arg);
                if (pressed && pressed.GetComponent<Button>() is Button button && !button.interactable) return;
                values[i] = new BaseEventData { selectedObject = pressed };
            }
            else if (arg == null) values[i] = parameters[i].DefaultValue;
            else if (p == typeof(GameObject[])) values[i] = arg.Split(',').Select(GameObject.Find).ToArray();
            else values[i] = Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
        }
        try
        {
            if (method.Invoke(component, values) is IEnumerator routine) ((MonoBehaviour)component).StartCoroutine(routine);
        }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
    }

    // Prints the scene, the panels on screen with their texts, images and buttons, and the car and current bay.
    public static void Show()
    {
        Console.WriteLine("[" + Application.loadedLevelName + " at " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s]");
        foreach (GameObject panel in Scenes.panels.Where(OnScreen))
        {
            Console.WriteLine("  " + panel.name + ":");
            foreach (GameObject g in Engine.objects.Where(g => g != panel && g.activeInHierarchy && Within(g.transform, panel.transform)))
            {
                string parts = (g.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : "")
                    + (g.GetComponent<Image>() is Image i ? Describe(i) : "")
                    + (g.GetComponent<Button>() is Button b ? (b.interactable ? " on" : " off") : "")
                    + (g.GetComponent<Slider>() is Slider s ? " " + s.value.ToString("0.##", CultureInfo.InvariantCulture) : "");
                if (parts != "") Console.WriteLine("    " + g.name + ":" + parts);
            }
        }
        if (Camera.main) Console.WriteLine("  camera at " + Camera.main.transform.position);
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("Player"))
            Console.WriteLine("  car at " + car.transform.position + " heading " + Math.Round(car.transform.eulerAngles.y) + ", speed " + car.GetComponent<Rigidbody>().velocity.magnitude + ", P " + GamePlay.ParkingAreaLeft);
        foreach (EnemyHealth bay in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EnemyHealth>()).Where(b => b))
            Console.WriteLine("  bay at " + bay.transform.position + ", colour " + bay.transform.GetChild(0).GetComponent<Renderer>().material.color);
    }

    static string Describe(Image image)
    {
        if (!image.enabled) return " hidden";
        float width = image.rectTransform.sizeDelta.x;
        return (image.overrideSprite ? " " + image.overrideSprite.name : "") + (image.color.a < 1 ? " dim" : "")
            + (width != 0 ? " width " + width.ToString("0", CultureInfo.InvariantCulture) : "");
    }

    static bool OnScreen(GameObject panel)
    {
        return panel.activeInHierarchy && (panel.GetComponent<Animator>() is not Animator a || a.GetInteger("throw") == 1);
    }

    static bool Within(Transform t, Transform panel) { return t != null && (t == panel || Within(t.parent, panel)); }
}
