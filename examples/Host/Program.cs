// The engine's part for a console: loads the menu, runs frames and passes typed input to the game.
// Commands, one a line: frames N | key NAME N | button NAME | slide NAME V | toggle NAME on|off |
// type NAME TEXT | swipe DX DY | drag DX | contact A B | select ID | scene NAME | texts | quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static GameObject Active(string name) => GameObject.Find(name);

    /// <summary>An active object by name, or by a number the level shape with that id (Draw_my.all_object).</summary>
    static GameObject Shape(string word) =>
        !int.TryParse(word, out int id) ? Active(word) : Draw_my.all_object.TryGetValue(id, out RageSpline shape) && shape != null ? shape.gameObject : null;

    static T Control<T>(string name) where T : Component
    {
        T control = Active(name)?.GetComponent<T>();
        if (control == null) Console.WriteLine("no active " + typeof(T).Name + " named " + name);
        return control;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Whether the command's own words failed (a missing word, a number that does not parse), not the game's code.</summary>
    static bool CommandWords(Exception e) =>
        new System.Diagnostics.StackTrace(e).GetFrames().Select(f => f.GetMethod()?.DeclaringType).First(t => t?.Assembly != typeof(object).Assembly) == typeof(Program);

    /// <summary>The physics engine's part: both objects get their trigger and collision messages ("Enter", "Stay" or "Exit").</summary>
    public static void Contact(GameObject a, GameObject b, string phase = "Enter")
    {
        foreach (var (self, other) in new[] { (a, b), (b, a) })
            foreach (MonoBehaviour script in self.GetComponents<MonoBehaviour>())
            {
                PlayerLoop.Call(script, "OnTrigger" + phase + "2D", other.GetComponent<Collider2D>());
                PlayerLoop.Call(script, "OnCollision" + phase + "2D", new Collision2D { gameObject = other });
            }
    }

    /// <summary>A touch that begins, then ends DX, DY pixels away, then is gone: a frame each.</summary>
    public static void Swipe(float dx, float dy)
    {
        Input.touches = new[] { new Touch { position = Vector2.zero, phase = TouchPhase.Began } };
        PlayerLoop.Frame();
        Input.touches = new[] { new Touch { position = new Vector2(dx, dy), phase = TouchPhase.Ended } };
        PlayerLoop.Frame();
        Input.touches = new Touch[0];
        PlayerLoop.Frame();
    }

    public static void Main()
    {
        PlayerLoop.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene("menu");
        PlayerLoop.Frames(2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                switch (w[0])
                {
                    case "quit": return;
                    case "frames": PlayerLoop.Frames(int.Parse(w[1])); break;
                    case "key":
                        string key = string.Join(" ", w.Skip(1).Take(w.Length - 2));
                        Input.SetKey(key, true);
                        PlayerLoop.Frames(int.Parse(w[^1]));
                        Input.SetKey(key, false);
                        PlayerLoop.Frame();
                        break;
                    case "button": Control<Button>(w[1])?.onClick.Invoke(); break;
                    case "slide": if (Control<Slider>(w[1]) is Slider s) s.value = Number(w[2]); break;
                    case "toggle": if (Control<Toggle>(w[1]) is Toggle t) t.isOn = w[2] == "on"; break;
                    case "type":
                        if (Control<InputField>(w[1]) is InputField field)
                        {
                            field.text = string.Join(" ", w.Skip(2));
                            field.onEndEdit.Invoke(field.text);
                        }
                        break;
                    case "swipe": Swipe(Number(w[1]), Number(w[2])); break;
                    case "drag":
                        if (Control<SnapScrolling>("Content") is SnapScrolling snap)
                        {
                            RectTransform content = snap.GetComponent<RectTransform>();
                            snap.Scrolling(true);
                            content.anchoredPosition += new Vector2(Number(w[1]), 0);
                            snap.SelectPage();
                            snap.Scrolling(false);
                        }
                        break;
                    case "contact":
                        GameObject a = Shape(w[1]), b = Shape(w[2]);
                        if (a == null || b == null) Console.WriteLine("no active object named " + (a == null ? w[1] : w[2]));
                        else Contact(a, b);
                        break;
                    case "select": Camera.main.SendMessage("select", int.Parse(w[1])); break;
                    case "scene":
                        SceneManager.LoadScene(w[1]);
                        PlayerLoop.Frames(2);
                        break;
                    case "texts":
                        foreach (Text text in PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>())) Console.WriteLine(text.name + ": " + text.text);
                        break;
                    default: Console.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (Exception e) when ((e is IndexOutOfRangeException || e is FormatException) && CommandWords(e))
            {
                Console.WriteLine("bad arguments: " + line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e);
            }
        }
    }
}
