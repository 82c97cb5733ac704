/*
 * Runs a day-change transition: TweenIn fades an image to black, then fades in a "DAY n" label or
 * custom text; without an override, the label is held, music starts and TweenOut fades label and
 * image out, runs the stored callback and clears the isTweening flag. That flag blocks a second
 * chain until TweenOut ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class CanvasTweener : MonoBehaviour
{

    public Image Blackout;
    public Text DayText;

    public float FadeInDuration = 1f;
    public float FadeOutDuration = 1f;

    public int Day = -1;
    public bool OverrideText;
    public string TextToOverride;
    private bool isTweening;
    public TweenCallback TweenCallback;
    // Use this for initialization
    void Start()
    {
        DayText.text = "DAY " + RaportManager.Instance.Turn;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TweenIn(TweenCallback callback = null)
    {
        // The flag clears only when TweenOut finishes. A TweenIn during a running chain only takes
        // the override text, which the chain then shows; with OverrideText the chain stops at black.
        if(isTweening)
        {
            if (OverrideText)
                DayText.text = TextToOverride;
            return;
        }
        // The callback is kept in a field because it runs only at the end of TweenOut, after both
        // fades out.
        TweenCallback = callback;
        if (!OverrideText)
        {
            // The label names the day being entered: with Turn 3 the text reads "DAY 4".
            Day = RaportManager.Instance.Turn+1;
            DayText.text = "DAY " + Day;
        }
        else
        {
            DayText.text = TextToOverride;
        }
        Blackout.DOFade(1f, FadeInDuration)
        .OnComplete(() =>
        {
            OfficeManagerScript.Instance.PlayNewDaySound();
                DayText.DOFade(1f, FadeInDuration)
                .OnComplete(() =>
                       {
                           if (!OverrideText)
                           {
                               WaitOneSeconds();
                           }
                       });
            });
        isTweening = true;
        
    }

    public void WaitOneSeconds()
    {
        if (RaportManager.Instance.Turn == 0)
        {
            OfficeManagerScript.Instance.PlayNewDaySound();
        }
        // Coming from TweenIn the label is already opaque, so this fade just waits FadeInDuration
        // before the music and fade-out.
        DayText.DOFade(1f, FadeInDuration)
                .OnComplete(() =>
                {
                    OfficeMusic.Instance.StartMusic();
                    TweenOut();
                });
    }

    public void TweenOut()
    {
        DayText.DOFade(0f, FadeOutDuration)
        .OnComplete(() =>
            {
                Blackout
                .DOFade(0f, FadeOutDuration)
                .OnComplete(() =>
                {
                    if (TweenCallback != null)
                    {
                        TweenCallback();
                    }
                    TweenEnd();
                });
            });
        isTweening = true;
    }


    public void TweenEnd()
    {
        // Clearing the flag here, after the callback, lets the next TweenIn start a fresh chain.
        isTweening = false;
    }
}
