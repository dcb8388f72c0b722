/*
 * Moves a car along the scene's PathCreator path and lets the player eat it. Start parents the car
 * to the path, places it at distance 0 and starts it moving. While ZigZagMotion is off and
 * movement is on, Update advances distanceTravelled and eases the car's local position and yaw
 * toward that point on the path. Speed is doubled while local z is below zero, reset on reaching
 * movementStartDistance, and set to 1.1 times the initial speed one second later. A Player trigger
 * plays a bump, then spawns coin FX, adds a tail by eatIndex and destroys the car; player death
 * halts it.
 */
using System.Collections;
using PathCreation;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SH_Car : MonoBehaviour
{
    /// <summary>
    /// Passed to AddTail when the car is eaten; its sign also picks which way the text colour blend
    /// in UpdateTextClr runs.
    /// </summary>
    public int eatIndex;

    public MeshRenderer mesh;

    public TextMeshPro hitPointText;
    private PathCreator pathCreator;
    public float speed;
    private float initSpeed;
    private float distanceTravelled;
    private Vector3 pathPosition, pathEuler;

    private bool isMoving;
    private bool isSprinting;

    private Color greenTxtClr = new Color(0.2980392f, 1f, 0.5764706f, 1f);
    public Color redTxtClr = new Color(0.9803922f, 0.4627451f, 0.8156863f, 1f);

    public GameObject coinFX;

    public float movementStartDistance;
    private ZigZagMotion zigzag;

    private void Awake()
    {
        // Start and Update use pathCreator and zigzag without null checks, so the scene needs a
        // PathCreator and this object needs a ZigZagMotion.
        pathCreator = FindObjectOfType<PathCreator>();
        zigzag = GetComponent<ZigZagMotion>();
    }
    private void Start()
    {
        speed = Speed.Instance.initSpeed;
        initSpeed = Speed.Instance.initSpeed;

        // Path points are in the path's local space, so the car is parented to the path and all
        // movement uses local position and rotation.
        transform.parent = pathCreator.transform;

        pathPosition = pathCreator.path.GetPointAtDistance(0);
        pathEuler = pathCreator.path.GetRotationAtDistance(0).eulerAngles;
        pathEuler.x = 0f;
        pathEuler.z = 0f;

        transform.localPosition = pathPosition;
        transform.localRotation = Quaternion.identity;

        UpdateTextClr();
        StartMoving();
    }
    void OnEnable()
    {
        EventManager.PlayerDeath += OnPlayerDeath;
    }
    void OnDisable()
    {
        EventManager.PlayerDeath -= OnPlayerDeath;
    }
    private void Update()
    {
        if (zigzag.enabled == false && isMoving)
        {
            if (transform.localPosition.z < 0)
                speed = initSpeed * 2;

            distanceTravelled += speed * Time.deltaTime;

            // Only the yaw of the path rotation is kept. The position blend factor is
            // speed*deltaTime*10, so speed 5 at 0.02 s gives 1, a full snap; Vector3.Lerp clamps
            // larger values.
            pathPosition = pathCreator.path.GetPointAtDistance(distanceTravelled);
            pathEuler = pathCreator.path.GetRotationAtDistance(distanceTravelled).eulerAngles;
            pathEuler.x = 0f;
            pathEuler.z = 0f;

            //Lerp to next position
            transform.localPosition = Vector3.Lerp(transform.localPosition, pathPosition, speed * Time.deltaTime * 10f);

            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(pathEuler), Time.deltaTime * 10f);


            // isSprinting makes this fire once: the spawn speed is applied again and
            // StartSprinting runs one second later.
            if (transform.localPosition.z >= movementStartDistance && !isSprinting)
            {
                speed = initSpeed * Speed.Instance.carSpawnSpeedMult;
                isSprinting = true;
                Invoke("StartSprinting", 1f);
            }
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            OnGetEaten();
        }
    }
    private void OnGetEaten()
    {
        zigzag.enabled = false;
        StartCoroutine(GetEaten());
        Invoke("DealDamage", 0.05f);
    }
    IEnumerator GetEaten()
    {
        float elapsed = 0f;
        while (elapsed < 0.25f)
        {
            elapsed += Time.deltaTime;
            transform.localPosition += Vector3.forward * (0.75f / 0.25f) * Time.deltaTime;
            yield return null;
        }
        elapsed = 0f;
        while (elapsed < 0.25f)
        {
            elapsed += Time.deltaTime;
            transform.localPosition -= Vector3.forward * (1.25f / 0.25f) * Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(0.33f);
    }
    private void DealDamage()
    {
        Instantiate(coinFX, transform.position, Quaternion.identity, transform.root);
        SH_SnakeController.Instance.AddTail(eatIndex);
        Destroy(gameObject);
    }
    private void UpdateTextClr()
    {
        // The blend amount is movSpeed/25, clamped by Color.Lerp, so movSpeed 10 moves 0.4 of the
        // way from the first colour to the second.
        if (eatIndex >= 0)
            hitPointText.color = Color.Lerp(greenTxtClr, redTxtClr, Speed.Instance.movSpeed / 25f);
        else
            hitPointText.color = Color.Lerp(redTxtClr, greenTxtClr, Speed.Instance.movSpeed / 25f);
    }
    private void OnPlayerDeath()
    {
        speed = 0;
        isMoving = false;
    }
    private void StartMoving()
    {
        speed = initSpeed * Speed.Instance.carSpawnSpeedMult;
        isMoving = true;
    }
    private void StartSprinting()
    {
        speed = initSpeed * 1.1f;
    }
}
