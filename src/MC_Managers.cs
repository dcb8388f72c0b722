/*
 * Publishes itself as Instance, offers a zone-unlocked event, counts transformer parts on the grid
 * and reads the saved current level.
 */
using UnityEngine;
using UnityEngine.Events;

public class MC_Managers : MonoBehaviour
{
    public static MC_Managers Instance { get; private set; }

    public UnityEvent onZoneUnlocked = new UnityEvent();

    public int GetTransformersUnlocked
    {
        get
        {
            int count = 0;
            foreach (MC_GridSlotItem slotItem in MC_GridController.Instance.addedParts)
            {
                // Slots that hold no part are skipped, not counted.
                if (slotItem.item != null && slotItem.item.type == MC_Part.MC_PartType.TRANSFORMER)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public int GetCurrentLevel
    {
        // Gives 1 when the CurrentLevel key has never been stored.
        get { return PlayerPrefs.GetInt("CurrentLevel", 1); }
    }

    private void Awake()
    {
        Instance = this;
    }
}
