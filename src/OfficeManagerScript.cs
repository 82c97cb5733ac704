/*
 * Runs the office desk scene: it fades the room lights, moves the camera between a default view,
 * the radio and the clipboards, turns mouse clicks (by raycast) and gamepad buttons into actions,
 * runs a step-by-step tutorial, and pushes turn progress forward in RaportManager. Update is the
 * hub: it first counts down a pending relight, then blocks all input during a camera move, and
 * then runs the tutorial or the hover outlines, the gamepad input and the click handling. The
 * shared fields m_UpdateEnable, m_CameraTransition, m_ZoomedAt and the per-turn read flags decide
 * what any input does. A day ends in OnDayEnd, which darkens the room and advances RaportManager;
 * Update relights after 3 seconds, and OnTurnEnd resets the per-turn state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OfficeManagerScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the static Instance returns whichever OfficeManagerScript ran Awake last.
    /// </summary>
    private static OfficeManagerScript instance;

    public static OfficeManagerScript Instance
    {
        get
        {
            return instance;
        }
    }

    public CanvasTweener m_CanvasTweener;
    public GameObject m_Report;
    public GameObject m_MissionObjectives;
    public GameObject m_Radio;
    public GameObject m_Plane;
    public GameObject m_LightSwitch;

    public GameObject m_Camera;
    public GameObject m_CameraDefault;
    public GameObject m_CameraRadio;
    public GameObject m_CameraObjectives;
    public GameObject m_CameraReports;

    public GameObject XboxX;
    public GameObject XboxY;
    public GameObject XboxA;

    public AudioSource Source;
    public AudioSource PrompterSource;
    public AudioClip ObjectivesClip;
    public AudioClip RadioClip;
    public AudioClip LampClip;
    public AudioClip DayStartClip;
    public AudioClip TurnOn;
    public AudioClip TurnOff;
    public AudioClip TurnOnOff;
    public AudioClip Prompter;

    public GameObject m_RadioOnOffButton;
    /// <summary>
    /// m_OnOff holds the radio's power state and flips only when the on/off button's tween
    /// finishes; m_Ignore, m_Intervention and m_OnOffTween block a second press while a button
    /// animation is still running.
    /// </summary>
    bool m_OnOff = false;
    public GameObject m_RadioIgnoreButton;
    bool m_Ignore = false;
    public GameObject m_RadioInterventionButton;
    bool m_Intervention = false;
    bool m_OnOffTween;

    public Text TutorialText;
    public Image TutorialBackground;

    public GameObject m_LightButton;

    /// <summary>
    /// Only OnDayEnd arms this timer, at 3 seconds; while m_TurningTheLightOff is true, Update
    /// counts it down and relights the room at zero.
    /// </summary>
    private bool m_TurningTheLightOff;
    private float m_TurnLightOffTimer;

    /// <summary>
    /// While this flag is true, Update returns early, so all input is ignored for 1 second after
    /// each zoom, the same length as the camera's DOTween move.
    /// </summary>
    private bool m_CameraTransition;
    private float m_CameraTransitionTimer = 1.0f;

    /// <summary>
    /// m_objectivesReaded stays false until a clipboard has been viewed this turn, and it gates
    /// radio clicks and the gamepad A button; OnTurnEnd clears these flags.
    /// </summary>
    private bool m_objectivesReaded = false;
    private bool m_raportReaded = false;
    private bool m_ListeningEnd = false;
    private bool m_DayEnd = false;

    /// <summary>
    /// This flag turns true only when a light intensity tween from TurnOnTheLights completes, and
    /// OnDayEnd clears it, so input is off from the lamp click until the room is lit again.
    /// </summary>
    private bool m_UpdateEnable = false;

    /// <summary>
    /// Each tutorial timer is the number of seconds a step waits before it switches on its outlines
    /// and gamepad hints.
    /// </summary>
    bool isTutorial = true;
    float generalTutorialTimer = 1.0f;
    float radioTutorialTimer = 1.0f;
    float lampTutorialTimer = 1.0f;

    /// <summary>
    /// Holds the running TypeText coroutine so that it can be stopped when a tutorial step advances
    /// or the day ends.
    /// </summary>
    IEnumerator prompter;

    public GameObject RadioOutlineParent;

    Outline lampOutline;
    Outline missionOutline;
    Outline reportOutline;
    Outline[] radioOutline;

    /// <summary>
    /// Steps advance with eTutorial++, so the order in which the members are declared is the order
    /// of the tutorial.
    /// </summary>
    public enum TutorialProgress
    {
        GeneralInfo,
        MissionRaports,
        GoBack,
        Radio,
        EndDay
    }

    TutorialProgress eTutorial;
    bool endTutorial = false;
    /// <summary>
    /// allowInput becomes true once the first tutorial timer runs out, and nothing here sets it
    /// back; until then UpdateXboxInput returns before it reads any button.
    /// </summary>
    bool allowInput = false;

    bool showXboxInput = true;
    /// <summary>
    /// When typeOnce is true, the current tutorial step starts its text on its first frame; it is
    /// set back to true each time a step advances.
    /// </summary>
    bool typeOnce = true;

    enum eZoom
    {
        Default,
        Radio,
        Objectives,
        Report,
    }

    eZoom m_ZoomedAt = eZoom.Default;

    public Light[] m_Lights;

    /// <summary>
    /// Fades every light to 0 over the given seconds and arms the relight check in Update; with a
    /// time of 0 the room goes dark at once.
    /// </summary>
    private void TurnOffTheLights(float time)
    {
        for (int i = 0; i < m_Lights.Length; i++)
        {
            m_Lights[i].DOIntensity(0.0f, time);
            
        }

        m_TurningTheLightOff = true;
    }

    /// <summary>
    /// Fades every light to 0.5 and clears the relight flag, so Update's countdown calls this only
    /// once. Each light's completion sets m_UpdateEnable, so input resumes when the first fade
    /// finishes. Turn progress advances only when Turn is not 0, which keeps the first lighting at
    /// game start from advancing it.
    /// </summary>
    private void TurnOnTheLights(float time)
    {
        for(int i = 0; i < m_Lights.Length; i++)
        {
            m_Lights[i].DOIntensity(0.5f, time).OnComplete(() =>
            {
                m_UpdateEnable = true;
                
            });
        }

        m_TurningTheLightOff = false;

        if (RaportManager.Instance.Turn != 0)
        {
            RaportManager.Instance.NextTurnProgress();
        }
    }

    private void ToggleXboxButtonInfo(bool on)
    {
        XboxX.SetActive(on);
        XboxY.SetActive(on);
        XboxA.SetActive(on);
    }

    private int m_Day;

	/// <summary>
	/// The cached Outline components are used with no null checks by Update, Tutorial and
	/// ClearOutlines, so the lamp and both clipboards need one. The radio needs at least one child
	/// outline, because the tutorial click check reads radioOutline[0].
	/// </summary>
	void Awake () {
        instance = this;

        lampOutline = m_LightButton.GetComponent<Outline>();
        missionOutline = m_MissionObjectives.GetComponent<Outline>();
        reportOutline = m_Report.GetComponent<Outline>();
        radioOutline = RadioOutlineParent.GetComponentsInChildren<Outline>();

    }

    /// <summary>
    /// GameStart runs as the canvas tweener callback. Lights are cut instantly at time 0, with the
    /// timer check left unarmed, so the scene starts dark until GameStart fades them in.
    /// </summary>
    private void Start()
    {
        m_CanvasTweener.TweenCallback = new TweenCallback(GameStart);
        m_CanvasTweener.WaitOneSeconds();
        SetMissionObjectives();
        TurnOffTheLights(0.0f);
        m_TurningTheLightOff = false;
    }

    /// <summary>
    /// The canvas tweener calls this after its wait; the lights fade in over 2 seconds, and input
    /// starts once that fade completes.
    /// </summary>
    public void GameStart()
    {
        TurnOnTheLights(2);
        m_ZoomedAt = eZoom.Default;
    }

    public void SetMissionObjectives()
    {
        Debug.Log("Objectives: " + RaportManager.Instance.MissionObjective());
        m_MissionObjectives.GetComponent<ClipBoardScript>().SetText(RaportManager.Instance.MissionObjective());
    }

    public void SetRaport()
    {
        m_Report.GetComponent<ClipBoardScript>().SetText(RaportManager.Instance.RaportOutcome(), 0);
    }

    private void Update() {

        // This branch handles the relight after a day end, as armed by OnDayEnd: after 3 seconds
        // TurnOnTheLights clears the flag and fades back in.
        if (m_TurningTheLightOff)
        {
            m_TurnLightOffTimer -= Time.deltaTime;
            if (m_TurnLightOffTimer <= 0)
            {
                TurnOnTheLights(2);
            }
        }

        // A camera move locks everything below it, including the tutorial and hover outlines, for
        // 1 second, and then the timer resets to 1 for the next zoom.
        if (m_CameraTransition)
        {
            m_CameraTransitionTimer -= Time.deltaTime;
            if (m_CameraTransitionTimer <= 0)
            {
                m_CameraTransition = false;
                m_CameraTransitionTimer = 1.0f;
            }
            return;
        }

        if (!m_UpdateEnable)
            return;
        
        if(isTutorial)
            Tutorial();

        if (!isTutorial)
        {
            OutlineUpdate();
        }
        UpdateXboxInput();

        // Outside the tutorial, the gamepad hints are hidden every frame and then switched on
        // again to suit the current turn progress.
        if (!isTutorial)
        {
            ToggleXboxButtonInfo(false);

            if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed)
            {
                XboxY.SetActive(true);
                XboxX.SetActive(true);
                XboxA.SetActive(true);
            }

            if (!m_raportReaded)
            {
                if (m_ZoomedAt != eZoom.Objectives || m_ZoomedAt != eZoom.Report)
                {
                    XboxX.SetActive(true);
                }
            }

            if (RaportManager.Instance.Progress == RaportManager.TurnProgress.RadioListening && m_raportReaded)
            {
                XboxX.SetActive(true);
                XboxA.SetActive(true);
            }
        }

        Ray ray = m_Camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

        // Once RaportManager reports OutcomeChoosed, the camera zooms out one time per turn;
        // m_ListeningEnd stops a repeat and is cleared in OnTurnEnd.
        if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed && !m_ListeningEnd && !RaportManager.Instance.TurnEnded)
        {
            ZoomOut();
            m_ListeningEnd = true;
        }

        // On a clipboard view, any mouse release zooms out with no raycast; otherwise a ray of up
        // to 20 units picks the clicked object.
        if (Input.GetMouseButtonUp(0))
        {
            if (m_ZoomedAt == eZoom.Objectives || m_ZoomedAt == eZoom.Report)
            {
                ZoomOut();
            }
            else
            {
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 20))
                {
                    Debug.Log(hit.collider.gameObject.name);

                    if (hit.collider.gameObject == m_LightButton)
                    {
                        if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed)
                        {
                            // In the tutorial, the lamp responds only once its outline is on,
                            // which the EndDay step does after its timer; the clipboard and radio
                            // clicks below use the same outline gate.
                            if (!isTutorial || (isTutorial && lampOutline.enabled))
                            {
                                endTutorial = true;
                                OnDayEnd();
                            }
                        }
                    }

                    // Once an outcome is chosen, only the lamp click above does anything.
                    if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed)
                        return;

                    if (hit.collider.gameObject == m_MissionObjectives && m_ZoomedAt != eZoom.Radio)
                    {
                        if(!isTutorial || (isTutorial && missionOutline.enabled))
                        ZoomAtMissionObjectives();
                    }
                    if (hit.collider.gameObject == m_Report && m_ZoomedAt != eZoom.Radio)
                    {
                        // Clicking the report also calls ZoomAtMissionObjectives, so both
                        // clipboards lead to the objectives camera view.
                        if (!isTutorial || (isTutorial && reportOutline.enabled))
                            ZoomAtMissionObjectives();
                    }

                    // Radio clicks stay locked until a clipboard has been viewed this turn.
                    if (!m_objectivesReaded)
                        return;

                    // While the radio text is showing, any click that hits a collider moves the
                    // turn on one step.
                    if (RaportManager.Instance.Progress == RaportManager.TurnProgress.TextShowing)
                    {
                        RaportManager.Instance.NextTurnProgress();
                    }

                    // Outside the tutorial, while the camera is on the radio, a click on anything
                    // other than the radio, the plane or the three radio buttons zooms out.
                    if (m_ZoomedAt == eZoom.Radio && hit.collider.gameObject != m_Radio && hit.collider.gameObject != m_Plane && hit.collider.gameObject != m_RadioOnOffButton && hit.collider.gameObject != m_RadioIgnoreButton && hit.collider.gameObject != m_RadioInterventionButton && !isTutorial)
                    {
                        ZoomOut();
                    }

                    if (hit.collider.gameObject == m_Radio || hit.collider.gameObject == m_Plane)
                    {
                        if(!isTutorial || (isTutorial && radioOutline[0].enabled))
                            ZoomAtRadio();
                    }

                    if (hit.collider.gameObject == m_RadioOnOffButton)
                    {
                        OnOffButtonTween();
                    }

                    if (hit.collider.gameObject == m_RadioIgnoreButton)
                    {
                        IgnoreButtonTween();
                    }

                    if (hit.collider.gameObject == m_RadioInterventionButton)
                    {
                        InterventionButtonTween();
                    }
                }
            }    
        }
    }

    internal void PlayNewDaySound()
    {
        Source.PlayOneShot(DayStartClip);
    }

    /// <summary>
    /// Called every frame while isTutorial is true. It clears all outlines and hints, then lets the
    /// current step switch its own on again after its timer, so the outline checks in Update decide
    /// which clicks count. Each step types TutorialInfo at its index once and advances when
    /// m_ZoomedAt reaches its target: GeneralInfo to Objectives, MissionRaports to Default, GoBack
    /// to Radio, Radio to Default with the radio done, and EndDay waits for endTutorial.
    /// </summary>
    private void Tutorial()
    {
        ClearOutlines();
        ToggleXboxButtonInfo(false);

        // Any key hides the text background, but the next step shows it again when it starts
        // typing.
        if (Input.anyKeyDown)
        {
            TutorialBackground.gameObject.SetActive(false);
        }

        switch (eTutorial)
        {
            case TutorialProgress.GeneralInfo:

                if (typeOnce)
                {
                    TutorialBackground.gameObject.SetActive(true);
                    prompter = TypeText(RaportManager.Instance.TutorialInfo[0]);
                    StartCoroutine(prompter);
                    typeOnce = false;
                }

                generalTutorialTimer -= Time.deltaTime;

                if (generalTutorialTimer <= 0)
                {
                    allowInput = true;
                    reportOutline.enabled = true;
                    missionOutline.enabled = true;
                    XboxX.SetActive(true);
                }

                if (m_ZoomedAt == eZoom.Objectives)
                {
                    eTutorial++;
                    typeOnce = true;

                    StopCoroutine(prompter);
                    TutorialText.text = string.Empty;
                }

                break;
            case TutorialProgress.MissionRaports:

                if (typeOnce)
                {
                    TutorialBackground.gameObject.SetActive(true);
                    prompter = TypeText(RaportManager.Instance.TutorialInfo[1]);
                    StartCoroutine(prompter);
                    typeOnce = false;
                }

                if (m_ZoomedAt == eZoom.Default)
                {
                    eTutorial++;
                    typeOnce = true;

                    StopCoroutine(prompter);
                    TutorialText.text = string.Empty;
                }

                break;
            case TutorialProgress.GoBack:

                if (typeOnce)
                {
                    TutorialBackground.gameObject.SetActive(true);
                    prompter = TypeText(RaportManager.Instance.TutorialInfo[2]);
                    StartCoroutine(prompter);
                    typeOnce = false;
                }

               
                radioTutorialTimer -= Time.deltaTime;
                if (radioTutorialTimer <= 0)
                {
                    for (int i = 0; i < radioOutline.Length; i++)
                    {
                        radioOutline[i].enabled = true;
                    }
                    XboxA.SetActive(true);
                }
                

                if (m_ZoomedAt == eZoom.Radio)
                {
                    eTutorial++;
                    typeOnce = true;

                    StopCoroutine(prompter);
                    TutorialText.text = string.Empty;
                }

                break;
            case TutorialProgress.Radio:

                if (typeOnce)
                {
                    TutorialBackground.gameObject.SetActive(true);
                    prompter = TypeText(RaportManager.Instance.TutorialInfo[3]);
                    StartCoroutine(prompter);
                    typeOnce = false;
                }
                XboxA.SetActive(true);
                // The step needs both a return to the default view and a finished radio sequence,
                // as RadioTextConverter.CheckDone reports.
                if (m_ZoomedAt == eZoom.Default && RadioTextConverter.Instance.CheckDone())
                {
                    eTutorial++;
                    typeOnce = true;

                    StopCoroutine(prompter);
                    TutorialText.text = string.Empty;
                }

                break;
            case TutorialProgress.EndDay:
                    
                if (typeOnce)
                {
                    TutorialBackground.gameObject.SetActive(true);
                    prompter = TypeText(RaportManager.Instance.TutorialInfo[4]);
                    StartCoroutine(prompter);
                    typeOnce = false;
                }

                lampTutorialTimer -= Time.deltaTime;
                if (lampTutorialTimer <= 0)
                {
                    lampOutline.enabled = true;
                    XboxY.SetActive(true);
                }
                // EndDay is the last step: OnDayEnd sets isTutorial to false, so Tutorial is not
                // called again after this.
                if (endTutorial)
                {
                    StopCoroutine(prompter);
                    TutorialText.text = string.Empty;
                }
                
                break;
        }
    }

    /// <summary>
    /// Appends one word and a space at a time, plays the prompter clip, then waits one frame plus
    /// the clip's length. For example, a three-word message shows in three steps and ends with a
    /// trailing space.
    /// </summary>
    IEnumerator TypeText(string message)
    {
        foreach (string word in message.Split(' '))
        {
            TutorialText.text += word + " ";
            PrompterSource.PlayOneShot(Prompter);
            yield return 0;
            yield return new WaitForSeconds(Prompter.length);
        }
    }

    /// <summary>
    /// Ends the tutorial for good, hides its UI, clears the report, plays the lamp clip, stops the
    /// music, fades the lights over 0.5 seconds and arms the 3-second relight. Turn progress
    /// advances once here and again when the canvas tween-in completes, and TurnOnTheLights
    /// advances it once more if Turn is not 0. Input stays off until the relight finishes.
    /// </summary>
    public void OnDayEnd()
    {
        if (prompter != null)
            StopCoroutine(prompter);
        isTutorial = false;
        TutorialText.gameObject.SetActive(false);
        TutorialBackground.gameObject.SetActive(false);
        m_Report.GetComponent<ClipBoardScript>().ClearClipBoard();
        Source.PlayOneShot(LampClip);
        OfficeMusic.Instance.StopMusic();

        TurnOffTheLights(0.5f);
        m_TurnLightOffTimer = 3;

        RaportManager.Instance.NextTurnProgress();
        m_CanvasTweener.TweenIn(new TweenCallback(RaportManager.Instance.NextTurnProgress));
        m_UpdateEnable = false;
        ClearOutlines();
        ToggleXboxButtonInfo(false);
        showXboxInput = false;
    }

    /// <summary>
    /// All three zoom methods move and rotate the camera over 1 second and set m_CameraTransition,
    /// which locks input for that second.
    /// </summary>
    private void ZoomOut()
    {
        m_Camera.transform.DOMove(m_CameraDefault.transform.position, 1);
        m_Camera.transform.DORotate(m_CameraDefault.transform.rotation.eulerAngles, 1);
        m_CameraTransition = true;
        m_ZoomedAt = eZoom.Default;
    }

    private void ZoomAtRadio()
    {
        Source.PlayOneShot(RadioClip);
        m_Camera.transform.DOMove(m_CameraRadio.transform.position, 1);
        m_Camera.transform.DORotate(m_CameraRadio.transform.rotation.eulerAngles, 1);
        m_CameraTransition = true;
        m_ZoomedAt = eZoom.Radio;
        ToggleXboxButtonInfo(false);
    }

    private void ZoomAtMissionObjectives()
    {
        Source.PlayOneShot(ObjectivesClip);
        m_Camera.transform.DOMove(m_CameraObjectives.transform.position, 1);
        m_Camera.transform.DORotate(m_CameraObjectives.transform.rotation.eulerAngles, 1);
        m_CameraTransition = true;
        m_ZoomedAt = eZoom.Objectives;

        // Viewing either clipboard marks both as read for this turn, which unlocks the radio.
        m_objectivesReaded = true;
        m_raportReaded = true;

        ToggleXboxButtonInfo(false);
    }

    /// <summary>
    /// Slides the button 0.07 along its local X over 0.5 seconds, tells RadioTextConverter at the
    /// far end, then slides it back; the flag blocks a new press for the whole 1-second round trip.
    /// </summary>
    void InterventionButtonTween()
    {
        if (!m_Intervention)
        {
            m_Intervention = true;
            Source.PlayOneShot(TurnOnOff);
            m_RadioInterventionButton.transform.DOLocalMoveX(m_RadioInterventionButton.transform.localPosition.x - 0.07f, 0.5f).OnComplete(() =>
            {
                RadioTextConverter.Instance.InterventionButtonPushed();
                m_RadioInterventionButton.transform.DOLocalMoveX(m_RadioInterventionButton.transform.localPosition.x + 0.07f, 0.5f)
                    .OnComplete(() =>
                    {
                        m_Intervention = false;
                    });
            });
        }
    }

    void IgnoreButtonTween()
    {
        if (!m_Ignore)
        {
            m_Ignore = true;
            Source.PlayOneShot(TurnOnOff);
            m_RadioIgnoreButton.transform.DOLocalMoveX(m_RadioIgnoreButton.transform.localPosition.x - 0.07f, 0.5f).OnComplete(() =>
            {
                RadioTextConverter.Instance.IgnoreButtonPushed();
                m_RadioIgnoreButton.transform.DOLocalMoveX(m_RadioIgnoreButton.transform.localPosition.x + 0.07f, 0.5f)
                    .OnComplete(() =>
                    {
                        m_Ignore = false;
                    });
            });
        }
    }

    /// <summary>
    /// The direction depends on the power state: when off, the button moves by -0.07, and when on,
    /// by +0.07, so it stays pressed in while the radio is on. The state flips, and the converter
    /// is told, only when the tween completes; m_OnOffTween blocks another press until then.
    /// </summary>
    void OnOffButtonTween()
    {
        if (!m_OnOffTween)
        {
            if (m_OnOff)
            {
                Source.PlayOneShot(TurnOff);
            }
            else
            {
                Source.PlayOneShot(TurnOn);
            }

            m_RadioOnOffButton.transform.DOLocalMoveX(m_RadioOnOffButton.transform.localPosition.x + (m_OnOff ? 0.07f : -0.07f), 0.5f).OnComplete(() =>
            {
                RadioTextConverter.Instance.OnOffButtonPushed();
                m_OnOff = !m_OnOff;
                m_OnOffTween = false;
            });
            m_OnOffTween = true;
        }
    }

    /// <summary>
    /// Casts a ray from the mouse each frame to set the hover outlines. Once an outcome is chosen,
    /// only the lamp can highlight. The two clipboards highlight together unless the camera is on
    /// the radio.
    /// </summary>
    private void OutlineUpdate()
    {
        ClearOutlines();

        Ray ray = m_Camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 20))
        {
            if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed)
            {
                if (hit.collider.gameObject == m_LightButton)
                {
                    lampOutline.enabled = true;
                }
                return;
            }

            if (hit.collider.gameObject == m_MissionObjectives || hit.collider.gameObject == m_Report)
            {
                if (m_ZoomedAt != eZoom.Radio)
                {
                    missionOutline.enabled = true;
                    reportOutline.enabled = true;
                }                
            }

            // This comparison relies on the declared order of TurnProgress: the radio parts
            // highlight only from RadioListening onward.
            if (RaportManager.Instance.Progress < RaportManager.TurnProgress.RadioListening)
                return;

            if (hit.collider.gameObject == m_Radio || hit.collider.gameObject == m_Plane || hit.collider.gameObject == m_RadioOnOffButton || hit.collider.gameObject == m_RadioIgnoreButton || hit.collider.gameObject == m_RadioInterventionButton)
            {
                for(int i = 0; i < radioOutline.Length; i++)
                    radioOutline[i].enabled = true;
            }
        }
    }
    private void ClearOutlines()
    {
        lampOutline.enabled = false;
        missionOutline.enabled = false;
        reportOutline.enabled = false;
        for (int i = 0; i < radioOutline.Length; i++)
            radioOutline[i].enabled = false;
    }
    /// <summary>
    /// Reads no buttons until allowInput is true. B always zooms out and switches the radio off if
    /// it is running. At the default view, Y ends the day once an outcome is chosen, A opens the
    /// radio after a clipboard is read, and X opens the clipboard. On the radio, Y toggles power, A
    /// intervenes and X ignores. On a clipboard, only B acts.
    /// </summary>
    private void UpdateXboxInput()
    {
        if (!allowInput)
            return;

        bool Aclick = Input.GetButtonDown("XboxA");
        bool Bclick = Input.GetButtonDown("XboxB");
        bool Xclick = Input.GetButtonDown("XboxX");
        bool Yclick = Input.GetButtonDown("XboxY");

        if (!m_UpdateEnable)
            return;
        //B - go back

        if (Bclick)
        {
            ZoomOut();
            if (RadioTextConverter.Instance.radioRunning)
                OnOffButtonTween();
        }

        //Zoom at

        if (m_ZoomedAt != eZoom.Radio)
        {
            if (m_ZoomedAt == eZoom.Default)
            {
                //Y

                if (Yclick)
                {
                    if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed)
                    {
                        OnDayEnd();
                    }
                }

                if (RaportManager.Instance.Progress == RaportManager.TurnProgress.OutcomeChoosed)
                    return;
                //A

                if (Aclick && m_objectivesReaded)
                {
                    ZoomAtRadio();
                }

                //X

                if (Xclick)
                {
                    
                    ZoomAtMissionObjectives();
                }
            }
        }
        else
        {

            //Y
            if (Yclick)
            {
                if (RaportManager.Instance.Progress == RaportManager.TurnProgress.TextShowing)
                {
                    RaportManager.Instance.NextTurnProgress();
                }
                OnOffButtonTween();
            }
            //A
            if (Aclick)
            {
                InterventionButtonTween();
            }
            //X
            if (Xclick)
            {
                IgnoreButtonTween();
            }
        }
    }

    /// <summary>
    /// Resets the per-turn flags, so the radio is locked again until a clipboard is read, and
    /// refreshes both clipboards' text from RaportManager.
    /// </summary>
    public void OnTurnEnd()
    {
        m_objectivesReaded = false;
        m_raportReaded = false;
        m_ListeningEnd = false;
        m_DayEnd = false;
        SetMissionObjectives();
        SetRaport();
        showXboxInput = true;
    }
}
