/*
 * Runs a radio-tuning panel. StartRadio spaces one Frequency per report evenly across the band;
 * each frame Update moves the tuning from keys or the horizontal axis, updates every Frequency,
 * shows the nearest one within maxFreqDeviation and drives the sounds. The intervention and ignore
 * buttons write a decision into the displayed frequency's report, and once every frequency has
 * one, CheckEndOfDay asks RaportManager to advance. StartRadio must run before radioRunning is
 * set, because it creates the frequency display that Update uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RadioTextConverter : MonoBehaviour
{
    public static RadioTextConverter Instance = null;


    public AudioSource goodSound;
    public AudioSource badSound;

    Frequency currentDisplayedFreq;
    float currentFrequency;
    public float freqSpeed;
    string text1;
    string text2;
    public float textReadTime = 30f;
    public bool radioRunning;
    public GameObject radioKnob;
    public TextMesh freqDisplayText;
    FrequencyDisplay freqDisplay;
    public TextMesh currentFreqText;
    public TextMesh freqTextLong;

    public float freqChangeSpeed = 3f;
    public float minFreq = 60f;
    public float maxFreq = 130f;
    public float maxFreqDeviation = 5f;
    public float accuracyRequired = 0.5f;
    public List<Frequency> freqs = new List<Frequency>();
    public float rotateSpeed = 150f;

    public float textWidth = 0.215f;

    int turn = -1;

    public RadioTextConverter()
    {
        // Instance is the last constructed object, and other methods use it to reach the two sound
        // sources.
        Instance = this;
        currentDisplayedFreq = null;
    }




    public void StartRadio(ref List<Raport> raports)
    {
        goodSound.Play();
        goodSound.volume = 0f;
        badSound.Play();
        badSound.volume = 0f;
        // clear
        currentDisplayedFreq = null;
        freqDisplay = new FrequencyDisplay(freqDisplayText, minFreq, maxFreq);
        // generate freqs
        int range = raports.Count + 1;
        // The band is cut into count + 1 gaps so no signal sits on an edge: 3 reports over 60 to
        // 130 MHz gives gaps of 17.5 and points 77.5, 95 and 112.5.
        float rangeGapSize = (maxFreq - minFreq) / range;

        freqs.Clear();
        float point = minFreq + rangeGapSize;
        int i = 0;
        foreach (Raport s in raports)
        {
            Raport rap = raports[i];
            Frequency f = new Frequency(point, minFreq, maxFreq, maxFreqDeviation, ref rap);
            freqs.Add(f);
            point += rangeGapSize;
            i++;
        }
        // Starts near the middle of the band, up to 1.5 times maxFreqDeviation either way; with
        // the defaults that is 95 ± 7.5 MHz.
        currentFrequency = (minFreq + maxFreq) / 2 + ((UnityEngine.Random.value - 0.5f) * maxFreqDeviation * 3);

        radioRunning = true;
    }






    public void Update()
    {
        if (Input.GetKey(KeyCode.Return) && !radioRunning)
        {
        }

        var axis = Input.GetAxis("Horizontal");

        // Holding Q jumps straight to the last frequency in the list that has no action yet, and
        // repeats every frame.
        if (Input.GetKey(KeyCode.Q))
        {
            DebugGetNextFreq();
        }
        // The 0.25 dead zone ignores small stick drift, and the left input wins when both
        // directions are held.
        if (Input.GetKey(KeyCode.LeftArrow) || axis < -0.25f)
        {
            TurnDown();
        }
        else
        if (Input.GetKey(KeyCode.RightArrow) || axis > 0.25f)
        {
            TurnUp();
        }
        else
        {
            // auto stablise knob
            if (freqSpeed > 0)
                freqSpeed = freqChangeSpeed * Time.deltaTime / 10f;
            // With no input the tuning keeps its direction but creeps at a tenth of the turning
            // rate: freqChangeSpeed 3 at 0.02 s per frame turns by 0.06 and creeps by 0.006 per
            // frame.
            if (freqSpeed < 0)
                freqSpeed = -freqChangeSpeed * Time.deltaTime / 10f;


        }

        // At either end of the band, any speed that points further out is dropped to zero.
        if (currentFrequency <= minFreq && freqSpeed < 0)
            freqSpeed = 0;
        if (currentFrequency >= maxFreq && freqSpeed > 0)
            freqSpeed = 0;

        currentFrequency += freqSpeed;

        // The knob spins in proportion to the tuning speed, so it stops whenever the frequency
        // stops.
        radioKnob.transform.Rotate(1f * rotateSpeed * freqSpeed, 0, 0, Space.Self);

        if (radioRunning)
        {

            foreach (Frequency f in freqs)
            {
                f.Update(Time.deltaTime, currentFrequency);
            }



            // This has to run before the lines below, because it sets currentDisplayedFreq, which
            // they read.
            DisplayClosestText();

            freqDisplay.UpdateAndDisplay(currentFrequency);

            if (currentDisplayedFreq != null)
            {

                currentFreqText.text = "[TRANSMISSION AT " + currentDisplayedFreq.CurrentFreq + "MHz] ";
                // Once a frequency has a decision, its transcript is replaced every frame by the
                // action label.
                if (currentDisplayedFreq.wasActionTaken)
                {
                    if (currentDisplayedFreq.raport.Intervention)
                        SetText("ACTION TAKEN: INTERVENTION");
                    else
                        SetText("ACTION TAKEN: IGNORE");
                }
            }
            else
            {
                int count = 0;
                foreach (Frequency f in freqs)
                {
                    if (f.wasActionTaken)
                        count++;
                }
                // Counts answered signals against the total, for example "SIGNALS 2/3".
                currentFreqText.text = "[NO SINGAL]   SIGNALS " + count + "/" + freqs.Count;
            }

            if (currentDisplayedFreq != null)
            {
                currentDisplayedFreq.UpdateSound(currentFrequency);
            }
            else
            {
                // Away from any signal the good sound is silent and the bad sound plays at full
                // volume.
                Instance.goodSound.volume = 0;
                Instance.badSound.volume = 1;
            }
        }
        else
        {
            // While switched off, every display is cleared each frame and the tuning stops moving.
            currentDisplayedFreq = null;
            SetText(string.Empty);
            freqDisplayText.text = string.Empty;
            freqSpeed = 0;
            currentFreqText.text = string.Empty;
        }
    }

    private void DebugGetNextFreq()
    {
        Frequency selected = null;
        foreach (Frequency f in freqs)
        {
            if (!f.wasActionTaken)
                selected = f;
        }

        if (selected != null)
            currentFrequency = selected.CurrentFreq;
    }

    private void DisplayClosestText()
    {

        // search for closest text
        float lowestVal = 10000;
        int count = 0;
        int countClosest = 0;
        foreach (Frequency f in freqs)
        {
            // Because the test uses <=, a tie goes to the later frequency in the list, and the
            // 10000 start lets the first frequency always match.
            if (Mathf.Abs(currentFrequency - f.CurrentFreq) <= lowestVal)
            {
                lowestVal = Mathf.Abs(currentFrequency - f.CurrentFreq);
                countClosest = count;
            }
            count++;
        }


        // A signal shows only within maxFreqDeviation: tuned to 80 with a signal at 77.5, the gap
        // of 2.5 fits a deviation of 5. An empty list leaves the gap at 10000, which clears the
        // text.
        if (freqTextLong != null && lowestVal <= maxFreqDeviation)
        {
            // display text 
            SetText(freqs[countClosest].GetResultText(), 6);
            currentDisplayedFreq = freqs[countClosest];
        }
        else
        {
            currentDisplayedFreq = null;
            SetText(string.Empty);
        }

    }

    public void TurnDown()
    {
        // Speed is per frame and scaled by frame time, so turning rate does not depend on frame
        // rate; the ±20 clamp only matters for very long frames.
        freqSpeed = -freqChangeSpeed * Time.deltaTime;
        freqSpeed = Mathf.Clamp(freqSpeed, -20f, 20f);
    }

    public void TurnUp()
    {
        freqSpeed = freqChangeSpeed * Time.deltaTime;
        freqSpeed = Mathf.Clamp(freqSpeed, -20f, 20f);
    }


    public bool transmisionEnded()
    {
        // An empty list counts as ended.
        bool toReturn = true;
        foreach (Frequency f in freqs)
        {
            if (!f.isEndReached())
            { toReturn = false; break; }
        }
        return toReturn;
    }

    public void SetText(string text, int maxLines = 0)
    {
        List<string> textSplitted = new List<string>();
        var textMesh = freqTextLong;


        var tm = GetComponentInChildren<TextMesh>();

        var lastAddedText = "";
        tm.text = "";
        float actualWidth = textWidth;
        // Wraps the text one word at a time: each word is appended and the rendered half-width,
        // given by bounds.extents, is checked against actualWidth.
        string[] words = text.Split(' ');
        string currentLine = string.Empty;

        for (int i = 0; i < words.Length; i++)
        {
            tm.text += words[i] + " ";
            currentLine += words[i] + " ";

            var rend = textMesh.gameObject.GetComponent<Renderer>();
            var actualsize = rend.bounds.extents;

            if (actualsize.x > actualWidth)
            {
                // Drops the word that overflowed, with its trailing space, so it can start the
                // next line.
                textSplitted.Add(currentLine.Substring(0, currentLine.Length - words[i].Length - 1));
                currentLine = words[i] + " ";

                tm.text = lastAddedText.TrimEnd() + Environment.NewLine + words[i] + " ";

                // The allowed width grows by 1% with each wrap.
                actualWidth += actualWidth / 100f;
            }
            lastAddedText = tm.text;

        }
        textSplitted.Add(currentLine);

        // Keeps only the last maxLines lines; with 8 lines and maxLines 6, the first 2 are
        // skipped.
        if ((maxLines > 0 && maxLines < textSplitted.Count))
        {
            var remainingLines = textSplitted.Count - maxLines;
            tm.text = "";
            int ctr = 0;
            foreach (string t in textSplitted)
            {
                if (ctr >= remainingLines)
                {
                    tm.text += t + Environment.NewLine;
                }

                ctr++;

            }
        }
    }

    public void InterventionButtonPushed()
    {
        // Only the first decision for a frequency counts; later button presses are ignored.
        if (currentDisplayedFreq != null && !currentDisplayedFreq.wasActionTaken)
        {
            currentDisplayedFreq.wasActionTaken = true;
            currentDisplayedFreq.raport.Intervention = true;
            currentDisplayedFreq.raport.Transcription = currentDisplayedFreq.GetResultText();
        }
    }

    public void IgnoreButtonPushed()
    {

        if (currentDisplayedFreq != null && !currentDisplayedFreq.wasActionTaken)
        {
            currentDisplayedFreq.wasActionTaken = true;
            currentDisplayedFreq.raport.Intervention = false;
            currentDisplayedFreq.raport.Transcription = currentDisplayedFreq.GetResultText();
        }

    }


    public void TurnOffRadio()
    {
        radioRunning = false;
        if (!radioRunning)
        {
            Instance.goodSound.volume = 0;
            Instance.badSound.volume = 0;
        }

        CheckEndOfDay();
    }


    public void OnOffButtonPushed()
    {
        // ON OFF
        radioRunning = !radioRunning;
        // Frequencies are only rebuilt when the manager's turn has moved on; turning the radio
        // back on in the same turn keeps the existing ones and their decisions.
        if (radioRunning && turn != RaportManager.Instance.Turn)
        {
            turn++;
            StartRadio(ref RaportManager.Instance.StoriesInTurn);
        }
        if (!radioRunning)
        {
            Instance.goodSound.volume = 0;
            Instance.badSound.volume = 0;
        }

        CheckEndOfDay();
    }


    public bool CheckDone()
    {
        bool done = true;
        // Are all transmisions done
        foreach (Frequency f in freqs)
        {
            if (!f.wasActionTaken)
            {
                done = false;
                break;
            }
        }

        // An empty list is not done, so the turn cannot advance before StartRadio has created
        // frequencies or after OnTurnEnd has cleared them.
        if (freqs.Count == 0)
        {
            done = false;
        }
        return done;
    }

    private void CheckEndOfDay()
    {
        bool done = CheckDone();


        // If yes go to next day
        if (done)
            RaportManager.Instance.NextTurnProgress();
    }

    public void OnTurnEnd()
    {
        radioRunning = false;
        freqs.Clear();
        freqDisplayText.text = string.Empty;
        currentFreqText.text = string.Empty;
        freqTextLong.text = string.Empty;
    }

    /// <summary>
    /// Marks every story in the turn as ignored with an empty transcription, without touching the
    /// frequencies or their flags.
    /// </summary>
    public void HACKSetAllFreqignore()
    {
        foreach (Raport r in RaportManager.Instance.StoriesInTurn)
        {
            r.Intervention = false;
            r.Transcription = string.Empty;
        }

    }

}
