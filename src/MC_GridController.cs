using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton placing parts on the machine grid. Tracks which slots are taken in slotOccupied,
/// indexed like gridSlots.
/// </summary>
public class MC_GridController : MonoBehaviour
{
    #region Instance
    private static MC_GridController _instance;
    public static MC_GridController Instance {
        get {
            return _instance;
        }
        set {
            _instance = value;
        }
    }
    #endregion

    const int maxSlots = 6; //max slots in the machine
    /// <summary>
    /// Reset in Start and never increased here, so the maxSlots check in AddPart never stops a
    /// part.
    /// </summary>
    private int usedSlots;


    public GameObject batteryObject;
    public GameObject lampObject;
    public GameObject transformerObject;
    public Transform[] gridSlots; //all the slot positions
    public List<MC_GridSlotItem> addedParts = new List<MC_GridSlotItem>(); //all the added parts

    public bool[] slotOccupied; //this boolean determines if the slots in the grid are occupied or not

    private void Awake() {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        usedSlots = 0;

        // On level 1, ending the boost tutorial spawns a free level-1 lamp with its collider left
        // on.
        if(MC_Managers.Instance.GetCurrentLevel == 1) {
            MC_TutorialController.Instance.onBoostTutEnded.AddListener(delegate { AddPart(MC_Part.MC_PartType.LAMP, customLevel: 1, overrideColliderTimer: false); });
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Every part spawns at gridSlots[0]. Returns null when full, which MC_BuyButton does not
    /// check.
    /// </summary>
    public GameObject AddPart(MC_Part.MC_PartType type, int customLevel = 1, bool overrideColliderTimer = true) {
        if (usedSlots >= maxSlots) //max slots reached, return no parts added
        {
            return null;
        }

        GameObject partToPlace = null;

        switch(type) {
            case MC_Part.MC_PartType.BATTERY: {
                partToPlace = Instantiate(batteryObject, gridSlots[0].position, gridSlots[0].rotation);
                partToPlace.GetComponent<MC_Part>().currentLevel = customLevel;
                break;
            }
            case MC_Part.MC_PartType.LAMP: {
                partToPlace = Instantiate(lampObject, gridSlots[0].position, gridSlots[0].rotation);
                partToPlace.GetComponent<MC_Part>().currentLevel = customLevel;
                break;
                }
            case MC_Part.MC_PartType.TRANSFORMER: {
                partToPlace = Instantiate(transformerObject, gridSlots[0].position, gridSlots[0].rotation);
                partToPlace.GetComponent<MC_Part>().currentLevel = customLevel;
                break;
            }
        }

        // Starts the part with its collider off and lets the part's Collider coroutine restore it.
        if(overrideColliderTimer) {
            partToPlace.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(partToPlace.GetComponent<MC_Part>().Collider());
        }

        return partToPlace;
    }

    public void DockPart(MC_Part part, Transform newSlot) {
        Transform previousSlot = part.transform.parent;

        // A part with no parent has not been docked before, so no slot needs freeing.
        if(previousSlot != null) {
            //Find Index number of previous slot where this item is
            int prevIndex = FindGridSlot(previousSlot);
            slotOccupied[prevIndex] = false;
            addedParts.Remove(FindItem(part));
        }

        //Add to inventory and remove from world
        MC_Particle_Spawner.Instance.RemoveParticleLevel(part.type);

        GameObject partObject = part.gameObject;
        part.transform.parent = newSlot;
        partObject.transform.position = newSlot.position;
        partObject.transform.rotation = newSlot.rotation;

        // FindGridSlot returns 0 when the slot is not found, so an unknown slot marks slot 0.
        int index = FindGridSlot(newSlot);
        Debug.Log("FOUND SLOT INDEX: " + index);
        slotOccupied[index] = true;

        addedParts.Add(new MC_GridSlotItem { item = part, itemSlot = newSlot });

        if (part.type == MC_Part.MC_PartType.TRANSFORMER) {
            //set the completion percentage to zero
            MC_PlayerUI.Instance.ResetCurrentFillPercentage();
        }
    }

    //method to find item
    private MC_GridSlotItem FindItem(MC_Part part) {
        foreach (MC_GridSlotItem slotItem in addedParts) {
            if (slotItem.item == part) {
                return slotItem;
            }
        }
        // Reference type, so the not-found result is null, which callers check.
        return null;
    }

    //method to find the grid slot index number
    int FindGridSlot(Transform slot) {
        for(int i = 0; i <= gridSlots.Length - 1; i ++) {
            if(slot == gridSlots[i]) {
                return i;
            }
        }
        // Not found gives 0, which cannot be told apart from the first slot.
        return 0;
    }

    //Remove from this added parts when item is removed
    public void RemoveSlot(MC_Part part) {
        if (addedParts.Equals(null)) {
            return;
        }

        MC_GridSlotItem foundItem = FindItem(part);

        // Stops if the part was never docked, or if the entry's part is already destroyed.
        if (foundItem == null || foundItem.item == null) {
            return;
        }

        addedParts.Remove(foundItem);
        MC_Particle_Spawner.Instance.RemoveParticleLevel(part.type);

        int foundSlot = FindGridSlot(foundItem.itemSlot);
        slotOccupied[foundSlot] = false;

        // Removing the entry before destroying the part keeps addedParts free of destroyed
        // references.
        Destroy(foundItem.item.gameObject);
    }

    //when an item, which is slotted is merged with another item
    public void OnMergeParts(MC_Part selectedPart, MC_Part DroppedOnToPart) {
        MC_GridSlotItem item = FindItem(DroppedOnToPart); //find the part inside the slotted items list

        if (item == null) {
            return;
        }

        selectedPart.transform.parent = item.itemSlot; //attach the selected part

        selectedPart.gameObject.transform.position = item.itemSlot.position;
        selectedPart.gameObject.transform.rotation = item.itemSlot.rotation;

        DroppedOnToPart.currentLevel += 1;
    }

    void ResetOccupancy() {
        for(int i = 0; i < slotOccupied.Length; i++) {
            slotOccupied[i] = false;
        }
    }
}
