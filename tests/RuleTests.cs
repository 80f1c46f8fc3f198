/*
 * Checks game rules with xUnit facts. Each fact starts a fresh scene with Play.Game, or opens the
 * menu with Host.Start, fetches components with Play.Get and drives input through Play.Do command
 * strings such as "wait", "touch", "press" and "place". The assertions read component fields and
 * PlayerPrefs directly, so they check both scene state and saved values. The rules covered are
 * ability activation holders, stat clamping and thresholds, armor, shop upgrades, task-bound
 * grabbing, satiety overflow, aggression radii and win/lose counting.
 */
using System.Linq;
using LANRIDOR;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void AbilityIsOffUntilEveryDeactivatorLetsGo()
    {
        Play.Game();
        Satiety satiety = Play.Get<Satiety>();
        GameObject a = new GameObject("a"), b = new GameObject("b");
        satiety.AddDeactivator(a);
        // Adding the same holder twice counts once, so the second RemoveDeactivator(a) below
        // returns false.
        satiety.AddDeactivator(a);
        satiety.AddDeactivator(b);
        Assert.False(satiety.gameObject.activeSelf);
        // RemoveDeactivator returns true for a present holder, but the object stays inactive while
        // b still holds it.
        Assert.True(satiety.RemoveDeactivator(a));
        Assert.False(satiety.gameObject.activeSelf);
        Assert.False(satiety.RemoveDeactivator(a));
        Assert.True(satiety.RemoveDeactivator(b));
        Assert.True(satiety.gameObject.activeSelf);
        // Once reactivated, the passive drain resumes and one simulated second lowers Value.
        float before = satiety.Value;
        Play.Do("wait 1");
        Assert.True(satiety.Value < before);
    }

    [Fact]
    public void ActiveAbilityNeedsAnActivatorAndNoDeactivator()
    {
        Play.Game();
        PoopAbility poop = Play.Get<PoopAbility>();
        GameObject holder = new GameObject("holder");
        // With no activators the ability reads as off, even with no deactivator.
        Assert.False(Play.On("poop"));
        poop.AddActivator(holder);
        Assert.True(Play.On("poop"));
        // A deactivator overrides an activator, even when both come from the same holder.
        poop.AddDeactivator(holder);
        Assert.False(Play.On("poop"));
        poop.RemoveDeactivator(holder);
        poop.AddActivator(new GameObject("other"));
        // ClearActivators drops every holder at once, so the ability reads off and its object goes
        // inactive.
        poop.ClearActivators();
        Assert.False(Play.On("poop"));
        Assert.False(poop.gameObject.activeSelf);
    }

    [Fact]
    public void StatIsClampedAndCrossesLowOnce()
    {
        Play.Game();
        Endurance endurance = Play.Get<Endurance>();
        MoveAbility move = Play.Get<MoveAbility>();
        // Writes are clamped to 0..100, and the bar fill follows the clamped value: 150 gives 100
        // and a fill of 1.
        endurance.Value = 150;
        Assert.Equal(100, endurance.Value);
        Assert.Equal(1, endurance.statBar.image.fillAmount);
        endurance.Value = -5;
        Assert.Equal(0, endurance.Value);
        // Reaching 0 halves move speed; a write of 5 keeps it halved, and it is back to 1 only
        // after the value rises to 60.
        Assert.Equal(0.5f, move.speedMultiplyer);
        endurance.Value = 5;
        Assert.Equal(0.5f, move.speedMultiplyer);
        endurance.Value = 40;
        endurance.Value = 60;
        Assert.Equal(1, move.speedMultiplyer);
    }

    [Fact]
    public void MenuDropsStatWrites()
    {
        // Host.Start(0, 1) opens the menu rather than a game, and there a write of 10 to Health is
        // dropped.
        Host.Start(0, 1);
        Health health = Play.Get<Health>();
        health.Value = 10;
        Assert.Equal(100, health.Value);
    }

    [Fact]
    public void ArmorSoaksFirstAndTheDeadTakeNoDamage()
    {
        Play.Game();
        Health health = Play.Get<Health>();
        Armor armor = Play.Get<Armor>();
        // Armor takes the whole 5, going from 20 to 15, and health is untouched.
        Assert.True(health.ApplyDamage(5, false));
        Assert.Equal(15, armor.Value);
        Assert.Equal(100, health.Value);
        // Of 25 damage, armor absorbs its remaining 15 and health takes 10, going from 100 to 90.
        Assert.False(health.ApplyDamage(25, false));
        Assert.Equal(0, armor.Value);
        Assert.Equal(90, health.Value);
        // The 90 hit brings health to 0; later damage returns false, and the death records one
        // loss in countWinLose.
        Assert.True(health.ApplyDamage(90, false));
        Assert.False(health.ApplyDamage(10, false));
        Assert.Equal(0, health.Value);
        Assert.Equal(1, PlayerPrefs.GetInt("countWinLose"));
    }

    [Fact]
    public void ShopRefusesShortCoinsAndStopsAtTheTableEnd()
    {
        Host.Start(0, 1);
        AbilitiesShop shop = Object.FindObjectOfType<AbilitiesShop>();
        UpgradableAbility u = shop.upgradableAbilities[1];
        // With only 5 coins the upgrade is refused: level and coins are unchanged and the saved
        // level key is still absent, so it reads the default -1.
        Play.Do("prefs coins 5", "upgrade 1");
        Assert.Equal(0, u.ability.level);
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Ability_Endurance_level0", -1));
        // The final balance expects 200 minus 150, 20 and 30, which is 0. Each bought level lights
        // one background in the bar.
        Play.Do("prefs coins 200", "skin 2", "upgrade 1");
        Assert.Equal(2, shop.id);
        Assert.Equal(2, u.ability.level);
        Assert.Equal(2, u.bar.childsBgs.Count(t => t.activeSelf));
        // After level 3 the table ends, so the buy button hides.
        Play.Do("upgrade 1", "upgrade 1");
        Assert.Equal(3, u.ability.level);
        Assert.False(u.buyButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Ability_Endurance_level0"));
        Assert.Equal(200 - 150 - 20 - 30, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void GrabWorksOnlyAtThePointOfTheTask()
    {
        Play.Game();
        GrabAbility grab = Play.Get<GrabAbility>();
        Play.Do("place DeliveryControl 0 0 0");
        DeliveryControl.Instance.points[0].SetActive(true);
        // DeliveryPoint1 is not the task's point here, so touching it does not enable grab.
        Play.Do("touch DeliveryPoint1");
        Assert.False(Play.On("grab"));
        Play.Do("leave DeliveryPoint1", "touch MailPoint", "press grab", "touch MailPoint");
        Assert.False(Play.On("grab"));
        // At the active delivery point grab works, and loseTimer then stays put for a second.
        Play.Do("wait 1", "touch " + GameObject.FindGameObjectsWithTag("DeliveryPoint")[0].name, "press grab");
        float left = grab.loseTimer;
        Play.Do("wait 1");
        Assert.Equal(left, grab.loseTimer);
        // After a 0.02 step, 61 seconds becomes 60.98, which shows as 01:00, so the label drops
        // the fraction.
        grab.loseTimer = 61;
        Mission.Instance.currentTask = 0;
        Play.Do("wait 0.02");
        Assert.Equal("01:00", grab.timeToLose.text);
    }

    [Fact]
    public void SatietyOverflowGoesToPoop()
    {
        Play.Game();
        PoopAbility poop = Play.Get<PoopAbility>();
        Play.Do("touch MailPoint");
        // Without food touched, eat stays off.
        Assert.False(Play.On("eat"));
        Play.Get<Satiety>().Value = 95;
        // Eating at 95 satiety overflows by 5 into poopCurrent, but that alone does not enable
        // poop.
        Play.Do("touch Food", "press eat");
        Assert.Equal(5, poop.poopCurrent);
        Assert.False(Play.On("poop"));
        // With 12 already stored, one more overflowing meal makes poop available, and pressing
        // poop empties the store.
        poop.poopCurrent = 12;
        Play.Do("wait 15.1");
        Play.Get<Satiety>().Value = 95;
        Play.Do("touch Food", "press eat");
        Assert.True(Play.On("poop"));
        Play.Do("press poop");
        Assert.Equal(0, poop.poopCurrent);
        Assert.False(Play.On("poop"));
    }

    [Fact]
    public void AggressionHoldsBetweenTheTwoRadii()
    {
        Play.Game();
        int i = Play.Bot("AggressiveBot");
        AgressiveAbility angry = BotManager.Instance.bots[i].GetComponent<Bot>().GetAbility<AgressiveAbility>();
        // At 25 the bot starts calm, and 15 triggers aggression. Back at 25 it stays angry, and
        // only 35 ends it, which also removes it from itemCheckers.
        Play.Do("place bot" + i + " 0 0 25", "wait 1.1");
        Assert.False(angry.activated);
        Play.Do("place bot" + i + " 0 0 15", "wait 1.1");
        Assert.True(angry.activated);
        Play.Do("place bot" + i + " 0 0 25", "wait 1.1");
        Assert.True(angry.activated);
        Assert.Contains(angry, angry.triggerCollider.itemCheckers);
        Play.Do("place bot" + i + " 0 0 35", "wait 1.1");
        Assert.False(angry.activated);
        Assert.DoesNotContain(angry, angry.triggerCollider.itemCheckers);
    }

    [Fact]
    public void SuperAttackNeedsEndurance()
    {
        Play.Game();
        int i = Play.Bot("NeutralBot");
        Health bot = BotManager.Instance.bots[i].GetComponent<Bot>().GetAbility<Health>();
        Play.Get<Endurance>().Value = 20;
        // With 20 endurance the superattack halves the bot's health to 50, and endurance still
        // reads 20 at zero-decimal precision.
        Play.Do("place bot" + i + " 0 0 1", "touch bot" + i, "press superattack");
        Assert.Equal(50, bot.Value);
        Assert.Equal(20, Play.Get<Endurance>().Value, 0);
    }

    [Fact]
    public void BuyRefusesAndLoseCountsOnce()
    {
        Play.Game();
        PlayerPrefs.SetInt("coins", 40);
        // A short balance is refused and left unchanged, while an exact balance is allowed and
        // leaves 0.
        Assert.False(GameManager.Instance.Buy(50));
        Assert.Equal(40, PlayerPrefs.GetInt("coins"));
        Assert.True(GameManager.Instance.Buy(40));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        // A second Lose adds nothing to countWinLose.
        GameManager.Instance.Lose();
        GameManager.Instance.Lose();
        Assert.Equal(1, PlayerPrefs.GetInt("countWinLose"));
        // Two CountWinLose calls bring the counter back to 0.
        AdsControl.Instance.CountWinLose();
        AdsControl.Instance.CountWinLose();
        Assert.Equal(0, PlayerPrefs.GetInt("countWinLose"));
    }

    [Fact]
    public void PassiveDelayIsSpentOnce()
    {
        Play.Game();
        Satiety satiety = Play.Get<Satiety>();
        // The 1-second delay holds Value steady from 0.1 to 0.9 s. Once spent, delay is 0 and the
        // drain resumes.
        satiety.delay = 1;
        Play.Do("wait 0.1");
        float held = satiety.Value;
        Play.Do("wait 0.8");
        Assert.Equal(held, satiety.Value);
        Play.Do("wait 1");
        Assert.Equal(0, satiety.delay);
        Assert.True(satiety.Value < held);
    }
}
