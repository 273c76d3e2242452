// The start: does Unity's part for this game. Builds the scenes "Menu" and "Game" in code, as the
// editor's scenes would hold them, reads typed commands, runs frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps each clickable object of the current scene to the method a click runs. Build refills it
    /// for each scene, and Click looks entries up by object name.
    /// </summary>
    static Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

    public static void Main()
    {
        Start();
        Run(Console.In);
    }

    public static void Start()
    {
        // Held keys are static, so a restart clears any keys left from an earlier run. Build must
        // be set before Load, because Load calls it to fill the new scene.
        Input.held.Clear();
        Engine.build = Build;
        Engine.Load("Menu");
    }

    // Commands: click NAME, hold KEY[+KEY...] N, wait N.
    public static void Run(TextReader input)
    {
        string line;
        // The loop ends at the end of input or once a script has called Application.Quit. Load
        // sets quit back to false, so a later Start can run again.
        while (!Engine.quit && (line = input.ReadLine()) != null){
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs no frame and prints nothing.
            if (words.Length > 0){
                Do(words);
                Print();
            }
        }
    }

    static void Do(string[] words)
    {
        // An unknown command runs no frame, but the screen is still printed.
        switch (words[0]){
            case "click":
                // A click costs one frame. Engine.Frame runs it after the Updates, so a scene it
                // asks to load is already in place when the screen is printed.
                Engine.Frame(() => Click(words[1]));
                break;
            case "hold":
                // For example, "hold left+right 100" holds both keys for 100 frames. The keys are
                // released afterwards, so they never carry into the next command.
                Input.held.UnionWith(words[1].Split('+'));
                Frames(int.Parse(words[2]));
                Input.held.Clear();
                break;
            case "wait":
                Frames(int.Parse(words[1]));
                break;
        }
    }

    static void Click(string name)
    {
        // A button on a hidden popup can't be clicked.
        foreach (KeyValuePair<GameObject, Action> button in buttons){
            // Every active object with that name fires, so two buttons with the same name would
            // both run.
            if (button.Key.name == name && button.Key.activeInHierarchy){
                button.Value();
            }
        }
    }

    static void Frames(int count)
    {
        // Stops early once quit is set, so no frames run after Application.Quit.
        for (int i = 0; i < count && !Engine.quit; i++){
            Engine.Frame();
        }
    }

    static void Print()
    {
        Console.WriteLine("[" + Engine.scene + "]");
        // Prints in the order of Engine.objects. The label is the Text, else the TextMeshProUGUI
        // text, else nothing. The format 0.## drops trailing zeros, so -4 prints as -4 and 1.5 as
        // 1.5.
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)){
            Vector3 p = g.transform.position;
            string label = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMeshProUGUI>()?.text;
            Console.WriteLine($"  {g.name} ({p.x:0.##}, {p.y:0.##}) {label}");
        }
    }

    static void Build(string scene)
    {
        // Load has already emptied the object list, so entries from the last scene would point at
        // objects no longer in play.
        buttons.Clear();
        // Any name other than Menu builds the game scene.
        if (scene == "Menu"){
            MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
            buttons[Make("Play")] = menu.Play;
            buttons[Make("Quit")] = menu.Quit;
        } else {
            BuildGame();
        }
    }

    static void BuildGame()
    {
        GameObject player = Make("Player", 0, -4);
        player.AddComponent<PlayerController>();

        // The collider goes on the prefab so that every copy the manager makes carries one.
        GameObject boomerang = Prefab("Boomerang");
        boomerang.AddComponent<BoomerangMovement>();
        Box(boomerang, 0.5f, 0.5f);
        BoomerangManager boomerangs = Make("BoomerangManager").AddComponent<BoomerangManager>();
        boomerangs.player = player;
        boomerangs.boomerang_prefab = boomerang;

        GameObject grenade = Prefab("Grenade");
        grenade.AddComponent<GrenadeBehavior>();
        GrenadeManager grenades = Make("GrenadeManager").AddComponent<GrenadeManager>();
        grenades.player = player;
        grenades.grenade_prefab = grenade;
        grenades.gameObject.SetActive(false); //the boomerang is the weapon at the start

        WeaponSwitch weapons = Make("WeaponSwitch").AddComponent<WeaponSwitch>();
        weapons.boomerang_manager = boomerangs.gameObject;
        weapons.grenade_manager = grenades.gameObject;

        GameObject enemy = Prefab("Enemy", "Enemy");
        enemy.AddComponent<Enemy>();
        // Copies carry this Rigidbody2D, which Physics2D.Step moves by its velocity each frame.
        enemy.AddComponent<Rigidbody2D>();
        Box(enemy, 1, 1);
        Make("EnemyManager").AddComponent<EnemyManager>().enemy_prefab = enemy;

        GameObject popup = Make("LosePopup");
        LosePopup lose = popup.AddComponent<LosePopup>();
        // LoseText and Back are children of the popup, so hiding the popup hides them from Print
        // and makes Back unclickable.
        Make("LoseText").AddComponent<TextMeshProUGUI>().transform.parent = popup.transform;
        GameObject back = Make("Back");
        back.transform.parent = popup.transform;
        buttons[back] = lose.Back;
        popup.SetActive(false);

        HPManager hp = Make("HPManager").AddComponent<HPManager>();
        hp.hp_text = Label(hp.gameObject, "HP: 100");
        hp.lose_popup = popup;
        ScoreManager score = Make("ScoreManager").AddComponent<ScoreManager>();
        score.score_text = Label(score.gameObject, "Score: 0");

        // The wall fills the whole area under the player's row, so an enemy that reached it stays in
        // contact; the return area lies across the player's row.
        GameObject wall = Make("Wall", 0, -504.5f);
        wall.AddComponent<Wall>();
        // At 1000 high and centred at -504.5, its top edge is at -4.5, which is exactly where the
        // return area's bottom edge lies.
        Box(wall, 1000, 1000);
        // The return area spans y from -4.5 to -3.5 and is tagged ReturnArea.
        Box(Make("ReturnArea", 0, -4, "ReturnArea"), 1000, 1);
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        // The GameObject constructor adds the object to Engine.objects, so every made object is in
        // the scene at once.
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector2(x, y);
        return g;
    }

    // A prefab is kept out of the scene: it never runs, only its copies do.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject g = Make(name, 0, 0, tag);
        // Make has already registered the object, so it is removed again; copies made by
        // Instantiate still join the scene.
        Engine.objects.Remove(g);
        return g;
    }

    static void Box(GameObject g, float width, float height)
    {
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static Text Label(GameObject g, string text)
    {
        Text label = g.AddComponent<Text>();
        label.text = text;
        return label;
    }
}
