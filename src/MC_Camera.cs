/*
 * Moves the camera one step along a fixed path of local offsets each time a zone unlocks. Start
 * reads the saved unlock count and subscribes UpdateCamera to the zone-unlock event. Each call
 * raises the count and tweens the camera over one second with an ease-in-out-back curve.
 */
using UnityEngine;

public class MC_Camera : MonoBehaviour
{
    private int zonesUnlocked;

    private Vector3 initPosition;

    private void Awake() {
        
    }  

    // Start is called before the first frame update
    void Start()
    {
        zonesUnlocked = PlayerPrefs.GetInt("ZoneUnlocked");
        MC_Managers.Instance.onZoneUnlocked.AddListener(UpdateCamera);
    }

    public void UpdateCamera() {
        // A saved count above 0 makes the first call start further along the path.
        if(zonesUnlocked == 0) {
            zonesUnlocked += 1;
            gameObject.transform.LeanMoveLocal(new Vector3(0f, 0f, 5f) + initPosition, 1f).setEaseInOutBack();
        }
        else if(zonesUnlocked == 1) {
            zonesUnlocked += 1;
            gameObject.transform.LeanMoveLocal(new Vector3(12f, 0f, 9.5f) + initPosition, 1f).setEaseInOutBack();
        }

        else if (zonesUnlocked == 2) {
            zonesUnlocked += 1;
            gameObject.transform.LeanMoveLocal(new Vector3(24f, 0f, 13f) + initPosition, 1f).setEaseInOutBack();
        }

        else if (zonesUnlocked == 3) {
            zonesUnlocked += 1;
            gameObject.transform.LeanMoveLocal(new Vector3(37f, 0f, 16f) + initPosition, 1f).setEaseInOutBack();
        }

        else if (zonesUnlocked == 4) {
            // This step repeats the previous offset, and from a count of 5 no branch matches, so
            // later unlocks leave the camera in place.
            zonesUnlocked += 1;
            gameObject.transform.LeanMoveLocal(new Vector3(37f, 0f, 16f) + initPosition, 1f).setEaseInOutBack();
        }
    }
}
