using UnityEngine;

/// <summary>
/// Holds the screen TextMesh reference only; Start and Update do nothing.
/// </summary>
public class RadioControllerScript : MonoBehaviour
{
    public TextMesh m_RadioScreenText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
