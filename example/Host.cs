/*
 * Runs a scene of the game from typed commands. Start clears the engine, registers the three scene
 * builders and loads one scene. Run turns each command line into input state and a number of
 * engine frames. Key and axis words stay in Engine.Keys and Engine.Axes for the given frames and
 * are cleared before one more frame. Click and type fire UI events directly and then run one
 * frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads a scene and runs frames of 0.02 s from typed commands.
/// </summary>
public static class Host
{
    public static void Start(string scene)
    {
        // Reset comes first so that no object, input or quit flag from an earlier run survives
        // into the new scene.
        Engine.Reset();
        Engine.Scenes["MainMenu"] = Scenes.MainMenu;
        Engine.Scenes["MainGame"] = Scenes.MainGame;
        Engine.Scenes["EarlierPlayer"] = Scenes.EarlierPlayer;
        Engine.LoadScene(scene);
    }

    /// <summary>
    /// KEY... [N], wait N, click NAME, type NAME TEXT or look.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "look":
                Console.Write(Look());
                return;
            case "wait":
                // A missing count means one frame; the count must be an integer, or int.Parse
                // throws FormatException.
                Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                return;
            case "click":
                Click(words[1]);
                Frames(1);
                return;
            case "type":
                InputField field = GameObject.Find(words[1])?.GetComponent<InputField>();
                if (field != null)
                {
                    field.text = string.Join(" ", words.Skip(2));
                    Guard(() => field.onEndEdit.Invoke(field.text));
                }
                Frames(1);
                return;
        }
        int count = 1;
        // A trailing integer counts frames only after another word: "A x=-1 4" holds key A and
        // axis x at -1 for 4 frames, while a lone "5" is a key. A failed TryParse sets count to 0,
        // so the else restores 1.
        if (words.Length > 1 && int.TryParse(words[^1], out count)) words = words[..^1];
        else count = 1;
        foreach (string word in words)
        {
            string[] axis = word.Split('=');
            if (axis.Length == 2) Engine.Axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else Engine.Keys.Add(word);
        }
        Frames(count);
        Engine.Keys.Clear();
        Engine.Axes.Clear();
        // This frame runs with nothing held, while the engine's lastKeys still has the keys copied
        // at the end of the previous frame.
        Frames(1);
    }

    public static void Frames(int count)
    {
        // A quit request stops the loop before the remaining frames.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    // A Button's onClick when interactable, else the mouse messages that ButtonStyle takes.
    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target?.GetComponent<Button>();
        // A non-interactable Button gets neither onClick nor mouse messages, and a name that finds
        // nothing does nothing.
        if (button != null && button.interactable) Guard(button.onClick.Invoke);
        else if (target != null && button == null)
        {
            Guard(() => target.SendMessage("OnMouseEnter", null, SendMessageOptions.DontRequireReceiver));
            Guard(() => target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver));
        }
    }

    static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    // Each active object with its position and what it shows.
    public static string Look()
    {
        var text = new StringBuilder();
        foreach (GameObject root in Engine.Live().Where(o => o.transform.parent == null)) Describe(root.transform, 0, text);
        return text.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder text)
    {
        GameObject go = t.gameObject;
        text.Append(new string(' ', depth * 2)).Append(go.name).Append(' ').Append(((Vector2)t.position).ToString());
        // The SpriteRenderer's sprite wins; the Image's sprite is used when there is no
        // SpriteRenderer or its sprite is null.
        Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
        if (sprite != null) text.Append(" sprite=").Append(sprite.name);
        // Only a tint is printed: white (1,1,1) is skipped, but red (1,0,0) has green below 1 and
        // shows.
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sr && (sr.color.g < 1 || sr.color.b < 1)) text.Append(" color=").Append(sr.color);
        if (go.GetComponent<Image>() is Image image) text.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        if (go.GetComponent<Text>() is Text label) text.Append(" text=\"").Append(label.text).Append('"');
        if (go.GetComponent<InputField>() is InputField field) text.Append(" input=\"").Append(field.text).Append('"');
        if (go.GetComponent<Button>() is Button button) text.Append(button.interactable ? " enabled" : " disabled");
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeInHierarchy) Describe(t.GetChild(i), depth + 1, text);
    }
}
