// The host's part, not the game's: starts a scene, runs the frame loop and turns typed commands into
// the player's input (joystick, buttons) and the world's touches. Usage: Example LEVEL [SEED].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    static Vector3 joystick;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? int.Parse(args[1]) : 1);
        Console.WriteLine("level " + Application.loadedLevel + " built; type commands, one a line (status, wait SECONDS, press NAME, ...)");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) Console.WriteLine(Execute(line));
        }
    }

    public static void Start(int level, int seed)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        joystick = Vector3.zero;
        Engine.sceneBuilder = Scenes.Build;
        Load(level);
    }

    /// <summary>Builds the level and shows its first frame, before any input, as Unity does.</summary>
    static void Load(int level)
    {
        Engine.Load(level);
        Engine.Run(Engine.Frame);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Player player = Player.Instance;
        AbilitiesShop shop = UnityEngine.Object.FindObjectOfType<AbilitiesShop>();
        try
        {
            switch (w[0])
            {
                case "wait":
                    for (int frames = (int)Math.Round(Number(w[1]) / Engine.Frame); frames > 0; frames--)
                    {
                        MoveAbility move = player ? player.GetAbility<MoveAbility>() : null;
                        if (move && move.gameObject.activeInHierarchy) move.moveDirection = joystick;
                        Engine.Run(Engine.Frame);
                    }
                    return "time " + Time.time.ToString("F2", CultureInfo.InvariantCulture);
                case "move":
                    joystick = new Vector3(Number(w[1]), Number(w[2]), 0);
                    return "joystick " + joystick;
                case "press":
                    Ability pressed = ButtonAbility(w[1], out Button button);
                    if (!Usable(button)) return w[1] + " button is off";
                    pressed.Act();
                    return "pressed " + w[1];
                case "sprint":
                    var sprint = (SprintAbility)ButtonAbility("sprint", out Button sprintButton);
                    if (w[1] == "off") sprint.Disable();
                    else if (!Usable(sprintButton)) return "sprint button is off";
                    else sprint.Enable();
                    return "sprint " + (sprint.active ? "on" : "off");
                case "touch":
                case "leave":
                    return Touch(w[0] == "touch", w[1], w.Length > 2 ? w[2] : null);
                case "place":
                    Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                    return "placed " + w[1];
                case "upgrade":
                    shop.Upgrade(int.Parse(w[1]));
                    return Status();
                case "kit":
                    if (w[1] == "small") shop.BuySmallKit(); else shop.BuyBigKit();
                    return Status();
                case "skin":
                    // The skins panel stands in front of the abilities panel, which reopens after.
                    shop.gameObject.SetActive(false);
                    UnityEngine.Object.FindObjectOfType<SkinsShop>().skinsItems[int.Parse(w[1])].Select();
                    shop.gameObject.SetActive(true);
                    return Status();
                case "resurrect":
                    player.GetAbility<Health>().Resurrect();
                    return "resurrected";
                case "pause":
                    AdsControl.Instance.CountPauses();
                    return "paused";
                case "map":
                    AdsControl.Instance.CountMaps();
                    return "map opened";
                case "delayedad":
                    AdsControl.Instance.ShowDelayedAds(Number(w[1]));
                    return "ad in " + w[1] + " s";
                case "prefs":
                    PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                    return w[1] + " = " + w[2];
                case "load":
                    Load(int.Parse(w[1]));
                    return "level " + Application.loadedLevel + " built";
                case "status":
                    return Status();
            }
            return "unknown command: " + w[0];
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is NullReferenceException || e is KeyNotFoundException)
        {
            return "cannot do '" + line.Trim() + "': " + e.Message;
        }
    }

    static Ability ButtonAbility(string name, out Button button)
    {
        foreach (Ability a in Player.Instance.abilities)
        {
            button = a is ActiveAbility active ? active.button : a is SprintAbility sprint ? sprint.button : null;
            if (button != null && button.name == name) return a;
        }
        throw new KeyNotFoundException("no button " + name);
    }

    /// <summary>A Unity button takes a press only while it is shown and interactable.</summary>
    static bool Usable(Button button)
    {
        return button.gameObject.activeInHierarchy && button.interactable;
    }

    /// <summary>An object by name, or botN for the Nth of BotManager's bots.</summary>
    static GameObject Find(string name)
    {
        GameObject go = name.StartsWith("bot") && int.TryParse(name.Substring(3), out int i) ? BotManager.Instance.bots[i] : GameObject.Find(name);
        if (go == null) throw new KeyNotFoundException("no object " + name);
        return go;
    }

    /// <summary>The object enters (or leaves) the other's trigger: each side's scripts hear of the other.</summary>
    static string Touch(bool enter, string name, string otherName)
    {
        GameObject a = Find(name);
        GameObject b = otherName != null ? Find(otherName)
            : name == "Ground" || name == "Water" ? Player.Instance.GetAbility<Lander>().gameObject
            : Player.Instance.gameObject;
        SphereCollider sphere = a.GetComponent<SphereCollider>();
        if (enter && sphere && !sphere.enabled) return name + " cannot be touched now";
        string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
        foreach (GameObject receiver in Receivers(b)) receiver.SendMessage(message, ColliderOf(a));
        foreach (GameObject receiver in Receivers(a)) receiver.SendMessage(message, ColliderOf(b));
        return name + (enter ? " touches " : " leaves ") + b.name;
    }

    static IEnumerable<GameObject> Receivers(GameObject go)
    {
        yield return go;
        PlayerTriggerCollider trigger = go.GetComponent<Animal>() ? go.GetComponentInChildren<PlayerTriggerCollider>() : null;
        if (trigger) yield return trigger.gameObject;
    }

    static Collider ColliderOf(GameObject go)
    {
        return go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
    }

    static string Stat(StatAbility s)
    {
        return s ? string.Format(CultureInfo.InvariantCulture, "{0:F1}/{1:F0}", s.Value, s.maxValue) : "-";
    }

    public static string Status()
    {
        var o = new List<string>();
        Player p = Player.Instance;
        Func<object, string> f = v => string.Format(CultureInfo.InvariantCulture, "{0}", v);
        o.Add("level " + Application.loadedLevel + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ", timeScale " + f(Time.timeScale) + ", coins " + PlayerPrefs.GetInt("coins"));
        if (p)
        {
            o.Add("player at " + p.transform.position + (p.rb.isKinematic ? ", flying" : ", not flying") + (p.rb.useGravity ? ", gravity" : ", no gravity")
                + ", speed x" + f(p.GetAbility<MoveAbility>() ? p.GetAbility<MoveAbility>().speedMultiplyer : 0));
            o.Add("health " + Stat(p.GetAbility<Health>()) + ", armor " + Stat(p.GetAbility<Armor>()) + ", endurance " + Stat(p.GetAbility<Endurance>())
                + ", satiety " + Stat(p.GetAbility<Satiety>()) + ", sleepiness " + Stat(p.GetAbility<Sleepinness>()));
            PoopAbility poop = p.GetAbility<PoopAbility>();
            if (poop) o.Add("poop " + poop.poopCurrent + "/" + poop.poopMax + ", feeder " + p.GetAbility<EatAbility>().feaderNumber
                + ", asleep " + (p.GetAbility<SleepAbility>().sleeping ? "yes" : "no") + ", sprinting " + (p.GetAbility<SprintAbility>().active ? "yes" : "no"));
            o.Add("buttons on: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Where(b => b.interactable).Select(b => b.name)));
            AttackAbility attack = p.GetAbility<AttackAbility>();
            if (attack) o.Add("enemy health bar " + f(attack.enemyHealthBar.image.fillAmount));
            o.Add("abilities off: " + string.Join(" ", p.abilities.Where(a => !a.gameObject.activeSelf).Select(a => a.GetType().Name)));
            o.Add("animator: " + string.Join(" ", p.animator.parameters.Select(kv => kv.Key + "=" + f(kv.Value))));
        }
        if (Mission.Instance)
        {
            GrabAbility grab = p.GetAbility<GrabAbility>();
            o.Add("task " + (Mission.Instance.currentTask == 0 ? "deliver the mail" : "get mail") + ", countdown " + (grab.timeToLose.gameObject.activeSelf ? grab.timeToLose.text : "hidden")
                + ", delivery points shown: " + string.Join(" ", GameObject.FindGameObjectsWithTag("DeliveryPoint").Select(d => d.name)) + ", arrow turned " + f(Looker.Instance.transform.rotation.eulerAngles.y.ToString("F0")));
        }
        if (GameManager.Instance) o.Add("round " + (GameManager.Instance.lost ? "lost" : "on") + ", win/lose count " + PlayerPrefs.GetInt("countWinLose"));
        AbilitiesShop shop = UnityEngine.Object.FindObjectOfType<AbilitiesShop>();
        if (shop) o.Add("levels: " + string.Join(", ", shop.upgradableAbilities.Select(u => u.ability.GetType().Name + " " + u.ability.level + " (bar " + u.bar.Fill + ", price " + (u.priceText.gameObject.activeSelf ? u.priceText.text : "-") + ")")));
        CustomizeAbillity skin = p ? p.GetAbility<CustomizeAbillity>() : null;
        if (skin) o.Add("skin " + skin.selected + ", owned " + string.Join(" ", skin.customizable.Select((c, i) => c.bought ? i.ToString() : null).Where(i => i != null))
            + ", model " + skin.startModel.name + ", material " + (skin.startModel.GetComponent<Renderer>().material ? skin.startModel.GetComponent<Renderer>().material.name : "default"));
        if (BotManager.Instance)
        {
            for (int i = 0; i < BotManager.Instance.bots.Count; i++)
            {
                GameObject bot = BotManager.Instance.bots[i];
                Bot b = bot.GetComponent<Bot>();
                string state = !bot.activeSelf ? "off" : b == null ? "zone" : BotState(b);
                o.Add("bot" + i + " " + bot.name + " " + state + " at " + bot.transform.position + (b ? " health " + Stat(b.GetAbility<Health>()) : ""));
            }
            foreach (Bot v in UnityEngine.Object.FindObjectsOfType(typeof(Bot)).Cast<Bot>().Where(v => v.isVehicle))
                o.Add("vehicle " + v.name + " (" + v.side + ") at " + v.transform.position + " health " + Stat(v.GetAbility<Health>()) + (v.GetComponentInChildren<ParticleSystem>() ? ", firing" : ""));
        }
        foreach (Car car in UnityEngine.Object.FindObjectsOfType(typeof(Car)))
            o.Add(car.name + " at " + car.transform.position + " health " + car.health + " speed " + f(car.agent ? car.agent.speed : 0) + " to " + (car.current_wp ? car.current_wp.name : "-"));
        o.Add("exposure " + RenderSettings.ambientIntensity.ToString("F3", CultureInfo.InvariantCulture) + ", ads asked: " + string.Join(", ", GBNHZshow.Instance.asked)
            + ", ambient clips played " + (AdsControl.Instance.s == null ? 0 : AdsControl.Instance.s.Sum(s => s.timesPlayed)));
        return string.Join("\n", o);
    }

    static string BotState(Bot b)
    {
        if (b.GetAbility<Health>().Value <= 0) return "dead";
        if (b.GetAbility<AgressiveAbility>().activated) return "chasing";
        if (b.GetAbility<AgressiveAbility>().active) return "aggressive";
        PathFindAbility path = b.GetAbility<PathFindAbility>();
        return path.target == null || path.target == b.transform ? "standing" : "walking to " + path.target.name;
    }
}
