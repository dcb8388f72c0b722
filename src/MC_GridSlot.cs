using UnityEngine;

/// <summary>
/// Trigger zone for one grid position. Its own tag decides what it accepts: a "Transformer" slot
/// takes lamps or transformers, a "Lamp" slot only lamps.
/// </summary>
public class MC_GridSlot : MonoBehaviour
{
    //Attached to each grid object

    public bool isUsed;
    public MC_Part partInRange;
    public MC_Part slottedPart;

    private bool canSlot;
    private bool slotted;

    // Start is called before the first frame update
    void Start()
    {
        canSlot = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The slotted flag makes docking happen only once, even while the part stays in range.
        if (canSlot && !slotted) { //if the part is slottable and has not been slotted before
            if(partInRange.CompareTag("Lamp")) { //check if lamp

                slotted = true;
                slottedPart = partInRange;

                MC_GridController.Instance.DockPart(partInRange, transform);
            }
            else if(partInRange.CompareTag("Transformer")) { //check if transformer
                slotted = true;
                slottedPart = partInRange;

                MC_GridController.Instance.DockPart(partInRange, transform); //do the same as lamp
            }

            // Set even when the part is neither a lamp nor a transformer, so the slot stops
            // accepting new parts.
            isUsed = true;
        }

        if (isUsed && slottedPart != null && slottedPart.CompareTag("Transformer")) { //Check if the transformer is still attached to the transformer
            // Once a transformer is docked, the slot's tag becomes "Lamp", so later checks treat
            // the slot as lamp-only.
            gameObject.tag = "Lamp"; //changes tag from transformer to lamp. So that it can only be replaced by lamp
        }
    }

    //slot is considered empty lamps
    private void OnTriggerEnter(Collider other) {

        if (other.CompareTag("Lamp") && !isUsed) { //gets the other objects tag new part or bigger part
            partInRange = other.gameObject.GetComponent<MC_Part>();
            canSlot = true;
        }

        else if(other.CompareTag("Transformer") && gameObject.CompareTag("Transformer") && !isUsed) {
            partInRange = other.gameObject.GetComponent<MC_Part>();
            canSlot = true;
        }


        //If this slot is occupied by lamp and it detects transformer on top of it
        if (other.CompareTag("Transformer") && isUsed && slottedPart != null) {

            MC_UIPanelController.Instance.releaseInstruction.SetActive(true);

            MC_GridController.Instance.RemoveSlot(slottedPart);
            Destroy(slottedPart.gameObject); //destroys the part inside the slot

            slottedPart = null;
            partInRange = other.gameObject.GetComponent<MC_Part>();

            slotted = true;

            UpdateSlot();
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.CompareTag("Lamp") || other.CompareTag("Transformer")) {
            partInRange = null;
            canSlot = false;
        }
    }

    void UpdateSlot() {
        slottedPart = partInRange;
        MC_GridController.Instance.DockPart(partInRange, transform);
    }

    public void ReplaceAttachedItem(MC_Part newPart) {
        //replaces the part attached to the slot and destroys it
        Destroy(slottedPart.gameObject);
        slottedPart = newPart; //assign new part to this part slot

        if (slottedPart.CompareTag("Transformer")) {
            gameObject.tag = "Lamp"; //changes tag from transformer to lamp. So that it can only be replaced by lamp
        }

    }
}
