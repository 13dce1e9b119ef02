/*
 * Drives the example game through Host with scripts of commands such as wait, click, key, flick,
 * drag, show and message, then checks the lines it prints: SCENE, SOUND, LOG, URL, JAVA, BANNER
 * and the OBJECT and LABEL lines of each show. InOrder checks that expected text appears in
 * sequence, Shows cuts the output into one piece per show command, and Y reads an object's second
 * coordinate from such a piece. Tests that pass a folder either run the host twice in it or read
 * its PlayerPrefs.txt to check what was saved. The long flicking run sits behind a Lazy, so its
 * three tests share a single run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Each job run as a user runs it: the example host with commands piped in.
public class JobTests
{
    /// <summary>
    /// Six seconds of frames carry the game from the splash into Start, which
    /// SplashPulsesThenLoadsStart sees after 2 plus 4 seconds.
    /// </summary>
    const string Start = "wait 6\n";
    /// <summary>
    /// After play, 0.2 s lets the game pass through AdInitialize into Climb, as
    /// PlayPressesBobsAndReachesClimb expects.
    /// </summary>
    const string Climb = Start + "click play\nwait 0.2\n";
    /// <summary>
    /// Prefix of a message command; the callback name and a newline follow it, as in Ad plus
    /// onAdLoaded.
    /// </summary>
    const string Ad = "message LeadboltController ";
    // The tutorial off, one climb (score 1), then the crows kill the climber and GameOver lands.
    const string Dead = Start + "click tutorial\nclick play\nwait 0.2\nclick up\nclick left\nclick right\nwait 7\n";

    // Score 6 with the tutorial off, then both crows flicked again and again until one gets through.
    static readonly Lazy<(string Output, string Folder)> Flicking = new Lazy<(string, string)>(() =>
    {
        // A folder of its own keeps this run's PlayerPrefs.txt for the achievement test to read.
        var folder = Directory.CreateTempSubdirectory().FullName;
        // The first up and six rounds of left, right, up make six up-left-right climbs with one up
        // left over; 150 rounds of 0.2 s give about 30 s of flicking; Escape from GameOver goes to
        // Start and Escape from Start quits.
        var script = Start + "click tutorial\nclick play\nwait 0.2\nclick up\n"
            + string.Concat(Enumerable.Repeat("click left\nclick right\nclick up\n", 6))
            + string.Concat(Enumerable.Repeat("flick crow_left\nflick crow_right\nshow\nwait 0.2\n", 150))
            + "wait 5\nclick achievements\nkey Escape\nwait 0.2\nkey Escape\n";
        return (Host.Run(script, folder), folder);
    });

    static void InOrder(string output, params string[] parts)
    {
        var at = 0;
        foreach (var part in parts)
        {
            var found = output.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "'" + part + "' missing or out of order in:\n" + output);
            // Each search starts just past the previous match, so parts must appear in order
            // without overlapping: parts ab and b in abb match at 0 and then 2.
            at = found + part.Length;
        }
    }

    /// <summary>
    /// Text before the first SHOW is dropped, so shows[0] is the dump of the script's first show
    /// command.
    /// </summary>
    static string[] Shows(string output) => output.Split("SHOW ").Skip(1).ToArray();

    /// <summary>
    /// The name is used as a regex; when the object is missing the group is empty and float.Parse
    /// throws, and the invariant culture keeps the dot as the decimal separator.
    /// </summary>
    static float Y(string show, string name) =>
        float.Parse(Regex.Match(show, "OBJECT " + name + @" \(\S+, (\S+)\)").Groups[1].Value, CultureInfo.InvariantCulture);

    [Fact]
    public void SplashPulsesThenLoadsStart()
    {
        var output = Host.Run("wait 2\nshow\nwait 4\n");
        InOrder(output, "SCENE Splash", "OBJECT logo", "SCENE Start");
        // The show at 2 s must print no logo line with scale 1.00, so the pulse has moved the
        // scale off 1 there.
        Assert.DoesNotMatch("OBJECT logo .*scale=1.00", output);
    }

    [Fact]
    public void StartCreatesTheAdControllerOnceAndEscapeQuitsSaving()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var output = Host.Run(Dead + "click back\nwait 0.5\nkey Escape\n", folder);
        // initLB appears once although Start is visited twice, the second Start must not cache an
        // ad again, and Escape there ends the output with QUIT.
        Assert.Single(Regex.Matches(output, "initLB"));
        InOrder(output, "SCENE Start", "initLB(YOUR_LEADBOLT_ANDROID_AD_UNIT_ID)", "hideElements()", "loadAdToCache()", "SCENE AdInitialize");
        var secondStart = output.Substring(output.LastIndexOf("SCENE Start"));
        Assert.DoesNotContain("loadAdToCache", secondStart);
        Assert.EndsWith("QUIT\n", secondStart);
        // The tutorial switch clicked in Dead must be written to the saved file.
        Assert.Contains("_TutorialDisabled\t1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
    }

    [Fact]
    public void PlayPressesBobsAndReachesClimb()
    {
        // The show taken right after the click finds play at (0.00, 0.45) before AdInitialize and
        // Climb load.
        InOrder(Host.Run(Start + "click play\nshow\nwait 0.2\n"), "SOUND ButtonPress", "OBJECT play (0.00, 0.45)", "SCENE AdInitialize", "SCENE Climb");
    }

    [Fact]
    public void MuteSilencesEverySoundAndIsKept()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var first = Host.Run(Start + "click mute\nshow\nclick rate\nkey Escape\n", folder);
        Assert.Matches("OBJECT mute .*sprite=mute_checked", first);
        // Exactly one SOUND is allowed in the first run, though rate is clicked after mute; the
        // second run reads the saved mute and prints no SOUND through a climb.
        Assert.Single(Regex.Matches(first, "SOUND"));
        var second = Host.Run(Start + "show\nclick play\nwait 0.2\nclick up\nclick left\nclick up\nwait 0.2\n", folder);
        Assert.Matches("OBJECT mute .*sprite=mute_checked", second);
        Assert.Contains("SCENE Climb", second);
        Assert.DoesNotContain("SOUND", second);
    }

    [Fact]
    public void TutorialOffIsKeptAndTheCrowsAttackAtOnce()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        Host.Run(Start + "click tutorial\nkey Escape\n", folder);
        // The first run only turns the tutorial off and quits to save it; in the second, shows[0]
        // is on Start and shows[1] comes 3.5 s into Climb.
        var shows = Shows(Host.Run(Start + "show\nclick play\nwait 3.5\nshow\n", folder));
        Assert.Matches("OBJECT tutorial .*sprite=tutorial_unchecked", shows[0]);
        Assert.DoesNotContain("OBJECT tutorialbox", shows[1]);
        Assert.DoesNotContain("LABEL Tap", shows[1]);
        Assert.Matches("OBJECT crow_left .*anim=crow_attack/", shows[1]);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Assert.Contains("URL https://play.google.com/store/apps/details?id=com.example.iceclimb\n", Host.Run(Start + "click rate\n"));
    }

    [Fact]
    public void LeaderboardSignsInReportsAndShowsTheBestScore()
    {
        // After Dead's single climb, the board printed must hold 1, the best score Local kept.
        InOrder(Host.Run(Dead + "click leaderboard\n"), "LOG Social authentication: True", "LOG Report Score: True", "LEADERBOARD YOUR_LEADERBOARD_ID 1\n");
    }

    [Fact]
    public void AchievementsReportTheDefeatedTrollsWhichAreSaved()
    {
        var (output, folder) = Flicking.Value;
        // Local lists only achievements whose progress reached 100, so a number after the prefix
        // means at least one was completed.
        Assert.Matches(@"ACHIEVEMENTS YOUR_ACHIEVEMENT_ID_\d+", output);
        // The key in this pattern must be saved with a value starting with a lowercase letter.
        Assert.Matches("_12dAdssd11daz\t[a-z]", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
    }

    [Fact]
    public void ClimbingInOrderScoresAndAWrongButtonErrs()
    {
        var output = Host.Run(Climb + "click up\nclick left\nclick right\nwait 0.2\nshow\nclick left\nshow\n");
        var shows = Shows(output);
        // After up, left, right the base sits at (0.00, -1.80) and the limbs at x -0.30 and 0.30,
        // y -1.60, with the score label 1'.
        InOrder(shows[0], "OBJECT climber_base (0.00, -1.80)", "OBJECT LeftLimbs (-0.30, -1.60)", "anim=/IceChips", "OBJECT RightLimbs (0.30, -1.60)", "LABEL 1'");
        Assert.Equal(2, Regex.Matches(output, "SOUND IcePick").Count);
        // The wrong left after the climb errs, and a later show still reads 1'.
        InOrder(output, "SOUND ButtonError", "LABEL 1'");
    }

    [Fact]
    public void TutorialTextFollowsTheFirstClimbAndTheFirstFlick()
    {
        // Three shows: on entering Climb, after the first climb, and 0.5 s after the first flick,
        // which comes 3.5 s after that climb.
        var shows = Shows(Host.Run(Climb + "show\nclick up\nclick left\nclick right\nwait 0.5\nshow\nwait 3\nflick crow_left\nwait 0.5\nshow\n"));
        // Labels keep their double spaces, so these strings must match as printed.
        Assert.Contains("LABEL Tap the buttons in the  correct order to climb.", shows[0]);
        Assert.Contains("LABEL Flick the birds away  to protect the climber!", shows[1]);
        Assert.Matches("OBJECT flick_left .*renderer=on", shows[1]);
        Assert.Contains("LABEL Good luck!", shows[2]);
        Assert.Matches("OBJECT flick_left .*renderer=off", shows[2]);
    }

    [Fact]
    public void CrowsSwoopAndPastFourSometimesATrollComes()
    {
        var output = Flicking.Value.Output;
        // An attacking left crow at x from -1.xx to -6.xx shows it has swooped in from further
        // left.
        Assert.Matches(@"OBJECT crow_left \((-[1-6]\.\d+), .*anim=crow_attack/", output);
        // The lookahead needs some crow whose sprite does not start with crow_sprite.
        Assert.Matches(@"OBJECT crow_\w+ .* sprite=(?!crow_sprite)\w+ ", output);
    }

    [Fact]
    public void AFlickedCrowFliesBackAndAttacksAgain()
    {
        var output = Flicking.Value.Output;
        // crow_fly_away must come before the left crow is seen back at x -7.00, and more than four
        // Caw sounds mean repeated attacks.
        InOrder(output, "anim=crow_fly_away/", "OBJECT crow_left (-7.00");
        Assert.True(Regex.Matches(output, "SOUND Caw").Count > 4);
    }

    [Fact]
    public void DeathLeadsToGameOverWithScoresBadgeAndTheCrowsWhereTheyEnded()
    {
        var output = Host.Run(Dead + "show\n");
        // Both crows end at the climber's base (0.00, -1.80), the new badge shows, and both score
        // labels read 1.
        InOrder(output, "SOUND Dead", "SCENE GameOver", "OBJECT crow_left (0.00, -1.80)", "OBJECT crow_right (0.00, -1.80)", "OBJECT new_badge", "renderer=on", "LABEL 1 @", "LABEL 1 @");
    }

    [Fact]
    public void GameOverShowsAdsOnceLandedTheBadgeOnceAndEscapeGoesToStart()
    {
        var output = Host.Run(Dead + "show\nclick retry\nwait 7\nshow\nkey Escape\nwait 0.2\n");
        // showElements must come before each GameOver show; the second game scores 0, so the
        // badge's renderer is off and the labels read 0 and then 1.
        InOrder(output, "SCENE GameOver", "JAVA com.unity.wrapper.LeadBoltUnity.showElements()", "SHOW GameOver", "OBJECT gameover (0.00, 0.60)",
            "SCENE Climb", "SCENE GameOver", "showElements()", "SHOW GameOver", "OBJECT new_badge", "renderer=off", "LABEL 0 @", "LABEL 1 @", "SCENE Start");
    }

    [Fact]
    public void RetryClimbsAgainAndBackReturnsToStart()
    {
        // The 7 s wait after retry lets the idle climber die again before back leads to Start.
        InOrder(Host.Run(Dead + "click retry\nwait 7\nclick back\nwait 0.2\n"), "SCENE GameOver", "SCENE Climb", "SCENE GameOver", "LOG GameOver", "SCENE Start");
    }

    [Fact]
    public void ShareOpensTheLinkWithScoreAndAttackers()
    {
        var link = Regex.Match(Host.Run(Dead + "click share\n"), @"URL http://games.example/iceclimb/share/\?u=(\S+)").Groups[1].Value;
        // The u parameter is Base64 of UTF-8 text naming the score and both attackers, joined by
        // |.
        Assert.Equal("score=1|leftattacker=crow|rightattacker=crow_right", Encoding.UTF8.GetString(Convert.FromBase64String(link)));
    }

    [Fact]
    public void LeadboltAnswersBySceneAndAdMobStandsIn()
    {
        // Messages go to four scenes in turn: two on Start, one on Climb, two on GameOver after
        // the idle 7 s death, and one on Start after Escape; the expected lines show each scene's
        // answer.
        var output = Host.Run(Start + Ad + "onAdCached\n" + Ad + "onAdLoaded\nclick tutorial\nclick play\nwait 0.2\n" + Ad + "onAdLoaded\nwait 7\n"
            + Ad + "onAdCached\n" + Ad + "onAdFailed\nkey Escape\nwait 0.2\n" + Ad + "onAdLoaded\nclick play\nwait 0.2\n");
        InOrder(output, "LOG leadbolt ad cached.\nLOG leadbolt ad loaded.\nJAVA com.unity.wrapper.LeadBoltUnity.hideElements()",
            "SCENE Climb", "LOG leadbolt ad loaded.\nJAVA com.unity.wrapper.LeadBoltUnity.hideElements()",
            "SCENE GameOver", "LOG leadbolt ad cached.\nJAVA com.unity.wrapper.LeadBoltUnity.loadAd()",
            "destroyAd()\nBANNER LoadAd YOUR_ADMOB_ANDROID_BANNER_AD_UNIT_ID",
            "SCENE Start\nLOG leadbolt ad loaded.\nJAVA com.unity.wrapper.LeadBoltUnity.showElements()",
            "SCENE Climb", "BANNER Destroy YOUR_ADMOB_ANDROID_BANNER_AD_UNIT_ID");
    }

    [Fact]
    public void CameraFollowsAndTheBackgroundsMoveUp()
    {
        // One up, then twelve rounds of left, right, up make twelve climbs before the 0.5 s wait
        // and the show.
        var show = Shows(Host.Run(Climb + "click up\n" + string.Concat(Enumerable.Repeat("click left\nclick right\nclick up\n", 12)) + "wait 0.5\nshow\n"))[0];
        // The camera must sit 1.9 to 2.0 above the base, and bg and bg1 must have moved up into
        // their ranges.
        Assert.InRange(Y(show, "Main Camera") - Y(show, "climber_base"), 1.9f, 2.0f);
        Assert.InRange(Y(show, "bg"), 6.3f, 7f);
        Assert.InRange(Y(show, "bg1"), 1.31f, 2f);
    }

    [Fact]
    public void KTakesAScreenshot()
    {
        // The file name must hold screen_1136x640_ and then only digits, dashes or underscores
        // before .png.
        Assert.Matches(@"SCREENSHOT \S+screen_1136x640_[-_0-9]+\.png", Host.Run(Climb + "key K\n"));
    }

    [Fact]
    public void DragMovesTheLogoToThePointer()
    {
        // Dragging to screen point (668, 420) on the splash must put the logo at world (1.00,
        // 1.00).
        Assert.Contains("OBJECT logo (1.00, 1.00)", Host.Run("drag 668 420\nshow\n"));
    }

    [Fact]
    public void TheButtonAudioSourceIsKeptAcrossScenes()
    {
        // Two buttonAudioSource clones in the Climb show: the one kept from Start plus one more.
        Assert.Equal(2, Regex.Matches(Shows(Host.Run(Climb + "show\n"))[0], @"OBJECT buttonAudioSource\(Clone\)").Count);
    }
}
