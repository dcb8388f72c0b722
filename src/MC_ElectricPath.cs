/*
 * Drives electric shot objects along a chain of waypoints. An Emitter lays its waypoints out in a
 * line in front of it on the first Update. It then spawns shots from a repeating coroutine and
 * from ToggleElectricity, and each shot gets its own MoveObject coroutine that places it by
 * distance along the waypoint polyline and destroys it at the end. A Junction hides its allowed
 * paths and freezes its Animator at Start; its MoveObject branch slides a shot away from the
 * junction and, at the end, hands off to a new shot on a randomly chosen allowed path. Clicking
 * the path raises the speed of every shot in objects for five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MC_ElectricPath : MonoBehaviour
{
    public ElectricPathType type;
    public List<Transform> waypoints;

    public float speed;
    public GameObject objectPrefab;
    public int numberOfObjects; 
    public List<GameObject> objects;
    public List<GameObject> junctionObjects;
    /// <summary>
    /// Handles used to stop coroutines; _MoveObjects holds only the most recently started mover, so
    /// stopping it leaves earlier movers running.
    /// </summary>
    private Coroutine _ObjectSpawner;
    private Coroutine _MoveObjects;
    private bool hasStarted; 
    private float boostedSpeed;
    private Coroutine speedBoost;
    /// <summary>
    /// Extra speed added on top of speed by UpdateObjectSpeed; _Boost adds and removes 10.
    /// </summary>
    private float currentMultiplier;
    public float globalSpawnInterval = 5f; 
    public float travelTimePerShot = 4f;
    /// <summary>
    /// Set through UpdateElectricity and reset to 0 when an emitter shot reaches the end; a
    /// junction reads it from the source shot's path to pick the new shot's colour.
    /// </summary>
    private int powerLevel; 

    [Header("Junction Options")]
    private MC_ElectricPath sourcePath;
    public List<MC_ElectricPath> allowedPaths; 
    private bool canSpawnAtJunction = true; 
    public Animator junctionAnim;

    public enum ElectricPathType { Emitter, Junction };

    private void Start()
    {
        // StartCoroutine runs SpawnObjects up to its first yield at once, so the first shot is
        // created here, before the first Update has laid out the waypoints.
        if (type == ElectricPathType.Emitter)
        {
            // Start the coroutine for object spawning
            _ObjectSpawner = StartCoroutine(SpawnObjects());
        }

        if(type == ElectricPathType.Junction)
        {
            foreach(MC_ElectricPath path in allowedPaths)
            {
                path.gameObject.SetActive(false);
            }
            // This replaces any Animator assigned in the inspector, and speed 0 pauses it.
            junctionAnim = GetComponent<Animator>();
            junctionAnim.speed = 0;
            canSpawnAtJunction = false;
        }
    }

    private void Update()
    {
        // Set up spawnpoints
        if (type == ElectricPathType.Emitter && hasStarted == false)
        {
            // Example: three waypoints on an emitter at p become p, p + 2*forward and p +
            // 4*forward, giving a total path length of 4.
            for (int i = 0; i < waypoints.Count; i++)
            {
                if (i == 0)
                {
                    waypoints[0].transform.position = transform.position;
                }
                else
                {
                    waypoints[i].transform.position = waypoints[i - 1].transform.position + (transform.forward * 2); // Some distance between emission points
                }
            }
            hasStarted = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "teleporter")
        {
            // Assumes every object tagged teleporter carries an MC_teleporter component.
            other.gameObject.GetComponent<MC_teleporter>().isElectrified = true;
        }

        if(other.gameObject.tag == "ElectricShot")
        {
            if(type == ElectricPathType.Junction)
            {
                ToggleJunctionSpawn(); 
            }
        }
    }

    public void ToggleElectricity(bool isActive)
    {
        if (type == ElectricPathType.Emitter)
        {
            // Turning off stops the spawner and the latest mover, then hides the mesh of every
            // shot still listed in objects.
            if (isActive == false)
            {
                StopCoroutine(_ObjectSpawner);
                StopCoroutine(_MoveObjects);
                DeactivateElectricity(); 
            }
            else
            {
                // Turning on spawns two shots at once: one from the first pass of SpawnObjects and
                // one from SpawnSingleObject.
                _ObjectSpawner = StartCoroutine(SpawnObjects());
                ActivateElectricity();
                SpawnSingleObject(); 
            }
        }
    }
    private void ActivateElectricity()
    {
        foreach (GameObject shotObject in objects)
        {
            shotObject.GetComponent<MC_ElectricShot>().mesh.SetActive(true);
        }
    }

    private void DeactivateElectricity()
    {
        foreach (GameObject shotObject in objects)
        {
            shotObject.GetComponent<MC_ElectricShot>().mesh.SetActive(false);
        }
    }

    /// <summary>
    /// Sums the lengths of consecutive segments without the closing segment back to the first
    /// waypoint. Fewer than two waypoints gives 0.
    /// </summary>
    float GetTotalDistance()
    {
        float distance = 0f;

        for (int i = 0; i < waypoints.Count - 1; i++)
        {
            distance += Vector3.Distance(waypoints[i].position, waypoints[i + 1].position);
        }
        return distance;
        
    }

    /// <summary>
    /// Walks the segments, including the wrap-around from the last waypoint to the first, and
    /// interpolates inside the segment that contains the distance. With waypoints 2 units apart, a
    /// distance of 3 passes the first segment (2), then lands in the second at t = (3 - 2) / 2 =
    /// 0.5.
    /// </summary>
    Vector3 GetPositionAtDistance(float distance)
    {
        float accumulatedDistance = 0f;

        for(int i = 0; i < waypoints.Count; i++)
        {
            Vector3 currentPoint = waypoints[i].position;
            Vector3 nextPoint = waypoints[(i + 1) % waypoints.Count].position; // Ensure we loop back to the start

            float segmentDistance = Vector3.Distance(currentPoint, nextPoint);
            if(accumulatedDistance + segmentDistance >= distance)
            {
                float t = (distance - accumulatedDistance) / segmentDistance;
                return Vector3.Lerp(currentPoint, nextPoint, t);
            }

            accumulatedDistance += segmentDistance;
        }
        return waypoints[0].position; // Return initial spot if exceeding 
    }

    public void SpawnSingleObject()
    {
        if(type != ElectricPathType.Emitter) { return; }

        GameObject shotObject = Instantiate(objectPrefab, waypoints[0].transform.position, transform.rotation); // Instantiate to the first point. Rotation of Emitter. 
        shotObject.GetComponent<MC_ElectricShot>().electricPath = this;
        shotObject.GetComponent<MC_ElectricShot>().instantiatedPath = this; // Feels redundant atm, but keep oj reference over both variables just in case
        objects.Add(shotObject);

        float initialDistance = GetTotalDistance(); // Distance traveled when spawning new objects. Recently switched to mechanic where it starts at whole distance instead of 0, because it means electricity is injected instead of normal traversal
        // Because the start distance equals the full length, the shot is placed on the last
        // waypoint in its first frame and the end check in MoveObject removes it in that same
        // frame.
        _MoveObjects = StartCoroutine(MoveObject(shotObject, initialDistance)); 
    }

    /// <summary>
    /// The new shot starts at the junction and belongs to the chosen path. It takes its colour from
    /// the powerLevel of the path that emitted the source shot, its scale from the junction's
    /// parent and speed + 1. It is moved by this junction's MoveObject starting from distance 0.
    /// </summary>
    private void SpawnJunctionObject(MC_ElectricPath path, MC_ElectricShot sourceShot)
    {
        if(canSpawnAtJunction == true) {
            MC_ElectricShot newShot = Instantiate(objectPrefab, transform.position, transform.rotation).GetComponent<MC_ElectricShot>();
            newShot.electricPath = path;
            newShot.instantiatedPath = path;
            newShot.gameObject.SetActive(true);
            newShot.SetShotColor(sourceShot.emittedSlot.electricPath.powerLevel);
            newShot.instantiatedPath.junctionObjects.Add(newShot.gameObject);
            newShot.transform.localScale = transform.parent.localScale;
            newShot.UpdateSpeed(speed+1);
            _MoveObjects = StartCoroutine(MoveObject(newShot.gameObject, 0));
            newShot.col.enabled = true;
            newShot.col.enabled = false;
        }
    }

    private IEnumerator SpawnObjects()
    {
        while (true)
        {
            SpawnSingleObject();

            // Wait for the interval before spawning next shot
            yield return new WaitForSeconds(globalSpawnInterval);
        }
    }

    private IEnumerator MoveObject(GameObject shotObject, float initialDistance)
    {
        MC_ElectricShot shot = shotObject.GetComponent<MC_ElectricShot>();
        float distanceTravelled = initialDistance;
        float totalDistance; 
        // Emitters run the full waypoint length; junctions use a fixed travel distance of 3 units.
        if(type == ElectricPathType.Emitter)
        {
            totalDistance = GetTotalDistance();
        } else
        {
            totalDistance = 3;
        }

        while (distanceTravelled <= totalDistance)
        {
            Vector3 newPosition;
            if (type == ElectricPathType.Emitter)
            {
                newPosition = GetPositionAtDistance(distanceTravelled);
            }
            else
            {
                // MoveTowards with maxDistanceDelta equal to distanceTravelled puts the shot that
                // far from the junction toward a point 4 units behind the grandparent's forward,
                // stopping at that point.
                newPosition = Vector3.MoveTowards(transform.position, transform.parent.position + ((transform.parent.parent.forward * -1) * 4), distanceTravelled); // Fw checks on joint not facing reverse
            }
            shotObject.transform.position = newPosition;
            // Speed is read every frame, so boosts applied while the shot is in flight take effect
            // at once.
            distanceTravelled += shot.speed * Time.deltaTime;


            if(distanceTravelled >= totalDistance)
            {
                MC_ElectricShot emitterShot = shotObject.gameObject.GetComponent<MC_ElectricShot>();

                if (type == ElectricPathType.Emitter)
                {
                    // This zeroes the path's own base speed, so later boosts give shots only
                    // currentMultiplier.
                    speed = 0;
                    emitterShot.speed = 0;
                    emitterShot.electricPath.objects.Remove(shotObject);
                    emitterShot.emittedSlot.hasShot = false;

                    Destroy(shotObject);
                    powerLevel = 0;
                    break;
                }

                else
                {
                    MC_ElectricPath source = null; 
                    // Falls back to the shot referenced by an MC_ElectricShotVisual when the
                    // object has no MC_ElectricShot.
                    if (emitterShot == null) { emitterShot = shotObject.GetComponent<MC_ElectricShotVisual>().m_electricShot; }
                        
                    source = emitterShot.instantiatedPath.junctionObjects[0].GetComponentInParent<MC_ElectricPath>(); 

                    // The integer Range excludes its upper bound, so indices run 0 to Count - 1;
                    // allowedPaths must not be empty or the lookup throws.
                    int pathIndex = UnityEngine.Random.Range(0, allowedPaths.Count);
                    SpawnJunctionObject(allowedPaths[pathIndex], emitterShot);
                    emitterShot.electricPath.junctionObjects.Remove(shotObject);
                    Destroy(shotObject);
                    emitterShot.RemoveBoost();
                }
                
            }
            yield return null;
        }

        yield break;
    }
    public void UpdateElectricity(int value)
    {
        // The value indexes the colour materials through SetShotColor, so it must stay within that
        // array.
        powerLevel = value;
    }
    


    private void ToggleJunctionSpawn()
    {
        // Was used to delay when junction object was spawned, but as of now doesn't work with current setup
    }

    private void OnMouseDown()
    {
        BoostOnClick();
    }

    private void BoostOnClick()
    {
        // The null check allows only one boost at a time; _Boost clears the handle when it ends.
        if(speedBoost == null)
        {
            speedBoost = StartCoroutine(_Boost());
        }
    }
    private IEnumerator _Boost()
    {
        currentMultiplier += 10;
        UpdateObjectSpeed(); 
        yield return new WaitForSeconds(5f);

        currentMultiplier -= 10;
        UpdateObjectSpeed();
        speedBoost = null;
    }

    /// <summary>
    /// Example: speed 2 with a multiplier of 10 gives 12 during a boost and 2 afterwards; a
    /// negative sum is set to 0. Only shots in objects are changed, not junctionObjects.
    /// </summary>
    private void UpdateObjectSpeed()
    {
        // boostedSpeed is clamped at 0 and given to each shot.
        boostedSpeed = speed;
        boostedSpeed += currentMultiplier;
        if(boostedSpeed <= 0) { boostedSpeed = 0; }

        foreach (GameObject shotObject in objects)
        {
            shotObject.GetComponent<MC_ElectricShot>().speed = boostedSpeed;
        }
    }
} 
