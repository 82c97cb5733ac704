/*
 * xUnit checks that drive the office scene through a host's text commands (wait, click, press,
 * hold, button, axis, skip) and then read what the scene shows: text meshes, UI texts and images,
 * light intensities, audio sources, outline flags, the camera's position and the points of the
 * Graph line. Most tests start from a Play, which has already waited out the 7-second opening, and
 * two use a bare Host from time zero. PlayerLoop, Time and Input keep static state, so these tests
 * must not run in parallel, which the assembly-level setting disables.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfficeTests
{
    const RaportManager.TurnProgress TextShowing = RaportManager.TurnProgress.TextShowing;

    [Fact]
    public void DayOpensOnBlackWithItsNumberThenFadesInWithMusicAndLights()
    {
        Host host = new Host("office");
        // One second in, the screen is still black with the day number and the ceiling light off;
        // 4.5 s later, 5.5 s in, the blackout has faded and the music and light are on.
        host.Do("wait 1");
        string screen = host.Look();
        Assert.Contains("Blackout: image alpha 1.00", screen);
        Assert.Contains("DayText: text \"DAY 0\" alpha 1.00", screen);
        Assert.Contains("Speaker: played new day", screen);
        Assert.Contains("CeilingLight: light 0.00", screen);
        host.Do("wait 4.5");
        screen = host.Look();
        Assert.Contains("Blackout: image alpha 0.00", screen);
        Assert.Contains("Music: played office music; playing", screen);
        Assert.Contains("CeilingLight: light 0.50", screen);
    }

    [Fact]
    public void TutorialTypesItsFivePromptsAndOutlinesTheWayToClipboardRadioAndLamp()
    {
        Play play = new Play();
        var prompts = RaportManager.Instance.TutorialInfo;
        // Seven seconds in, the first prompt is only partly typed: the shown text is a prefix of
        // it but not the whole of it.
        Assert.StartsWith(play.Typed(), prompts[0]);
        Assert.NotEqual(prompts[0], play.Typed());
        Assert.True(play.Outlined("MissionObjectives") && play.Outlined("Report") && !play.Outlined("Radio"));
        play.Do("wait 5");
        Assert.Equal(prompts[0], play.Typed());
        // Each action is followed by a wait long enough for the next prompt to finish typing
        // before it is compared.
        play.Do("click MissionObjectives", "wait 8");
        Assert.Equal(prompts[1], play.Typed());
        play.Do("click Desk", "wait 8");
        Assert.Equal(prompts[2], play.Typed());
        Assert.True(play.Outlined("Radio") && !play.Outlined("Report"));
        play.Do("click Radio", "wait 10");
        Assert.Equal(prompts[3], play.Typed());
        Assert.False(play.Outlined("Lamp"));
        // Three clicks on the switch around one tuning with Q and one intervention; only after
        // these does the fifth prompt appear and the lamp get its outline.
        play.Do("click OnOffSwitch", "wait 1", "press Q", "wait 0.2", "click InterventionButton", "wait 1.2",
            "click OnOffSwitch", "wait 1", "click OnOffSwitch", "wait 10");
        Assert.Equal(prompts[4], play.Typed());
        Assert.True(play.Outlined("Lamp"));
    }

    [Fact]
    public void ClipboardsZoomInAndOutShowTheWrappedOrdersAndTurnReportPages()
    {
        Play play = new Play().Skip(2);
        play.Do("click MissionObjectives", "wait 1.5");
        Assert.True(play.CameraAt("CameraObjectives"));
        string orders = play.Text("MissionObjectivesText");
        Assert.True(orders.Split('\n').Length > 3);
        // Wrapping only turns spaces into line breaks: joined back with spaces, the text is the
        // objective plus one trailing space, so the last line also ends with a break or a space.
        Assert.Equal(RaportManager.Instance.MissionObjective() + " ", orders.Replace("\n", " "));
        play.Do("click Desk", "wait 1.5");
        Assert.True(play.CameraAt("CameraDefault"));

        string firstPage = play.Text("ReportText");
        Assert.True(play.Host.Find("ReportArrowRight").activeSelf);
        play.Do("press D");
        Assert.NotEqual(firstPage, play.Text("ReportText"));
        Assert.True(play.Host.Find("ReportArrowLeft").activeSelf && !play.Host.Find("ReportArrowRight").activeSelf);
        play.Do("press A");
        Assert.Equal(firstPage, play.Text("ReportText"));
        // After the command "axis 1 0.02" the left arrow is active again, so even a brief axis
        // tilt leaves the first page.
        play.Do("axis 1 0.02");
        Assert.True(play.Host.Find("ReportArrowLeft").activeSelf);
        ClipBoardScript report = play.Get<ClipBoardScript>("Report");
        report.SetText(new List<string> { "one", "two", "three" });
        play.Do("press A", "axis 1 0.5");
        Assert.Equal(1, report.TextIndex);
    }

    [Fact]
    public void RadioTunesToTheDaysStationAndItsTransmissionComesThrough()
    {
        // X opens the orders, B returns to the desk and A moves toward the radio, as the pad test
        // checks camera by camera; before Y switches the radio on, the station text is empty.
        Play play = new Play().Do("button XboxX", "wait 1.5", "button XboxB", "wait 1.5", "button XboxA", "wait 1.5");
        Assert.Equal(string.Empty, play.Text("StationText"));
        play.Do("button XboxY", "wait 1");
        Assert.Contains("MHz", play.Text("FrequencyDisplay"));
        Quaternion knob = play.Host.Find("Knob").transform.localRotation;
        // Q tunes a station, then 3 s of LeftArrow brings the display down to 86.0MHz and turns
        // the knob's local rotation.
        play.Do("press Q", "hold LeftArrow 3");
        Assert.Equal("86.0MHz", play.Text("FrequencyDisplay"));
        Assert.NotEqual(knob, play.Host.Find("Knob").transform.localRotation);
        play.Do("hold Q 31");
        Assert.Equal("[TRANSMISSION AT 95MHz] ", play.Text("StationText"));
        Assert.True(play.Get<AudioSource>("ClearSound").volume > 0.99f);
        string heard = play.Text("Transmission");
        Assert.Equal(6, heard.TrimEnd().Split('\n').Length);
        Assert.EndsWith("Freedom comes at dawn.", heard.TrimEnd());
        // Setting the whole story text gives its fully wrapped lines; after trimming, the six
        // lines heard must equal the last six of them, so the transmission shows the story's tail.
        RadioTextConverter.Instance.SetText(RaportManager.Instance.StoriesInTurn[0].StoryText);
        string[] wrapped = play.Text("Transmission").Split('\n').Select(line => line.Trim()).ToArray();
        Assert.Equal(wrapped.TakeLast(6), heard.TrimEnd().Split('\n').Select(line => line.Trim()));
        // Three seconds of RightArrow leave the station: the no-signal text shows and the noise is
        // at full volume.
        play.Do("hold RightArrow 3");
        Assert.Equal("[NO SINGAL]   SIGNALS 0/1", play.Text("StationText"));
        Assert.Equal(1f, play.Get<AudioSource>("NoiseSound").volume);
    }

    [Fact]
    public void EachStationTakesOneDecisionAndKeepsItsTranscription()
    {
        Play play = new Play().Do("button XboxX", "wait 1.5", "button XboxB", "wait 1.5", "button XboxA", "wait 1.5",
            "button XboxY", "wait 1", "press Q", "wait 3", "click IgnoreButton", "wait 1.2");
        Assert.Equal("ACTION TAKEN: IGNORE ", play.Text("Transmission"));
        Raport story = RaportManager.Instance.StoriesInTurn[0];
        Assert.Contains("Grey Sparrow to every cell", story.Transcription);
        // A second Q and intervention change neither the decision nor the text, so each station
        // takes one decision.
        play.Do("press Q", "click InterventionButton", "wait 1.2");
        Assert.False(story.Intervention);
        Assert.Equal("ACTION TAKEN: IGNORE ", play.Text("Transmission"));
    }

    [Fact]
    public void DecidedDayEndsAtTheLampAndTheNextOpensWithOrdersOutcomesAndChart()
    {
        // Day 0 by pad: orders, desk, radio on, then Q and A to intervene on the station, then Y
        // twice, since on the tutorial day the switch has to move the day on twice, as Play.Day
        // does.
        Play play = new Play().Do("button XboxX", "wait 1.5", "button XboxB", "wait 1.5", "button XboxA", "wait 1.5",
            "button XboxY", "wait 1", "press Q", "wait 0.2", "button XboxA", "wait 1.2", "button XboxY", "wait 1", "button XboxY", "wait 3.5");
        Assert.True(play.CameraAt("CameraDefault"));
        play.Do("click Lamp", "wait 1");
        Assert.Equal(0f, play.Get<Light>("DeskLight").intensity);
        Assert.Equal(1f, play.Get<Image>("Blackout").color.a);
        Assert.False(play.Get<AudioSource>("Music").isPlaying);
        // After 7 s of night, day 1 opens with its orders, a report of the outcome and a chart
        // that rises from 3 to 4 for the intervened story.
        play.Do("wait 7");
        Assert.Equal("DAY 1", play.Get<Text>("DayText").text);
        Assert.Equal(TextShowing, RaportManager.Instance.Progress);
        Assert.StartsWith("Day 1.", play.Text("MissionObjectivesText"));
        string outcome = play.Text("ReportText").Replace("\n", " ");
        Assert.Contains("... ... ...", outcome);
        Assert.Contains("Action taken: Intervene", outcome);
        Assert.Contains("The printing house was guarded", outcome);
        Assert.Equal(new[] { 3, 4 }, play.Chart());
        Assert.True(play.Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void StandingBelowZeroFiresThePlayerOnBlack()
    {
        // Four days with the story ignored step the chart down by one each, from 3 to -1; once
        // below zero, the player is fired on a black screen.
        Play play = new Play().Day(false).Day(false).Day(false).Day(false);
        Assert.Equal(new[] { 3, 2, 1, 0, -1 }, play.Chart());
        Assert.StartsWith("Your rank fell to low", play.Get<Text>("DayText").text);
        Assert.Equal(1f, play.Get<Text>("DayText").color.a);
        Assert.Equal(1f, play.Get<Image>("Blackout").color.a);
    }

    [Theory]
    [InlineData(6, true, "As one of the best reporters")]
    [InlineData(8, false, "The rebels found you soon enough. They recognized")]
    [InlineData(10, false, "The rebels found you soon enough. As a supporter")]
    public void AfterDayTenTheStandingPicksTheEnding(int skippedDays, bool interveneStories, string ending)
    {
        // Skip the first days, then play each remaining day by pad up to and including day 10,
        // intervening on or ignoring the story.
        Play play = new Play().Skip(skippedDays);
        for (int day = skippedDays; day <= 10; day++)
            play.Day(interveneStories);
        Assert.StartsWith(ending, play.Get<Text>("DayText").text);
        Assert.Equal(1f, play.Get<Image>("Blackout").color.a);
        if (interveneStories)
            Assert.Equal(5, play.Chart().Last());
    }

    [Fact]
    public void PadButtonsDriveClipboardsRadioDecisionsAndTheDayEnd()
    {
        Play play = new Play().Skip(1).Do("button XboxX", "wait 1.5");
        Assert.True(play.CameraAt("CameraObjectives"));
        play.Do("button XboxB", "wait 1.5");
        Assert.True(play.CameraAt("CameraDefault"));
        play.Do("button XboxA", "wait 1.5", "button XboxY", "wait 1");
        Assert.True(play.CameraAt("CameraRadio"));
        Assert.Equal(RaportManager.TurnProgress.RadioListening, RaportManager.Instance.Progress);
        // Q tunes the last undecided station, so A intervenes on the second and X ignores the
        // first, which gives false and then true.
        play.Do("press Q", "button XboxA", "wait 1.2", "press Q", "button XboxX", "wait 1.2");
        Assert.Equal(new[] { false, true }, RaportManager.Instance.StoriesInTurn.Select(r => r.Intervention));
        // Y switches the radio off, a second Y ends day 1 and the night passes, so Turn moves on
        // to 2.
        play.Do("button XboxY", "wait 2", "button XboxY", "wait 7");
        Assert.Equal(2, RaportManager.Instance.Turn);
    }

    [Fact]
    public void DebugSkipEndsTheDayAsAllIgnored()
    {
        // A skip counts as a day with every station ignored: turn 1, and the chart falls from 3 to
        // 2.
        Play play = new Play().Skip(1);
        Assert.Equal(1, RaportManager.Instance.Turn);
        Assert.Equal("DAY 1", play.Get<Text>("DayText").text);
        Assert.Equal(new[] { 3, 2 }, play.Chart());
    }

    [Fact]
    public void LampFlickersOffAndBackOn()
    {
        Host host = new Host("office");
        GameObject light = host.Find("FlickeringLight");
        bool wentOff = false, cameBack = false;
        // Up to 900 steps of 0.02 s, 18 s of play, for FlickeringLight to go inactive and then
        // become active again.
        for (int frame = 0; frame < 900 && !cameBack; frame++)
        {
            host.Do("wait 0.02");
            wentOff |= !light.activeSelf;
            cameBack = wentOff && light.activeSelf;
        }
        Assert.True(cameBack);
    }
}
