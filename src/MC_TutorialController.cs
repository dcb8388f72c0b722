/*
 * Shows the four tutorial blocks and tells listeners and Firebase Analytics when each starts or
 * ends. Each Toggle method switches its block in tutBlocks by a fixed index, fires the matching
 * started or ended UnityEvent with the flag, and logs an event with the current level. Update
 * checks a saved key on every frame. On the first frame without it, Update saves the key and
 * starts the drag tutorial if remote config has not loaded yet.
 */
using Firebase.Analytics;
using UnityEngine;

public class MC_TutorialController : MonoBehaviour
{
    #region Instance
    private static MC_TutorialController _instance;
    public static MC_TutorialController Instance {
        get {
            return _instance;
        }
        set {
            _instance = value;
        }
    }

    #endregion

    public GameObject tutPanel;
    /// <summary>
    /// The toggles index this array directly: 0 is drag, 1 boost, 2 buy and 3 merge, so it needs at
    /// least four entries.
    /// </summary>
    public GameObject[] tutBlocks;

    /// <summary>
    /// Each started event passes true and each ended event passes false, so one listener can tell
    /// the two apart.
    /// </summary>
    public UnityEngine.Events.UnityEvent<bool> onDragTutStarted;
    public UnityEngine.Events.UnityEvent<bool> onDragTutEnded;

    public UnityEngine.Events.UnityEvent<bool> onBoostTutStarted;
    public UnityEngine.Events.UnityEvent<bool> onBoostTutEnded;

    public UnityEngine.Events.UnityEvent<bool> onBuyTutStarted;
    public UnityEngine.Events.UnityEvent<bool> onBuyTutEnded;

    public UnityEngine.Events.UnityEvent<bool> onMergeTutStarted;
    public UnityEngine.Events.UnityEvent<bool> onMergeTutEnded;

    private void Awake() {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        tutPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Once the key is saved this branch runs on every frame and hides tutPanel, so the panel
        // cannot stay visible while the key exists.
        if (PlayerPrefs.HasKey("TutCheck")) {
            tutPanel.SetActive(false);
        }
        else {
            PlayerPrefs.SetInt("TutCheck" , 1);
            // If remote config has already loaded on that first frame, the key is still saved and
            // the drag tutorial is not started from here.
            if (!(MC_FirebaseController.Instance.isRemoteConfigLoaded)) {
                ToggleDragTut(true);
            }
        }
    }

    /// <summary>
    /// Turning a block off fires the ended event and logs completion, whether or not the block was
    /// showing.
    /// </summary>
    void ToggleDragTut(bool setActive) {
        if(setActive) {
            tutBlocks[0].SetActive(true);
            onDragTutStarted.Invoke(true);

            FirebaseAnalytics.LogEvent("drag_tut_started", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
        else {
            tutBlocks[0].SetActive(false);
            onDragTutEnded.Invoke(false);

            FirebaseAnalytics.LogEvent("drag_tut_completed", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
    }

    void ToggleBoostTut(bool setActive) {
        if (setActive) {
            tutBlocks[1].SetActive(true);
            onBoostTutStarted.Invoke(true);

            FirebaseAnalytics.LogEvent("boost_tut_started", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
        else {
            tutBlocks[1].SetActive(false);
            onBoostTutEnded.Invoke(false);

            FirebaseAnalytics.LogEvent("boost_tut_completed", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
    }

    void ToggleBuyTut(bool setActive) {
        if (setActive) {
            tutBlocks[2].SetActive(true);
            onBuyTutStarted.Invoke(true);

            FirebaseAnalytics.LogEvent("buy_tut_started", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
        else {
            tutBlocks[2].SetActive(false);
            onBuyTutEnded.Invoke(false);

            FirebaseAnalytics.LogEvent("buy_tut_completed", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
    }

    void ToggleMergeTut(bool setActive) {
        if (setActive) {
            tutBlocks[3].SetActive(true);
            onMergeTutStarted.Invoke(true);

            FirebaseAnalytics.LogEvent("merge_tut_started", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
        else {
            tutBlocks[3].SetActive(false);
            onMergeTutEnded.Invoke(false);

            FirebaseAnalytics.LogEvent("merge_tut_completed", "level_no", MC_Managers.Instance.GetCurrentLevel);
        }
    }
}
