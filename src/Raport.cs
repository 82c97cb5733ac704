/*
 * Holds one radio report: its story text, two outcome texts with their scores, a frequency, a
 * transcription and the player's choice. Intervene and Ignore set the choice, and GetOutcome
 * returns the outcome that matches it.
 */
using UnityEngine;

public class Raport {

    public float Hz;
    public string StoryText;
    public string InterventionOutcome;
    public string IgnoreOutcome;

    /// <summary>
    /// Starts as false, so GetOutcome returns IgnoreOutcome until Intervene is called.
    /// </summary>
    public bool Intervention;
    public int InterventionScore;
    public int IgnoreScore;

    public string Transcription;


    public Raport(string storyRaport, string intervention, string ignore, int interventionScore, int ignoreScore)
    {
        StoryText = storyRaport;
        InterventionOutcome = intervention;
        IgnoreOutcome = ignore;
        InterventionScore = interventionScore;
        IgnoreScore = ignoreScore;
    }

    public void SetHz(float hz)
    {
        Hz = hz;
    }

    public void Intervene()
    {
        Intervention = true;
    }

    public void Ignore()
    {
        Intervention = false;
    }

    public string GetOutcome()
    {
        return Intervention ? InterventionOutcome : IgnoreOutcome;
    }
}
