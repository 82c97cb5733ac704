using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One radio station carrying one report. While the radio is tuned within maxFreqDeviation of it the
/// transmission goes on, word by word, the whole text over RadioTextConverter.textReadTime seconds of
/// listening. A word heard within accuracyRequired of the station reads as written, any other as noise.
/// </summary>
public class Frequency
{
    public float CurrentFreq;
    public Raport raport;
    public bool wasActionTaken;

    private const string NoiseCharacters = "#%&*@$~";
    private float maxFreqDeviation;
    private string[] words;
    private List<string> heardWords = new List<string>();
    private float listeningTime;

    public Frequency(float point, float minFreq, float maxFreq, float maxFreqDeviation, ref Raport raport)
    {
        CurrentFreq = point;
        this.maxFreqDeviation = maxFreqDeviation;
        this.raport = raport;
        raport.SetHz(point);
        words = raport.StoryText.Split(' ');
    }

    public void Update(float deltaTime, float tunedFrequency)
    {
        float distance = Mathf.Abs(tunedFrequency - CurrentFreq);
        if (distance > maxFreqDeviation)
            return;
        listeningTime += deltaTime;
        while (!isEndReached() && heardWords.Count < words.Length * listeningTime / RadioTextConverter.Instance.textReadTime)
        {
            string word = words[heardWords.Count];
            heardWords.Add(distance <= RadioTextConverter.Instance.accuracyRequired ? word : Noise(word));
        }
    }

    private static string Noise(string word)
    {
        char[] letters = word.ToCharArray();
        for (int i = 0; i < letters.Length; i++)
            letters[i] = NoiseCharacters[Random.Range(0, NoiseCharacters.Length)];
        return new string(letters);
    }

    public string GetResultText()
    {
        return string.Join(" ", heardWords);
    }

    public bool isEndReached()
    {
        return heardWords.Count == words.Length;
    }

    /// <summary>
    /// The closer the tuning, the louder the clear sound and the quieter the noise; the two volumes
    /// add up to 1.
    /// </summary>
    public void UpdateSound(float tunedFrequency)
    {
        float closeness = 1f - Mathf.Clamp(Mathf.Abs(tunedFrequency - CurrentFreq) / maxFreqDeviation, 0f, 1f);
        RadioTextConverter.Instance.goodSound.volume = closeness;
        RadioTextConverter.Instance.badSound.volume = 1f - closeness;
    }
}
