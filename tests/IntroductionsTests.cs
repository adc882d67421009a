/*
 * xUnit tests that run an IntroScene for a mission and check the text lines its Describe method
 * reports. Run can take a callback that samples those lines into a set during the run. Afterwards
 * the tests compare that set with the expected in-run states. They then check the end state: time
 * scale 1, no black screen, music playing and nothing left under /Intros/. Separate facts cover a
 * mission without an intro, an empty party and the admin-tool path.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class IntroductionsTests
{
    private const string Boss = "Map/Boss active (7, 2, 0)";
    private const string Units = "Map/Room1/";
    private const string Rebel1 = Units + "Rebel1 active (4, 0, 0)";
    private const string Rebel2 = Units + "Rebel2 active (5, 0, 0)";

    /// <summary>
    /// Only checks that every expected line is present; extra lines, order and duplicates are
    /// ignored.
    /// </summary>
    private static void AssertHas(IntroScene scene, params string[] lines) => Assert.Empty(lines.Except(scene.Describe()));

    // Rows: mission, skip, what is seen while it runs besides time scale 1 (intro audio during the announcement), end.
    [Theory]
    [InlineData("aeshi-nero", false, "intro audio: Paused|rebels revealed apart", Boss, Units + "Marco active (0, 3, 0)", Units + "Eri active (2, 3, 0)", Units + "Tarma active (1, 3, 0)", Rebel2)]
    [InlineData("aeshi-nero", true, "time scale: 100", "intro audio: Stopped", Boss, Rebel2)]
    [InlineData("big-shiee", false, "intro audio: Paused", Boss, "Map/Room1 active (0, 0, 0)", "MainCamera active (0, 0, 0)")]
    [InlineData("dragon-nosuke", false, "intro audio: Paused", Units + "Tank active (6, 0, 0)", "Skybox active (0, 0, 0)", "Map/Boss inactive (12, 0, 0)")]
    [InlineData("jupiter-king", false, "intro audio: not played", Boss)]
    public void TransitionPlaysTheMissionsIntro(string mission, bool skip, string seenWhileRunning, params string[] end)
    {
        var scene = new IntroScene(mission);
        var seen = new HashSet<string>();
        scene.Run(skip, false, () =>
        {
            var state = scene.Describe().ToList();
            seen.Add(state[0]);
            // The test takes the first described line as the time-scale state; only while an
            // announcement under /Intros/ is active does it also record the fourth line as the
            // intro-audio state.
            if (state.Any(line => line.Contains("/Intros/") && line.EndsWith("Announcement active (0, 0, 0)")))
                seen.Add(state[3]);
            // Records a moment when exactly one of the two rebels is present.
            if (state.Contains(Rebel1) != state.Contains(Rebel2))
                seen.Add("rebels revealed apart");
        });

        // For the first row this expects {intro audio: Paused, rebels revealed apart, time scale:
        // 1}; time scale 1 is expected besides each row's own states.
        Assert.Equal(seenWhileRunning.Split('|').Append("time scale: 1").Order(), seen.Order());
        AssertHas(scene, end.Concat(new[] { "time scale: 1", "black screen alpha: 0", "music: Playing" }).ToArray());
        Assert.DoesNotContain(scene.Describe(), line => line.Contains("/Intros/"));
    }

    [Fact]
    public void NothingPlaysForAMissionWithoutIntroNorForAnEmptyParty()
    {
        var training = new IntroScene("training");
        training.Run(false, false);
        AssertHas(training, "music: not played", "intro audio: not played");

        var scene = new IntroScene("aeshi-nero");
        // With the party emptied, no intro audio should play and the boss should end at (12, 0, 0)
        // rather than (7, 2, 0).
        scene.Party.Instances.Clear();
        scene.Run(false, false);
        AssertHas(scene, "intro audio: not played", "Map/Boss active (12, 0, 0)");
    }

    [Fact]
    public void AdminToolShowsOnlyWithAeshiNeroOnTheMapAndForcePlaysItsIntro()
    {
        // By the test's name the second argument is the admin-tool flag; with big-shiee, Run is
        // expected to return 0.
        Assert.Equal(0, new IntroScene("big-shiee").Run(false, true));

        var scene = new IntroScene("aeshi-nero");
        scene.SelectedMission.Object = scene.MissionSheets["training"];
        scene.Run(false, true);
        AssertHas(scene, Boss, "intro audio: Playing");
    }
}
