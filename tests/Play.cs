using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The office scene of the example, driven with the commands a player types.</summary>
class Play
{
    public readonly Host Host = new Host("office");

    /// <summary>Past the opening, with the tutorial's first step open to input.</summary>
    public Play()
    {
        Do("wait 7");
    }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal(string.Empty, Host.Do(command));
        return this;
    }

    public T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
    public string Text(string name) { return Get<TextMesh>(name).text; }
    public string Typed() { return Get<Text>("TutorialText").text.Trim(); }
    public bool Outlined(string name) { return Get<Outline>(name).enabled; }
    public bool CameraAt(string view) { return Vector3.Distance(Host.Find("Camera").transform.position, Host.Find(view).transform.position) < 0.001f; }

    /// <summary>Plays a day by pad: the orders, the radio, every station decided (the story as asked,
    /// the others ignored), the switch off, then the day ended and the night waited out.</summary>
    public Play Day(bool interveneStory)
    {
        int day = RaportManager.Instance.Turn;
        Do("button XboxX", "wait 1.5", "button XboxB", "wait 1.5", "button XboxA", "wait 1.5", "button XboxY", "wait 1");
        int stations = RaportManager.Instance.StoriesInTurn.Count;
        // Q tunes the last undecided station, and the story has the first.
        for (int i = 0; i < stations; i++)
            Do("press Q", "wait 0.2", i == stations - 1 && interveneStory ? "button XboxA" : "button XboxX", "wait 1.2");
        Do("button XboxY", "wait 1");
        // On the tutorial day the day stands before TextShowing, so the switch moves it on twice.
        if (day == 0)
            Do("button XboxY", "wait 1");
        return Do("wait 1.5", "button XboxY", "wait 7");
    }

    public Play Skip(int days)
    {
        for (int i = 0; i < days; i++)
            Do("skip", "wait 7");
        return this;
    }

    public int[] Chart()
    {
        LineRenderer chart = Get<LineRenderer>("Graph");
        return Enumerable.Range(0, chart.positionCount).Select(i => (int)chart.GetPosition(i).y).ToArray();
    }
}
