/*
 * Lets the player sell a part by releasing the left mouse button while a part's "mat_glow"
 * collider is inside this trigger. The part's cash value is added to the shared money, a price
 * label appears briefly above the part, and the part is destroyed.
 */
using TMPro;
using UnityEngine;

public class MC_Bin : MonoBehaviour
{
    bool canDiscard;
    MC_Part toDiscardPart;

    public GameObject incomeFX;
    public TextMeshPro incomeFXTxt;

    void Start()
    {
    }

    void Update()
    {

        if (canDiscard && Input.GetMouseButtonUp(0))
        {
            DiscardPart();
        }
    }


    void OnTriggerEnter(Collider other)
    {
        // The MC_Part is read from the same object as the entered collider, so that object must
        // carry it.
        if(other.name == "mat_glow")
        {
            toDiscardPart = other.GetComponent<MC_Part>();
            canDiscard = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "mat_glow")
        {
            toDiscardPart = null;
            canDiscard = false;
        }
    }

    void DiscardPart()
    {
        incomeFX.SetActive(true);
        incomeFX.transform.position = toDiscardPart.transform.position + new Vector3(0f, 0.3f, 0f);
        Invoke("DisableFX", 0.7f);

        incomeFXTxt.text = "£"+toDiscardPart.data.cash;
        MC_PartsManager.Instance.money += toDiscardPart.data.cash;
        Destroy(toDiscardPart.gameObject);
        canDiscard = false;
    }

    void DisableFX()
    {
        incomeFX.SetActive(false);
    }
}
