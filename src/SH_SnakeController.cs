/*
 * Moves a player snake along a PathCreator path, steers its rope head from the mouse, and animates
 * growth and shrinking of head and body scale together with camera offsets. Update advances a
 * distance along the path and caches the point and rotation there. LateUpdate places the transform
 * at that point and smooth-damps the rope head toward a clamped world point taken from the mouse.
 * Grow and Shrink stop the coroutine held in _updateSnake before starting a new one, and the
 * coroutines change growIndex, GameManager girth and PlayerPrefs as they run. Awake sets up state
 * and upgrade subscriptions that Start relies on, and Death and FinishRun end the run through
 * GameManager.
 */
using UnityEngine;
using System.Collections;
using PathCreation;
using UnityEngine.Events;
using System.Collections.Generic;
using TMPro;
using FastBoguinoJools;
using JalreTro;
using MoreMountains.NiceVibrations;

public partial class SH_SnakeController : MonoBehaviour {

    #region Fields

    /// <summary>
    /// Backing field for the singleton; Awake assigns it, so the last instance to wake wins.
    /// </summary>
    private static SH_SnakeController _instance = null;
    /// <summary>
    /// Exposes the static reference, and the setter lets other code replace it without any check.
    /// </summary>
    public static SH_SnakeController Instance 
    { 
        get 
        {
            return _instance; 
        }
        set 
        {
            _instance = value;
        } 
    }


    //State
    public bool IsMoving;
    /// <summary>
    /// Set true by FinishRun and false by ResetSnake; while true, LateUpdate stops placing the
    /// snake, Grow does nothing and Shrink calls Death instead.
    /// </summary>
    private bool isDead;


    //Events
    public UnityEvent OnDeath;
    /// <summary>
    /// Raised after each grow or shrink animation finishes its loop, right after the tail update.
    /// </summary>
    public UnityEvent OnHPUpdate;


    [Header("Movement Options")]
    public RopeParent rope;
    public Transform headPoint;
    public float speed;
    /// <summary>
    /// Speed captured in Awake; Update restores it when moving at zero speed, and BounceOnWall
    /// ramps speed back up to it.
    /// </summary>
    private float initSpeed;
    /// <summary>
    /// Handle for the wall slow-down coroutine so that ExitWall can stop it.
    /// </summary>
    private Coroutine bounceBack;
    /// <summary>
    /// Starting world Y of the snake, added to the path point's Y every LateUpdate.
    /// </summary>
    private float snakeYOffset;
    public float sensitivity = 1f;

    /// <summary>
    /// Steering anchor: each LateUpdate adds the mouse Y into its Y and the mouse X into its Z,
    /// then overwrites Z with the mouse Z.
    /// </summary>
    Vector3 _lastMousePos;
    float yEuler;
    Vector3 newMousePos;
    Vector3 refVelo;
    Vector3 refRopeVelo;
    /// <summary>
    /// Damp time for the rope head; it is picked after the damp call, so it takes effect on the
    /// next frame.
    /// </summary>
    float smoothTime;
    public float xClampPos;
    public float yClampEuler;
    private float xRoadOffset;

    private PathCreator pathCreator;
    /// <summary>
    /// Advanced by speed times deltaTime in Update and reset to zero by ReachEnd, so the snake
    /// loops over the path.
    /// </summary>
    private float distanceTravelled;
    private Vector3 pathPosition;
    private Vector3 pathEuler;
    

    [Header("Growth Options")]
    private int baseGrowIndex = 2;
    /// <summary>
    /// Size counter that Grow raises, shrinking lowers and _GrowBody caps at maxSize;
    /// UpdateStartSize resets it to baseGrowIndex.
    /// </summary>
    public int growIndex = 2;
    private int lastGrowIndex;
    private float girthGrowthRate;
    public Transform headMesh;
    private Coroutine _updateSnake;


    //Other
    int hitCounter;
    public TextMeshPro hitCounterTxt;
    public GameObject tailObject;
    bool canUpdateTail = true;

    Color initMatColor;

    [Header("Eat Options")]
    public Material snakeBodyMat;
    public Material snakeHeadMat;
    /// <summary>
    /// Read from the upgrade table by UpdateMaxSize; it bounds the index passed to Grow and Shrink
    /// and caps growIndex.
    /// </summary>
    int maxSize;
    /// <summary>
    /// The minimums are captured in Start from the starting scales, and ResetSnake restores them.
    /// </summary>
    float minHeadSize, minGirth;
    float maxHeadSize, maxGirth;




    [Header("End Sequence Options")]
    public float lastMultiplier = 3f;
    int coinsCollected;

    [Header("Camera Options")]
    public float initCamYOffset, initCamZOffset;
    /// <summary>
    /// Awake sets them 5 units above and 5 units further toward negative Z than the starting
    /// camera; the grow animation moves the camera only while it is inside these limits.
    /// </summary>
    float maxCamYOffset, maxCamZOffset;
    float refCamYOffset, refCamZOffset;


    #endregion

    #region Unity Methods

    /// <summary>
    /// Needs Hub.s, both materials, Camera.main and SH_UpgradesManager.Instance to exist before
    /// this runs.
    /// </summary>
    private void Awake()
    {
        initSpeed = speed;
        _instance = this;
        pathCreator = FindObjectOfType<PathCreator>();
        snakeYOffset = transform.position.y;
        sensitivity = Hub.s.maxSensitivity;

        //Mat
        initMatColor = snakeHeadMat.color;
        snakeBodyMat.color = snakeHeadMat.color;


        //Cam
        initCamYOffset = Camera.main.transform.position.y;
        initCamZOffset = Camera.main.transform.position.z;

        // Example: a camera starting at y 10 and z -15 gives limits of y 15 and z -20.
        maxCamYOffset = initCamYOffset + 5f;
        maxCamZOffset = initCamZOffset - 5f;


        //Events
        SH_UpgradesManager.Instance.OnSensitivityUpgrade += UpdateSensitivity;

        SH_UpgradesManager.Instance.OnMaxSizeUpgrade += UpdateMaxSize;
        SH_UpgradesManager.Instance.OnStartSizeUpgrade += UpdateStartSize;
    }

    private void Start()
    {
        _lastMousePos = Input.mousePosition;

        UpdateCamera();

        // The head uses world scale here and the body uses local scale, and the grow and shrink
        // checks compare against them the same way.
        minHeadSize = headMesh.lossyScale.x;
        minGirth = transform.localScale.x;
        // The argument is ignored; the size comes from the saved MaxSizeLevel.
        UpdateMaxSize(0);
    }

    private void Update () {

        // Until the first click nothing runs; a press on a frame while stopped falls through so
        // that movement can begin.
        if (!IsMoving && !Input.GetMouseButtonDown(0))
            return;

        if (speed == 0f && IsMoving)
        {
            speed = initSpeed;
        }

        // With speed at zero before the first click, the press returns here and StartMoving is not
        // reached.
        if (pathCreator == null || speed == 0f)
            return;

        // Every press calls StartMoving, including while already moving, which sets the game state
        // to playing again.
        if (Input.GetMouseButtonDown(0))
            StartMoving();

        // Example: at speed 10 and 60 fps the distance grows by about 0.167 per frame.
        distanceTravelled += speed * Time.deltaTime;

        pathPosition = pathCreator.path.GetPointAtDistance(distanceTravelled);
        pathEuler = pathCreator.path.GetRotationAtDistance(distanceTravelled).eulerAngles;

        if (pathEuler.y == 90f && Input.mousePosition.x > _lastMousePos.x)
        {
            newMousePos = _lastMousePos;
        }

        // At or past the path length the distance returns to zero, so the next frame samples the
        // start of the path.
        if (distanceTravelled >= pathCreator.path.length)
        {
            ReachEnd();
        }

    }

    /// <summary>
    /// Runs after Update, so it uses this frame's cached path point.
    /// </summary>
    private void LateUpdate()
    {
        if (!isDead && IsMoving)
        {
            transform.position = pathPosition + new Vector3(xRoadOffset, snakeYOffset, 0);

            // At zero speed the snake is still placed on the path, but steering is skipped.
            if (speed == 0)
                return;

            // On press, the damp velocities are cleared and the anchor is reset so that the head
            // does not carry earlier motion.
            if (Input.GetMouseButtonDown(0))
            {
                refVelo = Vector3.zero;
                refRopeVelo = Vector3.zero;
                _lastMousePos = Input.mousePosition;
            }

            // Example: anchor (0,0,0) and mouse (100,200,0) give newMousePos (0,200,100), and the
            // anchor then becomes (0,200,0).
            newMousePos = _lastMousePos + new Vector3(0, Input.mousePosition.y, 0) + new Vector3(0, 0, Input.mousePosition.x);
            _lastMousePos = newMousePos;
            _lastMousePos.z = Input.mousePosition.z;


            if (pathEuler.y == 90 && Input.mousePosition.x > newMousePos.x)
            {
                newMousePos = _lastMousePos;
            }

            // The world point is scaled by sensitivity and then shifted by the road offset.
            Vector3 worldPos = (Camera.main.ScreenToWorldPoint(newMousePos) * sensitivity) + new Vector3(xRoadOffset, 0, 0);



            // Only X follows input; Y is fixed at 1.5 and Z tracks headPoint. Example: with
            // xClampPos 1.75, a world X of 3 becomes 1.75.
            Vector3 headTarget = new Vector3(Mathf.Clamp(worldPos.x, -xClampPos, xClampPos), 1.5f, headPoint.position.z);

            rope.headPosition = Vector3.SmoothDamp(rope.headPosition, headTarget, ref refRopeVelo, smoothTime);

            smoothTime = .15f;

            // A zero damp time on the next frame snaps the head when the anchor equals the raw
            // mouse position.
            if (_lastMousePos == Input.mousePosition)
                smoothTime = 0f;
            else
                smoothTime = .1f;
        }
    }

    #endregion

    #region Left Clicked Methods

    private void StartMoving()
    {
        GameManager.Instance.State = GameState.playing;

        IsMoving = true;
    }


    #endregion

    #region Snake Growth

    /// <summary>
    /// Ignored when dead; the index is clamped to 0..maxSize, paid out as money when giveMoney is
    /// set, and then the body animation restarts.
    /// </summary>
    public void Grow(int index, bool giveMoney = true)
    {
        if (isDead)
            return;

        index = Mathf.Clamp(index, 0, maxSize);

        // The best score compares the growIndex from before this growth, because the coroutine
        // adds the index later.
        int bestScore = PlayerPrefs.GetInt("BestScore");
        if (growIndex >= bestScore && giveMoney)
        {
            bestScore = growIndex;
            PlayerPrefs.SetInt("BestScore", bestScore);
        }

        if(giveMoney)
            CurrencyHandler.instance.AddMoney(index);
        
        if (_updateSnake != null)
        {
            StopCoroutine(_updateSnake);
        }
        _updateSnake = StartCoroutine(_GrowBody(index));
    }

    /// <summary>
    /// Calls Death instead of animating when the zoom container X scale has reached 5 or the snake
    /// is dead.
    /// </summary>
    public void Shrink(int index, bool isLevelEnd = false)
    {
        index = Mathf.Clamp(index, 0, maxSize);

        if(CameraController.instance.zoomContainer.transform.localScale.x >= 5f || isDead == true)
        {
            Death(false);
            return;
        }

        if (_updateSnake != null)
        {
            StopCoroutine(_updateSnake);
        }
        _updateSnake = StartCoroutine(_ShrinkBody(isLevelEnd));

    }

    /// <summary>
    /// Cancels every LeanTween tween, not only the tail's, before starting a 0.05 s tail scale.
    /// </summary>
    private void UpdateTail()
    {
        if (!canUpdateTail)
            return;

        LeanTween.cancelAll();

        if (growIndex <= 4)
        {
            // Example: growIndex 3 and a body world scale of 1 give a target of (1.15, 1.15, 3.6).
            tailObject.transform.ScaleFromTo(new Vector3(1f,1f,1f), new Vector3(transform.lossyScale.x * 1.15f, transform.lossyScale.x * 1.15f, 1.2f * growIndex), 0.05f);
        }
        else
        {
            // Once growIndex passes 4, tail updates stop, and nothing in this class sets the flag
            // back.
            canUpdateTail = false;
        }
        
    }

    private IEnumerator _GrowBody(int index)
    {
        float initHeadScale = headMesh.localScale.x;
        float initBodyScale = transform.localScale.x;

        Vector3 headScaleVelo = Vector3.zero;
        Vector3 bodyScaleVelo = Vector3.zero;
        Vector3 camVelo = Vector3.zero;

        // When the head's world scale already exceeds maxHeadSize, the head target below decreases
        // instead of increasing.
        bool GrowHead = headMesh.lossyScale.x >  maxHeadSize;

        float t = 0;

        bool firstChangeZ = true;

        // growIndex and the saved Girth change once, before the loop, while GameManager girth
        // always rises by 2 whatever the index is.
        growIndex += index;
        PlayerPrefs.SetInt("Girth", growIndex);
        GameManager.Instance.AddGirth(2);
        _GameCanvas.instance.SetGirth();

        while (t < 1f)
        {
            // t gains twice deltaTime, so the loop lasts about half a second.
            t += Time.deltaTime * 2;

            // An overflow clamps growIndex and ends the loop after this frame.
            if (growIndex > maxSize)
            {
                growIndex = maxSize;
                t = 1f;
            }

            // Each frame damps from the initial scale, not the current one, so the result is one
            // damp step from the start.
            float newScale = Mathf.SmoothDamp(initHeadScale, GrowHead ? initHeadScale - 0.15f : initHeadScale + 0.1f, ref headScaleVelo.x, 0.25f);
            float newPlayerScale = Mathf.SmoothDamp(initBodyScale, initBodyScale + 0.05f, ref bodyScaleVelo.x, 0.25f);
            // The first frame makes a larger jump and shifts the zoom container by 0.2 on X and Y.
            if (firstChangeZ)
            {
                newScale = Mathf.SmoothDamp(initHeadScale, initHeadScale + 1f, ref headScaleVelo.x, 0.25f);
                newPlayerScale = Mathf.SmoothDamp(initBodyScale, initBodyScale + 0.5f, ref bodyScaleVelo.x, 0.25f);
                CameraController.instance.zoomContainer.transform.localScale = 
                    new Vector3(CameraController.instance.zoomContainer.transform.localScale.x - 0.2f, CameraController.instance.zoomContainer.transform.localScale.y + 0.2f, CameraController.instance.zoomContainer.transform.localScale.z);
                firstChangeZ = false;
            }

            headMesh.localScale = new Vector3(newScale, newScale, newScale);
            transform.localScale = new Vector3(newPlayerScale, newPlayerScale, newPlayerScale);
            CameraController.instance.zoomContainer.transform.localScale -= Vector3.one * 0.001f;


            // The damped camera step is applied only while the camera is within maxCamYOffset and
            // maxCamZOffset.
            refCamYOffset = Mathf.SmoothDamp(Camera.main.transform.position.y, Camera.main.transform.position.y - 0.05f, ref camVelo.y, 0.5f);
            refCamZOffset = Mathf.SmoothDamp(Camera.main.transform.position.z, Camera.main.transform.position.z + 0.05f, ref camVelo.z, 0.5f);
            if (Camera.main.transform.position.y < maxCamYOffset)
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, refCamYOffset, Camera.main.transform.position.z);

            if (Camera.main.transform.position.z > maxCamZOffset)
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, refCamZOffset);

            yield return new WaitForEndOfFrame();
        }

        UpdateTail();

        OnHPUpdate.Invoke();

        // The handle stays non-null for this 0.1 s after the HP event.
        yield return new WaitForSeconds(0.1f);

        _updateSnake = null;
    }

    private IEnumerator _ShrinkBody(bool endLevel)
    {
        float initHeadScale = headMesh.localScale.x;
        float initBodyScale = transform.localScale.x;

        Vector3 headScaleVelo = Vector3.zero;
        Vector3 bodyScaleVelo = Vector3.zero;
        Vector3 camVelo = Vector3.zero;

        bool ShrinkHead = headMesh.lossyScale.x >  minHeadSize;

        float t = 0;

        bool firstChangeZ = true;

        while (t < 1f)
        {
            t += Time.deltaTime * 2;

            // This runs every frame: growIndex and girth drop by 2 per frame, so about 30 frames
            // at 60 fps subtract about 60.
            if (!endLevel)
            {
                growIndex -= 2;
                PlayerPrefs.SetInt("Girth", growIndex);
                GameManager.Instance.AddGirth(-2);
            }
            else
            {
                growIndex = 0;
                PlayerPrefs.SetInt("Girth", 0);
                GameManager.Instance.AddGirth(0);
            }
            _GameCanvas.instance.SetGirth();

            // Shrinking stops early once GameManager girth reaches zero or below.
            if (GameManager.Instance.girthCount <= 0)
            {
                growIndex = 0;
                t = 1f;
            }

            float newScale = Mathf.SmoothDamp(initHeadScale, ShrinkHead ? initHeadScale + 0.1f : initHeadScale + 0.75f, ref headScaleVelo.x, 0.15f);
            float newPlayerScale = Mathf.SmoothDamp(initBodyScale, minGirth + (((GameManager.Instance.girthCount + 1) / 1000) * Mathf.Clamp(5f, 1f, 5f)), ref bodyScaleVelo.x, 0.5f);
            // The first frame drops the head by 1 and the body by 0.5, and shifts the zoom
            // container by 1 on X and Y.
            if (firstChangeZ)
            {
                newScale = Mathf.SmoothDamp(initHeadScale, initHeadScale - 1f, ref headScaleVelo.x, 0.25f);
                newPlayerScale = Mathf.SmoothDamp(initBodyScale, initBodyScale - 0.5f, ref bodyScaleVelo.x, 0.5f);
                CameraController.instance.zoomContainer.transform.localScale =
                    new Vector3(CameraController.instance.zoomContainer.transform.localScale.x + 1f, CameraController.instance.zoomContainer.transform.localScale.y - 1f, CameraController.instance.zoomContainer.transform.localScale.z);
                firstChangeZ = false;
            }

            headMesh.localScale = new Vector3(newScale, newScale, newScale);
            transform.localScale = new Vector3(newPlayerScale, newPlayerScale, newPlayerScale);

            // The zoom container grows each frame only at level end.
            if(endLevel)
                CameraController.instance.zoomContainer.transform.localScale += Vector3.one * 0.001f;

            refCamYOffset = Mathf.SmoothDamp(Camera.main.transform.position.y, Camera.main.transform.position.y + 0.05f, ref camVelo.y, 0.5f);
            refCamZOffset = Mathf.SmoothDamp(Camera.main.transform.position.z, Camera.main.transform.position.z - 0.05f, ref camVelo.z, 0.5f);
            // The camera Y step applies only while Y is above its starting height, and the Z step
            // only while Z is below its start.
            if (Camera.main.transform.position.y > initCamYOffset)
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, refCamYOffset, Camera.main.transform.position.z);
            
            if(Camera.main.transform.position.z < initCamZOffset)
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, refCamZOffset);

            yield return new WaitForEndOfFrame();
        }

        UpdateTail();
 
        OnHPUpdate.Invoke();

        yield return new WaitForSeconds(0.1f);

        _updateSnake = null;
    }

    #endregion

    #region Death Reset

    /// <summary>
    /// Ends the game with zero, resets the camera, stops any resize animation, and then raises
    /// OnDeath and EventManager.PlayerDeath; it does not set isDead.
    /// </summary>
    public void Death(bool isLevelEnd)
    {
        GameManager.Instance.EndGame(0);

        CameraController.instance.ResetPosition();

        if (_updateSnake != null)
        {
            StopCoroutine(_updateSnake);
            _updateSnake = null;
        }

        OnDeath.Invoke();
        EventManager.PlayerDeath?.Invoke();
    }

    /// <summary>
    /// A count of zero is shown as "x1".
    /// </summary>
    private void UpdateHitCounter()
    {
        if(hitCounter != 0)
            hitCounterTxt.text = "x" + hitCounter;
        else
            hitCounterTxt.text = "x1";
    }

    /// <summary>
    /// Stops the resize animation without clearing its handle, restores the minimum scales and
    /// clamp width, and marks the snake alive.
    /// </summary>
    private void ResetSnake()
    {

        if (_updateSnake != null)
        {
            StopCoroutine(_updateSnake);
        }

        GameManager.Instance.AddGirth(0);

        transform.localScale = new Vector3(minGirth, minGirth, minGirth);
        headMesh.localScale = new Vector3(minHeadSize, minHeadSize, minHeadSize);

        xClampPos = 1.75f;
        isDead = false;
    }

    #endregion

    #region End Run

    public void FinishRun()
    {
        CameraController.instance.ResetPosition();
        UpdateEndCoins();

        GameManager.Instance.EndGame(growIndex);
        // Below 2 global girth, Death also runs, which calls EndGame again with zero before the
        // dead state is set below.
        if (GameManager.Instance.globalGirth < 2)
            Death(true);

        isDead = true;
        IsMoving = false;
        // The camera is moved to a fixed end view at y 21.5 and z -19.5.
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 21.5f, -19.5f);
    }

    public void ReachEnd()
    {
        distanceTravelled = 0;
        Debug.LogWarning("[REACH END]");
    }

    private void UpdateEndCoins(int bonus = 0)
    {
        WinGirthProgress();
    }

    #endregion

    #region Snake Interactions

    public void HitWall()
    {
        // A second hit before ExitWall overwrites the handle, so only the latest bounce can be
        // stopped.
        bounceBack = StartCoroutine(BounceOnWall());

        StartCoroutine(Vibrations.PlayVibrationPresetCoroutine(HapticTypes.Warning));
    }

    public void ExitWall()
    {
        // Speed stays wherever the bounce left it.
        StopCoroutine(bounceBack);
        bounceBack = null;
    }

    IEnumerator BounceOnWall()
    {
        float t = 0;

        while (t < 1f)
        {
            // Each phase lasts about 2 s because t gains half of deltaTime.
            t += Time.deltaTime / 2;

            // Example: with initSpeed 25 at 60 fps, steps of 0.3 take speed to zero or just below
            // after 84 of the phase's 120 frames.
            if(speed > 0 && initSpeed == 25f)
                speed -= 0.3f;
            else if (speed > 0)
                speed -= 0.1f;

            yield return null;
        }

        t = 0;

        while (t < 1f)
        {
            t += Time.deltaTime / 2;

            // Recovery adds 0.5 per frame while speed is below initSpeed.
            if (speed < initSpeed)
                speed += 0.5f;

            yield return null;
        }
    }

    #endregion

    #region Camera

    private void UpdateCamera()
    {
        refCamYOffset = Camera.main.transform.position.y;
        refCamZOffset = Camera.main.transform.position.z;
    }

    #endregion

    #region Upgrades

    private void UpdateSensitivity()
    {
        // Example: max 2, min 0.5, SensitivityIndex 0 and MaxSensitivityIndex 4 give 2 − (1/4 ×
        // 1.5) = 1.625.
        sensitivity = Hub.s.maxSensitivity - (((PlayerPrefs.GetInt("SensitivityIndex") + 1) / (float)PlayerPrefs.GetInt("MaxSensitivityIndex")) * Mathf.Abs(Hub.s.minSensitivity - Hub.s.maxSensitivity));
    }

    public void UpdateStartSize(int startSizeUpgrade)
    {
        // The argument is ignored; growIndex returns to its base value.
        growIndex = baseGrowIndex;
    }

    public void UpdateMaxSize(int maxSizeUpgrade)
    {
        maxSize = SH_UpgradesManager.Instance.TableStartSize[PlayerPrefs.GetInt("MaxSizeLevel")];
    }

    #endregion
}
