/*
 * Four xUnit facts check game rules: the best score in GlobalData, the set of defeated trolls, a
 * crow's attack shortening with each flick, and a dead climber ignoring input. The static
 * constructor calls Program.Register once before any fact runs, and the scene-based facts load
 * Climb and step one frame before finding objects.
 */
using AssemblyCSharp;
using Assets.Scripts;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, in process, in the example host's own Climb scene.
public class RuleTests
{
    static RuleTests()
    {
        Program.Register();
    }

    static ClimberController LoadClimb()
    {
        Application.LoadLevel("Climb");
        // Steps a zero-length frame so no game time passes before the lookup.
        Player.Frame(0);
        return GameObject.Find("climber_base").GetComponent<ClimberController>();
    }

    [Fact]
    public void TheBestScoreOnlyRisesAndIsStoredEncoded()
    {
        GlobalData.ResetHighScore();
        GlobalData.SetHighScoreIfHigher(5);
        Assert.True(GlobalData.NewHighScore);
        GlobalData.NewHighScore = false;
        GlobalData.SetHighScoreIfHigher(3);
        Assert.False(GlobalData.NewHighScore);
        Assert.Equal(3, GlobalData.lastScore);
        Assert.Equal(5, GlobalData.HighScore);
        // The stored pref must differ from the score of 5, so the value is not kept raw.
        Assert.NotEqual(5, PlayerPrefs.GetInt(Constants.HIGH_SCORE_PREFS_KEY));
    }

    [Fact]
    public void ADefeatedTrollCountsAsNewOnce()
    {
        GlobalData.ResetDefeatedTrolls();
        GlobalData.ClearDefeatedTrolls();
        var goat = GlobalData.TrollMap["goat"];
        GlobalData.AddDefeatedTroll(goat);
        // A second add of the same troll must not add a second new entry.
        GlobalData.AddDefeatedTroll(goat);
        Assert.Single(GlobalData.NewDefeatedTrolls);
        GlobalData.ClearDefeatedTrolls();
        // After a clear, re-adding goat adds nothing new, yet DefeatedTrolls still holds it once.
        GlobalData.AddDefeatedTroll(goat);
        Assert.Empty(GlobalData.NewDefeatedTrolls);
        Assert.Equal(new[] { "goat" }, GlobalData.DefeatedTrolls);
    }

    [Fact]
    public void EachFlickShortensTheAttackDownToItsThresholds()
    {
        LoadClimb();
        var crow = GameObject.Find("crow_left").GetComponent<BirdController>();
        for (int flicks = 1; flicks <= 100; flicks++)
        {
            crow.StartAttack(0);
            Player.Frame(1f / 30);
            Player.Frame(1f / 30);
            crow.FlyAway();
            if (flicks == 1)
            {
                // After one flick, time is 0.87 and delay 2.97.
                Assert.Equal(0.87f, crow.attackTime, 3);
                Assert.Equal(2.97f, crow.attackDelay, 3);
            }
        }
        // After 100 flicks both values stay just above their lower bounds.
        Assert.InRange(crow.attackTime, 0.47f, 0.5f);
        Assert.InRange(crow.attackDelay, 0.97f, 1f);
    }

    [Fact]
    public void ADeadClimberIgnoresTheButtons()
    {
        var climber = LoadClimb();
        climber.dead = true;
        climber.UpClimb();
        // Both limb sets must read extended after UpClimb while dead.
        Assert.True(climber.leftLimbs.extended && climber.rightLimbs.extended);
        climber.leftLimbs.extended = false;
        climber.LeftClimb();
        Assert.False(climber.leftLimbs.extended);
        Assert.Equal(0, climber.altitudeCount);
    }
}
