/*
 * Makes a light flicker in bursts on a random timer. Update counts one timer down per frame and,
 * each time it runs out, steps a three-state machine: Between switches the light off and picks a
 * new burst size, FlickerOff switches it back on, and FlickerOn switches it off again. Each off
 * period uses up one flicker, so with a count of 3 the light goes off and on three times and then
 * stays on for a random between-time. Only one state change happens per frame, and the timer is
 * reset from scratch rather than carrying over any overshoot.
 */
using UnityEngine;

public class AnnoyingLightScript : MonoBehaviour {

    public GameObject m_Light;
    public int m_MinFlickers;
    public int m_MaxFlickers;
    public float m_MinBetweenTime;
    public float m_MaxBetweenTime;
    public float m_MinTime;
    public float m_MaxTime;

    enum eFlickerState { FlickerOn, FlickerOff, Between }

    int m_FlickersCount;
    float m_Timer;
    eFlickerState m_FlickerState;

	// Use this for initialization
	void Start () {
        // Integer Random.Range excludes the maximum, so min 2 and max 5 gives 2, 3 or 4 flickers.
        m_FlickersCount = Random.Range(m_MinFlickers, m_MaxFlickers);
        m_Timer = Random.Range(m_MinBetweenTime, m_MaxBetweenTime);
        m_FlickerState = eFlickerState.Between;
	}
	
	// Update is called once per frame
	void Update () {
        m_Timer -= Time.deltaTime;
        if (m_Timer <= 0f)
        {
            if (m_FlickerState == eFlickerState.Between)
            {
                m_Light.SetActive(false);
                m_FlickerState = eFlickerState.FlickerOff;
                m_Timer = Random.Range(m_MinTime, m_MaxTime);
                m_FlickersCount = Random.Range(m_MinFlickers, m_MaxFlickers);
            }
            else if (m_FlickerState == eFlickerState.FlickerOn)
            {
                m_FlickerState = eFlickerState.FlickerOff;
                m_Light.SetActive(false);
                m_Timer = Random.Range(m_MinTime, m_MaxTime);
            }
            else if (m_FlickerState == eFlickerState.FlickerOff)
            {
                // An off period has just ended, so one flicker is used up; at zero the light stays
                // on and the long wait begins.
                m_FlickersCount--;
                if (m_FlickersCount == 0)
                {
                    m_Light.SetActive(true);
                    m_FlickerState = eFlickerState.Between;
                    m_Timer = Random.Range(m_MinBetweenTime, m_MaxBetweenTime);
                }
                else
                {
                    m_Light.SetActive(true);
                    m_FlickerState = eFlickerState.FlickerOn;
                    m_Timer = Random.Range(m_MinTime, m_MaxTime);
                }
            }
        }
	}
}
