using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game's frames and carries out one command a line: the player's input, and the screen
/// printed as text.
/// </summary>
public class Host
{
    public const float FrameTime = 0.05f;

    private readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
        PlayerLoop.QuitRequested = false;
        Input.axes.Clear();
        Input.buttonsHeld.Clear();
        Input.mouseButtonsHeld.Clear();
        SceneManager.Register("Menu", Scenes.BuildMenu);
        SceneManager.Register("World", Scenes.BuildWorld);
        SceneManager.LoadScene("Menu");
        PlayerLoop.Frame(FrameTime);
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        // The last word is the value, the words before it the name.
        int split = rest.LastIndexOf(' ');
        string name = split < 0 ? rest : rest.Substring(0, split);
        string value = split < 0 ? "" : rest.Substring(split + 1);
        switch (words[0])
        {
            case "show":
                Show();
                break;
            case "click":
                Click(rest);
                break;
            case "type":
                string[] field = rest.Split(' ', 2);
                var input = Find(field[0])?.GetComponent<InputField>();
                if (input != null)
                {
                    input.text = field.Length > 1 ? field[1] : "";
                }
                break;
            case "key":
                if (Enum.TryParse(rest, out KeyCode key))
                {
                    Input.keysUp.Add(key);
                }
                else
                {
                    output.WriteLine("no key " + rest);
                }
                break;
            case "axis":
                Input.axes[name] = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "button":
                Hold(Input.buttonsHeld, name, value);
                break;
            case "mouse":
                Hold(Input.mouseButtonsHeld, int.Parse(name), value);
                break;
            case "wait":
                for (float time = 0; time < float.Parse(rest, CultureInfo.InvariantCulture) - FrameTime / 2; time += FrameTime)
                {
                    PlayerLoop.Frame(FrameTime);
                }
                return;
            case "drag":
                Drag(name, float.Parse(value, CultureInfo.InvariantCulture));
                break;
            case "focus":
                PlayerLoop.Focus(rest == "1");
                break;
            case "seed":
                UnityEngine.Random.InitState(int.Parse(rest));
                break;
            case "encounter":
                var player = UnityEngine.Object.FindObjectOfType<PlayerInputKeyboard>();
                if (player != null)
                {
                    player.Encounter(UnityEngine.Object.FindObjectOfType<MinionDataService>().Database.GetMinion(int.Parse(rest)));
                }
                else
                {
                    output.WriteLine("no world to meet a minion in");
                }
                break;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
        PlayerLoop.Frame(FrameTime);
        // A scene loads in the frame after the one that asked for it.
        if (PlayerLoop.SceneLoadPending)
        {
            PlayerLoop.Frame(FrameTime);
        }
    }

    private static void Hold<T>(HashSet<T> held, T name, string value)
    {
        if (value == "1")
        {
            held.Add(name);
        }
        else
        {
            held.Remove(name);
        }
    }

    /// <summary>
    /// An object active in the hierarchy by its name or its own text, else by a child's text;
    /// NAME#k is the k-th in hierarchy order.
    /// </summary>
    public GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#');
        int index = 1;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
        {
            name = name.Substring(0, hash);
        }
        else
        {
            index = 1;
        }
        var active = Active().ToList();
        var matches = active.Where(o => o.name == name || TextOf(o) == name).ToList();
        if (matches.Count < index)
        {
            matches = active.Where(o => Children(o).Any(child => TextOf(child) == name)).ToList();
        }
        if (matches.Count < index)
        {
            output.WriteLine("nothing named " + name + " here");
            return null;
        }
        return matches[index - 1];
    }

    private static IEnumerable<GameObject> Children(GameObject gameObject) => gameObject.transform.Cast<Transform>().Select(t => t.gameObject);

    private static IEnumerable<GameObject> Active() => PlayerLoop.Roots.SelectMany(Active);

    private static IEnumerable<GameObject> Active(GameObject gameObject) =>
        gameObject.activeInHierarchy ? new[] { gameObject }.Concat(Children(gameObject).SelectMany(Active)) : Enumerable.Empty<GameObject>();

    private static string TextOf(GameObject gameObject) => gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<InputField>()?.text;

    private static IEnumerable<GameObject> SelfAndParents(GameObject gameObject)
    {
        for (var transform = gameObject.transform; transform != null; transform = transform.parent)
        {
            yield return transform.gameObject;
        }
    }

    private void Click(string name)
    {
        Input.mouseButtonsUp.Add(0);
        var target = name == "" ? null : Find(name);
        if (EventSystem.current)
        {
            EventSystem.current.pointerOverGameObject = target != null;
        }
        if (target == null)
        {
            return;
        }
        // The click goes to the first object that handles it, the target or one above it.
        target = SelfAndParents(target).FirstOrDefault(o => o.GetComponent<Button>() != null || o.GetComponent<IPointerClickHandler>() != null) ?? target;
        var button = target.GetComponent<Button>();
        bool takesClicks = target.activeInHierarchy && (button == null || button.interactable)
            && SelfAndParents(target).Select(o => o.GetComponent<CanvasGroup>()).All(g => g == null || (g.interactable && g.blocksRaycasts));
        if (!takesClicks)
        {
            output.WriteLine(name + " does not take clicks");
        }
        else if (button != null)
        {
            button.onClick.Invoke();
        }
        else
        {
            target.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData(EventSystem.current));
        }
    }

    private void Drag(string name, float x)
    {
        var target = Find(name);
        if (target == null)
        {
            return;
        }
        var hovered = SelfAndParents(target).ToList();
        var eventData = new PointerEventData(EventSystem.current)
        {
            hovered = hovered,
            position = new Vector2(x, 0),
            delta = new Vector2(x - target.transform.position.x, 0)
        };
        hovered.Select(o => o.GetComponent<IBeginDragHandler>()).FirstOrDefault(h => h != null)?.OnBeginDrag(eventData);
        hovered.Select(o => o.GetComponent<IDragHandler>()).FirstOrDefault(h => h != null)?.OnDrag(eventData);
        hovered.Select(o => o.GetComponent<IEndDragHandler>()).FirstOrDefault(h => h != null)?.OnEndDrag(eventData);
    }

    private void Show()
    {
        foreach (var gameObject in Active())
        {
            int depth = SelfAndParents(gameObject).Count() - 1;
            output.WriteLine(new string(' ', depth * 2) + gameObject.name + Describe(gameObject));
        }
        output.WriteLine("cursor: " + Cursor.lockState);
    }

    private static string Describe(GameObject gameObject)
    {
        string text = "";
        var graphic = gameObject.GetComponent<Graphic>();
        if (gameObject.GetComponent<Text>() is Text label)
        {
            text += " \"" + label.text + "\"";
        }
        if (gameObject.GetComponent<InputField>() is InputField input)
        {
            text += " [input \"" + input.text + "\"]";
        }
        if (gameObject.GetComponent<Button>() is Button button)
        {
            text += button.interactable ? " [button]" : " [button, not interactable]";
        }
        if (gameObject.GetComponent<Image>() is Image image)
        {
            text += " [image " + (image.sprite ? image.sprite.name : "none") + ", x-scale " + F(image.transform.localScale.x) + "]";
        }
        if (gameObject.GetComponent<RawImage>() is RawImage rawImage)
        {
            text += rawImage.texture ? " [texture " + rawImage.texture.width + "x" + rawImage.texture.height + "]" : " [no texture]";
        }
        if (graphic != null && graphic.alpha < 1)
        {
            text += " [faded to " + F(graphic.alpha) + "]";
        }
        if (gameObject.GetComponent<CanvasGroup>() is CanvasGroup group)
        {
            text += " [alpha " + F(group.alpha) + "]";
        }
        if (!(gameObject.transform is RectTransform))
        {
            text += " at " + gameObject.transform.position;
        }
        return text;
    }

    private static string F(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}
