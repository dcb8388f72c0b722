/*
 * Holds per-shot state: the owning and creating paths, the emitting slot, speed and boost.
 * Touching a teleporter electrifies it and removes the shot. Remove detaches the shot from its
 * path lists, deactivates it and destroys it after 0.25 seconds. BoostSpeed and RemoveBoost pair
 * up around a saved speed, and SetShotColor picks a particle material by level.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Input = UnityEngine.Input;

public class MC_ElectricShot : MonoBehaviour
{
    public GameObject mesh;
    public MC_Slot emittedSlot;

    public MC_ElectricPath electricPath;
    public MC_ElectricPath instantiatedPath; // Initially considered removing, but for some reason it made emitters not working
    public BoxCollider col;
    public bool hasLooped;

    public float speed;
    public float ampVal;
    public float travelTime;
    public bool isBoosted;
    private float speedBeforeBoost; 
    private int arrowLevel;

    public Color[] shotColors;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "teleporter")
        {
            other.gameObject.GetComponent<MC_teleporter>().isElectrified = true;
            // Only emitter-created shots pass their slot, so only they are taken out of their
            // path's objects list.
            Remove(instantiatedPath.type == MC_ElectricPath.ElectricPathType.Emitter ? emittedSlot : null);
        }
    }

    public void ToggleMesh(bool isActive, MC_Slot slot = null)
    {
        if(isActive == true)
        {
            mesh.SetActive(true);
        } else
        {
            StopAllCoroutines();
            // When hiding, slot must be non-null because its loop object is read.
            Remove(slot.loopObject.GetComponent<MC_loopScript>().data.isControllable ? slot : null);
        }
    }

    private IEnumerator _EnableCollider()
    {
        // The collider stays off for half a second and hasLooped is cleared first.
        col.enabled = false;
        hasLooped = false;
        yield return new WaitForSeconds(0.5f);
        col.enabled = true;
    }

    public void Remove(MC_Slot _slot)
    {
        StopAllCoroutines();

        if (_slot != null)
        {
            electricPath.objects.Remove(gameObject);
        }
        GlobalUse.SetActiveRecursively(gameObject, false);
        
        // On a junction path this removes that path's first child instead of the shot itself.
        instantiatedPath.junctionObjects.Remove(electricPath.type == MC_ElectricPath.ElectricPathType.Junction ? electricPath.transform.GetChild(0).gameObject : gameObject);
        Destroy(gameObject, 0.25f);
    }

    public void UpdateSpeed(float _speed)
    {
        speed = _speed;
    }

    public void BoostSpeed(float _ampVal)
    {
        isBoosted = true;
        // The pre-boost speed is saved here for RemoveBoost to restore.
        speedBeforeBoost = speed;
        speed += _ampVal;
        ampVal = _ampVal;
    }

    public void SetShotColor(int level)
    {
        // The material comes from the MC_Colors on the object tagged GameController; level must be
        // a valid index.
        mesh.transform.GetChild(0).GetComponent<ParticleSystem>().GetComponent<ParticleSystemRenderer>().sharedMaterial = GameObject.FindWithTag("GameController").GetComponent<MC_Colors>().electricityMaterials[level];
    }

    public void RemoveBoost()
    {
        isBoosted = false;
        // Called without an earlier BoostSpeed, this sets speed to the field's default of 0.
        speed = speedBeforeBoost;
    }

}
