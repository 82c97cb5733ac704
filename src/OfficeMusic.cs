using UnityEngine;

/// <summary>
/// The office music: it starts when a day opens and stops when the lamp ends the day.
/// </summary>
public class OfficeMusic : MonoBehaviour
{
    public static OfficeMusic Instance;

    public AudioSource Music;

    void Awake()
    {
        Instance = this;
    }

    public void StartMusic()
    {
        Music.Play();
    }

    public void StopMusic()
    {
        Music.Stop();
    }
}
