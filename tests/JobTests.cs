/*
 * Drives the game through the host's text commands and checks the resulting state of the player's
 * abilities, the bots, cars, map marks, lighting, loading screen, ads, shop and skins. Play wraps
 * the host: Game starts scene 1 with a seed and lets four seconds pass, Do runs commands in order
 * and hands back the reply to the last one, and Get and On read abilities and buttons. The tests
 * read shared singletons such as Player.Instance, BotManager.Instance and GameManager.Instance, as
 * well as PlayerPrefs. Each test therefore calls Host.Start first, and the assembly attribute
 * turns off parallel runs so the tests touch that shared state one at a time.
 */
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the example's host and drives it with its commands.</summary>
public static class Play
{
    /// <summary>
    /// The four seconds are the span in which the loading screen holds Time.timeScale at 0 (see
    /// LoadingScreenHoldsTimeForFourSeconds), so a test begins with game time just starting to run.
    /// </summary>
    public static Player Game(int seed = 1)
    {
        Host.Start(1, seed);
        Do("wait 4");
        return Player.Instance;
    }

    /// <summary>
    /// Commands run in the order given and only the last reply is kept, so a test that checks a
    /// reply passes the command alone or puts it last; with no commands the result is null.
    /// </summary>
    public static string Do(params string[] commands)
    {
        string said = null;
        foreach (string command in commands) said = Host.Execute(command);
        return said;
    }

    public static T Get<T>() where T : Ability { return Player.Instance.GetAbility<T>(); }

    /// <summary>
    /// A button counts as on only when it is interactable and a Button of that name is found at
    /// all; FindObjectsOfType skips objects that are inactive in the hierarchy, so a hidden button
    /// is off as well.
    /// </summary>
    public static bool On(string button) { return Object.FindObjectsOfType(typeof(Button)).Any(b => b.name == button && ((Button)b).interactable); }

    /// <summary>The index of the first bot of that kind, for the host's botN names.</summary>
    public static int Bot(string name) { return BotManager.Instance.bots.FindIndex(b => b.name == name + "(Clone)"); }
}

public class JobTests
{
    /// <summary>
    /// Pressing fly lifts the player to y = 2 on a kinematic body; half a second of input 1 1 turns
    /// its yaw away from 0 and keeps it climbing. Touching Ground with no input lands it under
    /// gravity, and any forward input after that takes off again within 0.1 s.
    /// </summary>
    [Fact]
    public void FlyTurnAndLand()
    {
        Player p = Play.Game();
        Play.Do("press fly");
        Assert.Equal(2, p.transform.position.y, 3);
        Assert.True(p.rb.isKinematic);
        Play.Do("move 1 1", "wait 0.5");
        Assert.NotEqual(0, p.transform.rotation.eulerAngles.y);
        Assert.True(p.transform.position.y > 2);
        Play.Do("move 0 0", "touch Ground");
        Assert.False(p.rb.isKinematic);
        Assert.True(p.rb.useGravity);
        Play.Do("move 0 1", "wait 0.1");
        Assert.True(p.rb.isKinematic);
    }

    [Fact]
    public void JumpCostsEnduranceAndHoldsAttackOff()
    {
        Player p = Play.Game();
        // A jump also lifts the player to y = 2, and while the player is in the air the attack
        // ability's object is off, so On finds no attack button.
        Assert.Contains("pressed", Play.Do("press jump"));
        Assert.Equal(90, Play.Get<Endurance>().Value);
        Assert.Equal(2, p.transform.position.y, 3);
        Assert.False(Play.Get<AttackAbility>().gameObject.activeSelf);
        Assert.False(Play.On("attack"));
    }

    [Fact]
    public void SprintSpeedsUpDrainsAndStops()
    {
        Player p = Play.Game();
        // Asked on the ground, sprint replies with "off"; only after the player takes off does the
        // same command work. The sound count is still 0 at this point, so the refused request
        // played nothing.
        Assert.Contains("off", Play.Do("sprint on"));
        Play.Do("press fly", "wait 0.1");
        Assert.Equal(0, Play.Get<SprintAbility>().s.timesPlayed);
        Play.Do("sprint on");
        MoveAbility move = Play.Get<MoveAbility>();
        Assert.Equal(1.5f, move.speedMultiplyer);
        float z = p.transform.position.z;
        Play.Do("wait 1.1");
        Assert.True(p.transform.position.z > z);
        Assert.Equal(1, Play.Get<SprintAbility>().s.timesPlayed);
        Assert.True(Play.Get<Endurance>().Value < 100);
        // Endurance is set to almost nothing so that the next 0.02 s of sprinting empties it,
        // which must end sprint and lock its button.
        Play.Get<Endurance>().Value = 0.01f;
        Play.Do("wait 0.02");
        Assert.False(Play.Get<SprintAbility>().active);
        Assert.False(Play.Get<SprintAbility>().button.interactable);
        // Sprint's multiplier is gone; low endurance still halves the speed.
        Assert.Equal(0.5f, move.speedMultiplyer, 3);
        // 50 is above the low-endurance limit (30 already gives a multiplier of 1 in
        // EnduranceRegenAndLowSpeed). Landing on Ground then ends the sprint, so the multiplier is
        // back to exactly 1.
        Play.Get<Endurance>().Value = 50;
        Play.Do("wait 0.1", "sprint on", "touch Ground");
        Assert.False(Play.Get<SprintAbility>().active);
        Assert.Equal(1, move.speedMultiplyer, 3);
    }

    [Fact]
    public void EnduranceRegenAndLowSpeed()
    {
        Play.Game();
        Endurance e = Play.Get<Endurance>();
        e.Value = 50;
        // Standing on the ground, one second brings 10 points back, from 50 to 60. The next 1.1 s
        // of hovering add only about 1, and a second of slow forward flight at input 0.4 about 6
        // more, hence the narrow ranges.
        Play.Do("wait 1");
        Assert.Equal(60, e.Value, 0);
        Play.Do("press fly", "wait 1.1");
        Assert.InRange(e.Value, 60.9f, 61.1f);
        Play.Do("move 0 0.4", "wait 1");
        Assert.InRange(e.Value, 66.9f, 67.1f);
        // The multiplier is read straight after each set, with no wait, so it follows the value at
        // once: 10 halves the speed and 30 leaves it whole.
        e.Value = 10;
        Assert.Equal(0.5f, Play.Get<MoveAbility>().speedMultiplyer);
        e.Value = 30;
        Assert.Equal(1, Play.Get<MoveAbility>().speedMultiplyer);
    }

    [Fact]
    public void EatHidesTheFoodUntilItComesBack()
    {
        Play.Game();
        Play.Get<Health>().Value = 50;
        Play.Get<Satiety>().Value = 50;
        // Both the Feeder and the Food must be touched before the eat button turns on; one meal
        // adds 10 to health and 10 to satiety.
        Play.Do("touch Feeder", "touch Food");
        Assert.True(Play.On("eat"));
        Play.Do("press eat");
        Assert.Equal(60, Play.Get<Health>().Value);
        Assert.Equal(60, Play.Get<Satiety>().Value, 0);
        Assert.Equal(3, Play.Get<EatAbility>().feaderNumber);
        Assert.Contains("off", Play.Do("press eat"));
        Assert.Contains("cannot", Play.Do("touch Food"));
        // Until the food comes back, touching it gets "cannot". After 15.1 s it can be touched and
        // eaten again, and health climbs another 10, from 60 to 70.
        Play.Do("wait 15.1", "touch Food", "press eat");
        Assert.Equal(70, Play.Get<Health>().Value);
    }

    [Fact]
    public void HungerDrainsHealth()
    {
        Play.Game();
        // Armor is emptied first, because damage is taken from armor before health (see
        // DamageDeathAndResurrection); with armor at 0, any loss from hunger shows on health.
        Play.Get<Armor>().Value = 0;
        Play.Get<Satiety>().Value = 0.2f;
        Play.Do("wait 3");
        Assert.Equal(0, Play.Get<Satiety>().Value);
        Assert.InRange(Play.Get<Health>().Value, 97, 99);
    }

    [Fact]
    public void SleepIsForcedAndEnds()
    {
        Player p = Play.Game();
        // A sleepiness of 5.2 makes the game put the player to sleep within a second. Sleep turns
        // the move ability's object off and sets the animator's sleep flag, and ten seconds later
        // it ends.
        Play.Get<Sleepinness>().Value = 5.2f;
        Play.Do("wait 1");
        Assert.True(Play.Get<SleepAbility>().sleeping);
        Assert.False(Play.Get<MoveAbility>().gameObject.activeSelf);
        Assert.Equal(true, p.animator.parameters["sleep"]);
        Play.Do("wait 10");
        Assert.False(Play.Get<SleepAbility>().sleeping);
        Assert.True(Play.Get<MoveAbility>().gameObject.activeSelf);
    }

    [Fact]
    public void MailIsPickedUpAndDelivered()
    {
        Play.Game();
        GrabAbility grab = Play.Get<GrabAbility>();
        Play.Do("touch MailPoint", "press grab", "leave MailPoint");
        Assert.Equal(0, Mission.Instance.currentTask);
        // The countdown starts at three minutes. After 1.1 s it shows 02:58 rather than 02:59, so
        // the 178.9 s left are shown with the fraction dropped.
        Assert.Equal("03:00", grab.timeToLose.text);
        GameObject[] shown = GameObject.FindGameObjectsWithTag("DeliveryPoint");
        Assert.Single(shown);
        Play.Do("wait 1.1");
        Assert.Equal("02:58", grab.timeToLose.text);
        Vector3 way = shown[0].transform.position - Looker.Instance.transform.position;
        // Only one delivery point is shown, and the Looker turns to face it: its yaw agrees,
        // within a degree, with a look rotation along the flat offset to that point.
        Assert.Equal(Quaternion.LookRotation(way).eulerAngles.y, Looker.Instance.transform.rotation.eulerAngles.y, 1);
        Play.Do("touch " + shown[0].name, "press grab");
        Assert.Equal(1, Mission.Instance.currentTask);
        Assert.False(grab.timeToLose.gameObject.activeSelf);
        Assert.False(GameManager.Instance.lost);
    }

    [Fact]
    public void CountdownAtZeroLosesTheRound()
    {
        Play.Game();
        Play.Do("touch MailPoint", "press grab");
        // The timer is cut to 0.05 s so the round is lost within the 0.2 s wait rather than after
        // three minutes; a lost round also shows the lose panel.
        Play.Get<GrabAbility>().loseTimer = 0.05f;
        Play.Do("wait 0.2");
        Assert.True(GameManager.Instance.lost);
        Assert.True(GameManager.Instance.losePanel.activeSelf);
    }

    [Fact]
    public void DamageDeathAndResurrection()
    {
        Player p = Play.Game();
        Health health = Play.Get<Health>();
        // Damage goes to armor before health: 30 points leave the armor at 0 and health at 90, and
        // the damage fader is fully opaque straight after the hit.
        health.ApplyDamage(30, true);
        Assert.Equal(0, Play.Get<Armor>().Value);
        Assert.Equal(90, health.Value);
        Assert.Equal(1, UIController.Instance.damageFader.color.a);
        health.ApplyDamage(100, true);
        Assert.Equal(0, health.Value);
        // At 0 health, every ability whose disableAbilityItself is set must have its object off.
        // Resurrecting brings health back to 100 and turns movement and the fly button on again.
        Assert.All(p.abilities, a => Assert.False(a.gameObject.activeSelf && a.disableAbilityItself));
        Assert.Equal(true, p.animator.parameters["dead"]);
        Assert.True(GameManager.Instance.lost);
        Play.Do("resurrect", "wait 0.1");
        Assert.Equal(100, health.Value);
        Assert.True(Play.Get<MoveAbility>().gameObject.activeSelf);
        Assert.True(Play.On("fly"));
    }

    [Fact]
    public void WaterLosesTheRound()
    {
        Play.Game();
        Play.Do("touch Water");
        Assert.True(GameManager.Instance.lost);
    }

    [Fact]
    public void AttackAndSuperAttackHitOtherSides()
    {
        Play.Game();
        int i = Play.Bot("NeutralBot");
        Health bot = BotManager.Instance.bots[i].GetComponent<Bot>().GetAbility<Health>();
        // The neutral bot is placed one unit ahead of the player and touched so the attack reaches
        // it; one hit takes it to 40.
        Play.Do("place bot" + i + " 0 0 1", "touch bot" + i, "press attack");
        Assert.Equal(40, bot.Value);
        Assert.Equal(0.8f, Play.Get<AttackAbility>().enemyHealthBar.image.fillAmount);
        Play.Do("wait 0.1");
        Assert.False(Play.On("superattack"));
        GameObject stone = new GameObject("Stone");
        Play.Do("touch Stone");
        Object.Destroy(stone);
        // The bot is left and touched again, and 1.1 s later superattack is used; it takes 25 more
        // from the bot, from 40 to 15, and leaves endurance at 75.
        Play.Do("leave bot" + i, "touch bot" + i, "wait 1.1", "press superattack");
        Assert.Equal(15, bot.Value);
        Assert.Equal(75, Play.Get<Endurance>().Value, 0);
    }

    [Fact]
    public void BotManagerPopulatesAndCulls()
    {
        Host.Start(1, 1);
        // Only 0.02 s pass after the start, so the bots at every air waypoint, the WarZone and at
        // least maxBots bots all exist while the loading screen still holds time.
        Play.Do("wait 0.02");
        var bots = BotManager.Instance.bots;
        foreach (Transform air in BotManager.Instance.wayPointsInAir)
            Assert.Contains(bots, b => b.GetComponent<Bot>() && b.transform.position == air.position);
        Assert.Contains(bots, b => b.GetComponent<WarZone>());
        Assert.True(bots.Count(b => b.GetComponent<Bot>()) >= BotManager.Instance.maxBots);
        Play.Do("wait 4");
        GameObject far = bots.First(b => !b.activeSelf);
        Play.Do("place Player " + far.transform.position.x + " 0 " + far.transform.position.z, "wait 1");
        Assert.False(far.activeSelf);
        // One second next to the inactive bot does not bring it back, but ten seconds in all do,
        // so the bot is switched on again only by a later check, not the moment the player
        // arrives.
        Play.Do("wait 9");
        Assert.True(far.activeSelf);
        Bot walker = bots.Select(g => g.GetComponent<Bot>()).First(g => g && g.gameObject.activeSelf && g.GetAbility<PeacefulAbility>());
        // The walker's peaceful ability is held off by the walker itself, and waypoint 0 is set as
        // its path target by hand. Two seconds must then bring the walker more than one unit
        // closer to that point.
        walker.GetAbility<PeacefulAbility>().AddDeactivator(walker);
        Transform point = BotManager.Instance.wayPoints[0];
        walker.GetAbility<PathFindAbility>().target = point;
        float distance = Vector3.Distance(walker.transform.position.XZ(Vector3.zero), point.position.XZ(Vector3.zero));
        Play.Do("wait 2");
        Assert.True(Vector3.Distance(walker.transform.position.XZ(Vector3.zero), point.position.XZ(Vector3.zero)) < distance - 1);
        // Sending the player 200 units away switches the bot off again within half a second.
        Play.Do("place Player 0 0 -200", "wait 0.5");
        Assert.False(far.activeSelf);
    }

    [Fact]
    public void BotsBehaveByTheirKind()
    {
        Player p = Play.Game();
        Bot neutral = BotManager.Instance.bots[Play.Bot("NeutralBot")].GetComponent<Bot>();
        // Six seconds in, the neutral bot's path target is either the bot itself or one of the
        // waypoints. A single point of damage then turns it from peaceful to aggressive.
        Play.Do("wait 6");
        Transform target = neutral.GetAbility<PathFindAbility>().target;
        Assert.True(target == neutral.transform || BotManager.Instance.wayPoints.Contains(target));
        Assert.False(neutral.GetAbility<AgressiveAbility>().gameObject.activeSelf);
        neutral.GetAbility<Health>().ApplyDamage(1, true);
        Play.Do("wait 0.1");
        Assert.False(neutral.GetAbility<PeacefulAbility>().gameObject.activeSelf);
        Assert.True(neutral.GetAbility<AgressiveAbility>().gameObject.activeSelf);

        // The now hostile neutral bot is sent 500 units away, so the armor loss checked below can
        // come only from the aggressive bot.
        Play.Do("place bot" + Play.Bot("NeutralBot") + " 0 0 -500");
        int i = Play.Bot("AggressiveBot");
        Bot angry = BotManager.Instance.bots[i].GetComponent<Bot>();
        Play.Do("place bot" + i + " 0 0 10", "wait 1.1");
        Assert.True(angry.GetAbility<AgressiveAbility>().activated);
        Play.Do("touch bot" + i, "wait 2.1");
        Assert.True(Play.Get<Armor>().Value < 20);
        // At 10 units the aggressive bot wakes within 1.1 s and, touched, wears armor below 20; at
        // 35 units it calms down again.
        Play.Do("leave bot" + i, "place bot" + i + " 0 0 35", "wait 1.1");
        Assert.False(angry.GetAbility<AgressiveAbility>().activated);
        Assert.NotNull(GameManager.Instance.mapMarksContainer.GetComponentInChildren<Transform>());
        Assert.Contains(GameObject.FindObjectsOfType(typeof(Transform)), t => t.name == "BossStartPos" && ((Transform)t).parent == GameManager.Instance.mapMarksContainer);
    }

    [Fact]
    public void WarZoneVehiclesFireEverySevenSeconds()
    {
        Play.Game();
        WarZone zone = BotManager.Instance.bots.First(b => b.GetComponent<WarZone>()).GetComponent<WarZone>();
        Health enemy = zone.enemy[0].GetAbility<Health>();
        // Game time stands still during the loading screen, so the seven seconds count from when
        // time starts. At 6.95 s nothing has fired, and by 7.05 s the enemy has taken 20, from 50
        // to 30.
        Play.Do("wait 6.95");
        Assert.Equal(50, enemy.Value);
        Play.Do("wait 0.1");
        Assert.Equal(30, enemy.Value);
        // The ally's shot effect is a ParticleSystem child that exists right after firing and is
        // gone 1.6 s later.
        Assert.NotNull(zone.ally[0].GetComponentInChildren<ParticleSystem>());
        Play.Do("wait 1.6");
        Assert.Null(zone.ally[0].GetComponentInChildren<ParticleSystem>());
    }

    [Fact]
    public void CarsDriveBrakeAndTakeHits()
    {
        Play.Game();
        Car car = GameObject.Find("Car1").GetComponent<Car>();
        Vector3 start = car.transform.position;
        Play.Do("wait 1");
        Assert.NotEqual(start, car.transform.position);
        Assert.Equal(8, car.agent.speed);
        // Inside the brake zone the car's speed halves from 8 to 4. Leaving the zone restores 8,
        // and the touch on its collider costs it 3 health, leaving 97.
        Play.Do("touch Car1 BrakeZone", "wait 0.3");
        Assert.Equal(4, car.agent.speed);
        Play.Do("leave Car1 BrakeZone", "touch collider Car1", "wait 0.3");
        Assert.Equal(8, car.agent.speed);
        Assert.Equal(97, car.health);
    }

    [Fact]
    public void MapMarksFollowAndAutoKills()
    {
        Play.Game();
        // The player mark follows the player's x and z within 0.1 s; its height is not checked.
        Play.Do("place Player 5 3 7", "wait 0.1");
        Transform mark = GameObject.Find("PlayerMark").transform;
        Assert.Equal(5, mark.position.x, 3);
        Assert.Equal(7, mark.position.z, 3);
        GameObject bot = BotManager.Instance.bots.First(b => b.GetComponent<Bot>());
        GameObject botMark = bot.GetComponentsInChildren<Transform>(true).First(t => t.name == "MapMark").gameObject;
        Object.Destroy(bot);
        Play.Do("wait 0.1");
        // This uses == null rather than Assert.Null because the engine's == treats a destroyed
        // object as null, while Assert.Null would still see the live reference.
        Assert.True(botMark == null);
        Bot other = BotManager.Instance.bots.Where(b => b && b.activeInHierarchy).Select(b => b.GetComponent<Bot>()).First(b => b);
        other.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("AutoObject")));
        // The bot has collided with the AutoObject and the player then touches it. After 1.9 s the
        // player still lives, but by 2.1 s both the player and that bot are at 0 health.
        Play.Do("touch AutoObject", "wait 1.9");
        Assert.True(Play.Get<Health>().Value > 0);
        Play.Do("wait 0.2");
        Assert.Equal(0, Play.Get<Health>().Value);
        Assert.Equal(0, other.GetAbility<Health>().Value);
    }

    [Fact]
    public void DayAndNightSwingsTheExposure()
    {
        Play.Game();
        Play.Do("wait 180");
        float t = Time.time;
        // Exposure follows 0.8 + 0.3·cos(t·π/360), and the skybox's _Exposure is given the same
        // value. Waiting until Time.time reaches 360 gives cos(π) = −1, so 0.8 − 0.3 = 0.5, the
        // darkest point.
        Assert.Equal(0.8f + Mathf.Cos(t * Mathf.PI / 360) * 0.3f, RenderSettings.ambientIntensity, 3);
        Assert.Equal(RenderSettings.ambientIntensity, RenderSettings.skybox.floats["_Exposure"]);
        Play.Do("wait " + (360 - t));
        Assert.Equal(0.5f, RenderSettings.ambientIntensity, 2);
    }

    [Fact]
    public void LoadingScreenHoldsTimeForFourSeconds()
    {
        Host.Start(1, 1);
        float start = Time.time;
        // At 3.9 s the time scale is still 0, so Time.time has not moved from where it started; at
        // 4.1 s time runs and the loading screen is gone.
        Play.Do("wait 3.9");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(start, Time.time);
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Play.Do("wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("LoadingScreen"));
    }

    [Fact]
    public void KitsHealForCoins()
    {
        Play.Game();
        Health health = Play.Get<Health>();
        health.Value = 30;
        // The small kit turns 60 coins into 10 and heals 50 (30 to 80). The big kit does nothing
        // with only 10 coins, and with 75 coins it heals 70 (30 to 100) and takes all 75.
        Play.Do("prefs coins 60", "kit small");
        Assert.Equal(80, health.Value);
        Assert.Equal(10, PlayerPrefs.GetInt("coins"));
        health.Value = 30;
        Play.Do("kit big");
        Assert.Equal(30, health.Value);
        Play.Do("prefs coins 75", "kit big");
        Assert.Equal(100, health.Value);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void AdsAndAmbience()
    {
        Play.Game();
        Play.Do("pause", "map", "delayedad 2", "wait 1.9");
        Assert.Equal(new[] { "ad pause", "ad entermap" }, GBNHZshow.Instance.asked.Skip(GBNHZshow.Instance.asked.Count - 2));
        Play.Do("wait 0.2");
        Assert.Equal("ad now", GBNHZshow.Instance.asked.Last());
        Play.Do("wait 26");
        Assert.Equal(1, AdsControl.Instance.s.Sum(s => s.timesPlayed));
        Play.Do("touch Water");
        Assert.Equal(1, PlayerPrefs.GetInt("countWinLose"));
    }

    [Fact]
    public void UpgradesAreBoughtPerSkinAndUsedInTheGame()
    {
        Host.Start(0, 1);
        Play.Do("prefs coins 100", "upgrade 0");
        UpgradableAbility u = Object.FindObjectOfType<AbilitiesShop>().upgradableAbilities[0];
        Assert.Equal(1, u.ability.level);
        Assert.Equal(1, u.bar.Fill);
        Assert.Equal("20", u.priceText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Ability_Health_level0"));
        // The next two upgrades raise the level only once, to 2, and leave 70 coins.
        Play.Do("upgrade 0", "upgrade 0");
        Assert.Equal(2, u.ability.level);
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        Assert.False(Play.Get<Manuvrability>().gameObject.activeSelf);
        Play.Do("load 1");
        // In scene 1 the upgraded health has a maximum of 140. Manuvrability stays off there
        // because it has not been bought.
        Assert.Equal(140, Play.Get<Health>().maxValue);
        Assert.False(Play.Get<Manuvrability>().gameObject.activeSelf);
        // Once bought, the shop's next load lets the ability go.
        Play.Do("prefs Ability_Manuvrability_bought0 1");
        GameObject shop = Object.FindObjectOfType<AbilitiesShop>().gameObject;
        // Setting the shop's object off and then on runs its enable step again, and the newly
        // saved bought flag then lets Manuvrability be used.
        shop.SetActive(false);
        shop.SetActive(true);
        Assert.True(Play.Get<Manuvrability>().gameObject.activeSelf);
    }

    [Fact]
    public void SkinsAreBoughtSelectedAndSaved()
    {
        Host.Start(0, 1);
        CustomizeAbillity skin = Play.Get<CustomizeAbillity>();
        // Skin 1 costs 100 of the 120 coins, swaps the model for a FoxModel copy and logs a Skin1
        // event. Skin 2 is refused with 20 coins, and the saved active skin stays 1 until 150
        // coins buy the gold one.
        Play.Do("prefs coins 120", "skin 1");
        Assert.Equal(1, skin.selected);
        Assert.Equal("FoxModel(Clone)", skin.startModel.name);
        Assert.Equal(20, PlayerPrefs.GetInt("coins"));
        Assert.Equal("Skin1", LANRIDORFlurry.Instance.events.Last());
        Play.Do("skin 2");
        Assert.Equal(1, skin.selected);
        Assert.Equal(1, PlayerPrefs.GetInt("activeskin"));
        Play.Do("prefs coins 150", "skin 2");
        Assert.Equal("Gold", skin.startModel.GetComponent<Renderer>().material.name);
        Play.Do("load 1");
        Assert.Equal(2, Play.Get<CustomizeAbillity>().selected);
        Assert.True(Play.Get<CustomizeAbillity>().customizable[1].bought);
        Assert.Equal(2, Object.FindObjectOfType<AbilitiesShop>().id);
        // The skin's start level is in use, not only shown.
        Assert.Equal(120, Play.Get<Health>().maxValue);
    }
}
