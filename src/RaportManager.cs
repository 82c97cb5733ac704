/*
 * Loads report pools, the turn table and tutorial lines from CSV tables on Awake, then runs a turn
 * loop driven by the TurnProgress state. Each new turn moves the counts of story, normal and empty
 * reports named in that turn's row out of their pools into StoriesInTurn. The player's choice on
 * each of those reports adjusts a score that is stored once per ended turn, capped at 5, and
 * graphed. Update acts only once after each GameStart or NextTurnProgress call, because it clears
 * its own flag. After turn 10, an ending text chosen from the last score is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaportManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake and returned by Instance, so scripts reading Instance before this Awake
    /// runs get null.
    /// </summary>
    private static RaportManager instance;

    [HideInInspector]
    public int Turn;
    [HideInInspector]
    public TurnProgress Progress;
    /// <summary>
    /// Gate for Update: GameStart and NextTurnProgress set it and Update clears it, so each state
    /// handler runs once per advance instead of every frame.
    /// </summary>
    private bool enableUpdate;
    /// <summary>
    /// Set by TurnEnd and consumed by the next NextTurnProgress call, which restarts the cycle at
    /// RaportRecive.
    /// </summary>
    public bool TurnEnded;
    [HideInInspector]
    public List<Turn> TurnOrder = new List<Turn>();

    /// <summary>
    /// ShowRaports removes each report it draws from these pools, so a report appears at most once
    /// per game.
    /// </summary>
    public List<Raport> StoryRaports = new List<Raport>();
    public List<Raport> EmptyRaports = new List<Raport>();
    public List<Raport> NormalRaports = new List<Raport>();

    public List<string> TutorialInfo = new List<string>();

    private readonly string RebelEnding = "The rebels found you soon enough. They recognized your effort in making The Government's job difficult. As a token of sympathy and good will your life has been spared.";
    private readonly string PartyEnding = "As one of the best reporters you were hidden by the remnants of The Governmnent and smuggled abroad. You live peacefully and await the next call of your masters.";
    private readonly string DeadEnding = "The rebels found you soon enough. As a supporter of The Governmnent you were swiftly sentenced to death and execurted. Along with your family.";

    private readonly string FiredEnding = "Your rank fell to low. You've been fired. Your whole family starved to death.";

    [HideInInspector]
    public List<Raport> StoriesInTurn = new List<Raport>();

    [HideInInspector]
    private List<int> RaportScore = new List<int>();

    public static RaportManager Instance
    {
        get {
            return instance;
        }
    }

    public int GetCurrentRaportScore
    {
        get
        {
            // Reading the score has a side effect: an empty list is seeded with 3, so the first
            // turn starts at 3.
            if(RaportScore.Count == 0)
            {
                RaportScore.Add(3);
                return RaportScore[0];
            }
            return RaportScore[RaportScore.Count-1];
        }
    }

    // Use this for initialization
    void Awake () {
        instance = this;

        Progress = TurnProgress.RaportRecive;

        Initialization();
        GameStart();

    }

	void Start () {
	}

    public void Initialization()
    {
		FillRaports ("Relay - story texts - Arkusz1", ref StoryRaports);
		FillRaports ("Relay - normal texts - Arkusz1", ref NormalRaports);
		FillRaports ("Relay - empty texts - Arkusz1", ref EmptyRaports);

        // Each row becomes a Turn whose ID is its row index; columns are cast directly, so a
        // missing key or a value of another type throws.
        List<Dictionary<string, object>> Data = CSVReader.Read("Relay - Reports - Arkusz1");
        TurnOrder = new List<Turn>();
        for (var i = 0; i < Data.Count; i++)
        {
            TurnOrder.Add(new Turn(i, (string)Data[i]["Text"], (int)Data[i]["story"], (int)Data[i]["empty"], (int)Data[i]["normal"]));
        }

        Data = CSVReader.Read("Relay - tutorial texts - Arkusz1");
        for (var i = 0; i < Data.Count; i++)
        {
            TutorialInfo.Add((string)Data[i]["Text"]);
        }

    }

    /// <summary>
    /// Appends rows to the passed list and keeps any entries already in it.
    /// </summary>
    private void FillRaports(string filename, ref List<Raport> raport)
    {
        List<Dictionary<string, object>> Data = CSVReader.Read(filename);
        for (var i = 0; i < Data.Count; i++)
        {
            raport.Add(new Raport((string)Data[i]["Text"], (string)Data[i]["Intervene"], (string) Data[i]["Ignore"], (int)Data[i]["InterveneScore"], (int) Data[i]["IgnoreScore"]));
        }
    }

    // START GAME HERE
    public void GameStart()
    {
        enableUpdate = true;
    }

    private void Update()
    {
        if (!enableUpdate)
            return;
        // TextShowing and OutcomeChoosed have no per-state work here.
        switch (Progress)
        {
            case TurnProgress.RaportRecive:
                RaportRecive();
                break;
            case TurnProgress.RadioListening:
                RadioListening();
                break;
            case TurnProgress.OutcomeChoosed:
                break;
        }
        enableUpdate = false;
    }

    public void RaportRecive()
    {
        RaportOutcome();
        // Cleared before drawing so StoriesInTurn holds only this turn's reports, added in the
        // order story, normal, empty.
        StoriesInTurn.Clear();
        ShowRaports(TurnOrder[Turn].StoryRaports, ref StoryRaports);
        ShowRaports(TurnOrder[Turn].NormalRaports, ref NormalRaports);
        ShowRaports(TurnOrder[Turn].EmptyRaports, ref EmptyRaports);
    }

    public string MissionObjective()
    {
        return TurnOrder[Turn].RaportText;
    }


    /// <summary>
    /// Builds one summary per current report: the first 36 words of its transcription, or all of
    /// them if shorter, then an ellipsis, the chosen action and the report's outcome text. For
    /// example, a 50-word transcription is cut to 36 words.
    /// </summary>
    public List<string> RaportOutcome()
    {
        List<string> outcome = new List<string>();
        foreach (Raport raport in StoriesInTurn)
        {
            string[] words = raport.Transcription.Split(' ');
            string transcriptPart = string.Empty;
            int count = 0;
            if (words.Length > 36)
            {
                count = 36;
            }
            else
            {
                count = words.Length;
            }
            for (int i = 0; i < count; i++)
            {
                transcriptPart += words[i] + " ";
            }
            transcriptPart += "... ... ...";
            outcome.Add(transcriptPart + "\n\nAction taken: " + (raport.Intervention ? "Intervene" : "Ignore") + "\n\n" + raport.GetOutcome());
        }
        return outcome;
    }

    /// <summary>
    /// Moves up to number reports into StoriesInTurn, either from the front or at random, and stops
    /// early if the list empties. Random.Range with int arguments excludes its maximum, so the
    /// index stays within 0..Count-1.
    /// </summary>
    public void ShowRaports(int number, ref List<Raport> raportList, bool random = false)
    {
        Raport raportTemp = null;
        for(int i = 0; i < number; i++)
        {
            if(raportList.Count == 0)
            {
                return;
            }
            if (!random)
            {
                raportTemp = raportList[0];
            }
            else
            {
                raportTemp = raportList[Random.Range(0, raportList.Count)];
            }
            raportList.Remove(raportTemp);
            StoriesInTurn.Add(raportTemp);
        }
    }


    public void RadioListening()
    {
    }

    public void HACKNextTurn()
    {
        // Sets the current score entry to 3 and marks the outcome as chosen before the day-end
        // calls.
        if(RaportScore.Count > 0)
            RaportScore[RaportScore.Count - 1] = 3;
        Progress = TurnProgress.OutcomeChoosed;
        RadioTextConverter.Instance.HACKSetAllFreqignore();
        OfficeManagerScript.Instance.OnDayEnd();
    }

    public void NextTurnProgress()
    {
        if(TurnEnded)
        {
            TurnEnded = false;
            Progress = TurnProgress.RaportRecive;
        }
        else if(Progress == TurnProgress.OutcomeChoosed)
        {
            // Turn 10 is the last turn. A score of 0 gives the rebel ending, 5 gives the party
            // ending, and any other value, such as 3, gives the dead ending.
            if(Turn != 10)
            {
                StartCoroutine(EndTurn());
            }
            else
            {
                string text = string.Empty;
                CanvasTweener ct = FindObjectOfType<CanvasTweener>();
                ct.OverrideText = true;
                switch (GetCurrentRaportScore)
                {
                    case 0:
                        text = RebelEnding;
                        break;
                    case 5:
                        text = PartyEnding;
                        break;
                    default:
                        text = DeadEnding;
                        break;
                }              
                ct.TextToOverride = text;
                ct.TweenIn();
            }
        }
        else
        {
            // Relies on the enum declaration order, for example RaportRecive becomes TextShowing,
            // and TextShowing becomes RadioListening.
            Progress = (TurnProgress)((int)Progress + 1);
        }
        enableUpdate = true;
    }

    IEnumerator EndTurn()
    {
        // Waits half a second before closing the turn.
        yield return new WaitForSeconds(.5f);
        TurnEnd();
    }

    public void TurnEnd()
    {
        // Incremented before scoring, so the next RaportRecive reads the next turn's row.
        Turn++;
        TurnEnded = true;
        OfficeManagerScript.Instance.OnTurnEnd();
        RadioTextConverter.Instance.OnTurnEnd();

        CalculateEndTurnScore();
    }

    private void CalculateEndTurnScore()
    {
        // Starts from the current score and adds each report's InterventionScore or IgnoreScore
        // depending on the choice. Only the upper bound is clamped. For example, a score of 3 plus
        // +2 and -1 gives 4, and 3 plus +3 and +1 gives 7, capped to 5.
        int score = GetCurrentRaportScore;
        foreach (Raport raport in StoriesInTurn)
        {
            int temp = 0;
            if (raport.Intervention)
            {
                temp = raport.InterventionScore;
            }
            else
            {
                temp = raport.IgnoreScore;
            }
            score += temp;
        }

        if(score > 5)
        {
            score = 5;
        }
        RaportScore.Add(score);

        // A negative score shows the fired ending, and the graph is still drawn afterwards.
        if (GetCurrentRaportScore < 0)
        {
            CanvasTweener ct = FindObjectOfType<CanvasTweener>();
            ct.OverrideText = true;
            ct.TextToOverride = FiredEnding;
            ct.TweenIn();
        }

        GraphMaker.Instance.DrawGraph(RaportScore);
    }

    /// <summary>
    /// NextTurnProgress advances by integer increment, so reordering these members changes the turn
    /// flow.
    /// </summary>
    public enum TurnProgress
    {
        RaportRecive,
        TextShowing,
        RadioListening,
        OutcomeChoosed
    }

}

/// <summary>
/// Holds one row of the turn table: the mission text and how many story, empty and normal reports
/// to draw that turn.
/// </summary>
[System.Serializable]
public class Turn
{
    [HideInInspector]
    public int ID;
    public string RaportText;
    public int StoryRaports;
    public int EmptyRaports;
    public int NormalRaports;

    public Turn(int id, string text, int storyRaports, int emptyRaports, int normalRaports)
    {
        ID = id;
        RaportText = text;
        StoryRaports = storyRaports;
        EmptyRaports = emptyRaports;
        NormalRaports = normalRaports;
    }
}
