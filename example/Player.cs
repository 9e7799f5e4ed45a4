// Does the Unity player's part for the scripts in src/: builds each scene in code when it is loaded,
// runs frames, takes the player's actions from standard input and prints what the screen shows.
// Actions, one a line: "click NAME" or "type NAME TEXT".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene's objects in code and lets a player drive them as text. The static constructor
/// subscribes Build to SceneManager.sceneLoaded, so every LoadScene drops the old objects and then
/// calls Build, which clears clicks, makes GameObjects through Make and wires the game components'
/// fields and button actions. Act and Screen see only objects active in the hierarchy. The order
/// objects are made is the order Screen lists them and the order RunFrame visits their behaviours.
/// </summary>
public static class Player
{
    /// <summary>
    /// The buttons of the loaded scene and the method each click calls, as a scene's button is wired.
    /// </summary>
    static Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();
    /// <summary>
    /// Set true by Application.quitting and set back to false by Start.
    /// </summary>
    public static bool quit;

    static Player()
    {
        // A static constructor runs before Main or Start can use Player, so the first LoadScene
        // already finds Build subscribed. Without it, a loaded scene would have no objects.
        SceneManager.sceneLoaded += Build;
        Application.quitting += () => quit = true;
    }

    static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        // quit is tested before ReadLine, so once a quit click sets it no further line is read. A
        // null line, at the end of input, also ends the loop.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Act(line) + Screen());
        }
    }

    /// <summary>
    /// Loads the menu, build index 0, and runs its first frame.
    /// </summary>
    public static void Start()
    {
        quit = false;
        // LoadScene clears the old objects and calls Build before it returns, so the menu exists
        // before RunFrame gives its behaviours Start and Update.
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Only an object active in the hierarchy takes a click or a text; then one frame runs.
    /// </summary>
    public static string Act(string line)
    {
        // The split makes at most three parts, so the text after NAME keeps its spaces: "type
        // answer5  12" gives "type", "answer5" and " 12", with the leading space.
        string[] words = line.Split(' ', 3);
        // For a one-word line ElementAtOrDefault gives null, so no made object matches. Names
        // repeat across menu panels, so this can hold several objects, in creation order.
        GameObject[] named = Object.FindObjectsOfType<GameObject>().Where(g => g.name == words.ElementAtOrDefault(1)).ToArray();
        string said = "";
        // The first matching object registered in clicks takes a click. For type, the first
        // matching object with an InputField takes the text, and a line without TEXT sets the
        // field to the empty string.
        if (words[0] == "click" && named.FirstOrDefault(clicks.ContainsKey) is GameObject button)
        { clicks[button](); }
        else if (words[0] == "type" && named.Select(g => g.GetComponent<InputField>()).FirstOrDefault(f => f != null) is InputField field)
        { field.text = words.ElementAtOrDefault(2) ?? ""; }
        else
        { said = "Nothing here takes: " + line + "\n"; }
        // The frame runs even when nothing took the line, so scripts' Update sees each change
        // before the screen is printed.
        PlayerLoop.RunFrame();
        return said;
    }

    /// <summary>
    /// Texts, input fields, buttons and other objects in the order they were made, then each
    /// canvas's images a row a line, top row first; a later image at the same place covers one before.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("=== scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        // The else-if order decides the format: a Text wins, so a button holding a Text prints as
        // text. An object holding only an Image prints nothing here.
        foreach (GameObject g in Object.FindObjectsOfType<GameObject>())
        {
            Image image = g.GetComponent<Image>();
            Text text = g.GetComponent<Text>();
            InputField field = g.GetComponent<InputField>();
            if (text != null)
            { screen.AppendLine(g.name + ": " + text.text); }
            else if (field != null)
            { screen.AppendLine(g.name + " [" + field.text + "]"); }
            else if (clicks.ContainsKey(g))
            { screen.AppendLine("(" + g.name + (image != null ? ": " + image.sprite.name : "") + ")"); }
            else if (g.name == "canvas")
            {
                screen.AppendLine("canvas:");
                // Only active direct children of this canvas count, and places match on exact x
                // and y: images a and then b, both at (0, 0), print as b alone.
                IEnumerable<Image> shown = Object.FindObjectsOfType<Image>().Where(i => i.transform.parent == g.transform)
                    .GroupBy(i => (i.transform.position.x, i.transform.position.y)).Select(place => place.Last());
                // Rows group on exact y, so images at y 1 and y 1.0001 make two lines. Within a
                // row, x orders the sprite names from left to right.
                foreach (IGrouping<float, Image> row in shown.GroupBy(i => i.transform.position.y).OrderByDescending(row => row.Key))
                { screen.AppendLine("  " + string.Join(" ", row.OrderBy(i => i.transform.position.x).Select(i => i.sprite.name))); }
            }
            else if (image == null)
            { screen.AppendLine(g.name); }
        }
        return screen.ToString();
    }

    static void Build(Scene scene)
    {
        clicks.Clear();
        if (scene.buildIndex == 0)
        {
            BuildMenu();
            return;
        }
        // Every game scene gets canvas, score and ok. ok starts inactive, so Screen leaves it out
        // until it is activated. score holds a Text, so it prints as "score: ...".
        GameObject canvas = Make("canvas", null);
        Text score = Make("score", null).AddComponent<Text>();
        GameObject ok = Make("ok", null, false);
        // Build indexes 1 to 7 get the number practice and 8 or more the magic square; the tests
        // expect mode button m to load index m + 1.
        if (scene.buildIndex < 8)
        {
            GeneratingNumbers numbers = canvas.AddComponent<GeneratingNumbers>();
            numbers.canvas = canvas; numbers.text = score; numbers.ok = ok;
            numbers.fl = Fields("answer", 6);
            Button("check", null, numbers.ReStartCanvas);
        }
        else
        {
            MagicQuadrant quadrant = canvas.AddComponent<MagicQuadrant>();
            quadrant.canvas = canvas; quadrant.text = score; quadrant.ok = ok;
            quadrant.fon1 = Make("fon1", null, false);
            quadrant.fon2 = Make("fon2", null, false);
            quadrant.fon3 = Make("fon3", null, false);
            quadrant.fl = Fields("cell", 9);
            Button("check", null, quadrant.Reset);
        }
        Button("menu", null, canvas.AddComponent<BackMenu1lvl>().BackMenu);
    }

    /// <summary>
    /// The menu object carries ResetLvl, Register and MainMenu in that order, and since RunFrame
    /// visits components in the order they were added, that is also the order they get Start and
    /// Update.
    /// </summary>
    static void BuildMenu()
    {
        GameObject menu = Make("menu", null);
        ResetLvl reset = menu.AddComponent<ResetLvl>();
        Register register = menu.AddComponent<Register>();
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        register.register = Make("register", menu);
        register.name = Make("name", register.register).AddComponent<InputField>();
        register.age = Make("age", register.register).AddComponent<InputField>();
        Button("Reg", register.register, register.Reg);
        GameObject main = register.main = Make("main", menu);
        register.priv = Make("priv", main).AddComponent<Text>();
        register.LVL_point = Make("LVL_point", main).AddComponent<Text>();

        // ActivLvl's order; the levels are the ones NotShow's captions name for difficulty 1 to 3.
        string[] modes = { "plus", "minus", "time", "division", "mixed", "pow", "sqrt", "magic" };
        Action[] play = { mainMenu.PlayGameLvl1, mainMenu.PlayGameLvl2, mainMenu.PlayGameLvl3, mainMenu.PlayGameLvl4,
            mainMenu.PlayGameLvl5, mainMenu.PlayGameLvl6, mainMenu.PlayGameLvl7, mainMenu.PlayGameLvl8 };
        string[] difficulties = { "One", "Two", "Three" };
        int[] levels = { 0, 3, 4 };
        GameObject[] panels = new GameObject[3];
        for (int d = 0; d < 3; d++)
        {
            GameObject panel = panels[d] = Make(difficulties[d], main, d == 0);
            ActivLvl activ = panel.AddComponent<ActivLvl>();
            NotShow notShow = panel.AddComponent<NotShow>();
            activ.LVL = levels[d];
            // The same eight buttons go to both ActivLvl.LvL and NotShow.obj, and each is wired to
            // play at its mode's index.
            activ.LvL = notShow.obj = modes.Select((mode, m) => Button(mode, panel, play[m])).ToArray();
            notShow.Txt = modes.Select(mode => Make(mode + "_caption", panel).AddComponent<Text>()).ToArray();
            notShow.canvas = panel;
        }
        // forward starts shown and back hidden, and each holds the other in Zuruck. They go into
        // clicks directly because their actions belong to their own components.
        ActiveTtainingsLvl forward = Make("forward", main).AddComponent<ActiveTtainingsLvl>();
        ActiveTtainingsLvl back = Make("back", main, false).AddComponent<ActiveTtainingsLvl>();
        clicks[forward.gameObject] = forward.Next;
        clicks[back.gameObject] = back.Back;
        forward.Zuruck = back.gameObject;
        back.Zuruck = forward.gameObject;
        reset.One = forward.One = back.One = panels[0];
        reset.Two = forward.Two = back.Two = panels[1];
        reset.Three = forward.Three = back.Three = panels[2];
        Button("quit", main, mainMenu.QuitGame);

        GameObject swap = Make("swap", main);
        SwapImage swapImage = swap.AddComponent<SwapImage>();
        swapImage.One = Resources.Load<Sprite>("swap_one");
        swapImage.Two = Resources.Load<Sprite>("swap_two");
        swap.AddComponent<Image>().sprite = swapImage.One;
        clicks[swap] = swapImage.Swap;
    }

    /// <summary>
    /// A new GameObject joins the loaded scene as it is constructed, so creation order sets both
    /// Screen's order and RunFrame's. An inactive parent also hides all its children.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject made = new GameObject { name = name };
        if (parent != null) { made.transform.SetParent(parent.transform, false); }
        made.SetActive(active);
        return made;
    }

    static GameObject Button(string name, GameObject parent, Action click)
    {
        GameObject button = Make(name, parent);
        clicks[button] = click;
        return button;
    }

    static InputField[] Fields(string name, int count)
    {
        // Range(1, count) gives 1-based names, such as cell1 to cell9 for a count of 9, and the
        // fields have no parent.
        return Enumerable.Range(1, count).Select(n => Make(name + n, null).AddComponent<InputField>()).ToArray();
    }
}
