using UnityEngine;

/// <summary>
/// Shows the tuned frequency on the radio, kept within the band, with one decimal.
/// </summary>
public class FrequencyDisplay
{
    private TextMesh text;
    private float minFreq;
    private float maxFreq;

    public FrequencyDisplay(TextMesh text, float minFreq, float maxFreq)
    {
        this.text = text;
        this.minFreq = minFreq;
        this.maxFreq = maxFreq;
    }

    public void UpdateAndDisplay(float frequency)
    {
        text.text = Mathf.Clamp(frequency, minFreq, maxFreq).ToString("0.0") + "MHz";
    }
}
