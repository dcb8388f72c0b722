/*
 * Keeps a list of the slotted parts and turns the lamps among them into a running income total.
 * Awake points the static Instance at this component, and other code adds and removes parts
 * through AddSlot and RemoveSlot. Start launches the coroutine that walks the list, adds each
 * lamp's share to totalIncome and divides by the seconds since the level loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IncomeRateCalculator : MonoBehaviour
{
    #region Instance
    private static IncomeRateCalculator _instance;
    public static IncomeRateCalculator Instance {
        get {
            return _instance;
        }
        set {
            _instance = value;
        }
    }
    #endregion

    public List<MC_Part> activeSlottedParts;
    public List<float> shotTimes;

    private float averageIncomePerSecond;
    private int totalIncome;

    private void Awake() {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(_IncomePerSecond());
    }

    public void AddSlot(MC_Part _part) {
        activeSlottedParts.Add(_part);
    }

    public void RemoveSlot(MC_Part _part) {
        activeSlottedParts.Remove(_part);
    }

    void UpdateIncome() {

    }


    IEnumerator _IncomePerSecond() {
        for (int i = 0; i < activeSlottedParts.Count; i++) {
            MC_Part currentPart = activeSlottedParts[i];

            int currentPartLevel = currentPart.currentLevel;

            int ipsLamp = 0;

            if (currentPart.type == MC_Part.MC_PartType.LAMP) {
                // A lamp of level L gets L*(L+1), and the two additions below bring in L*L*(L+1) +
                // 3*L*(L+1). For level 2 that is 6*2 + 6*3 = 30.
                ipsLamp = currentPartLevel * (currentPartLevel + 1);
                totalIncome += ipsLamp * (currentPartLevel);
            }
            else if(currentPart.type == MC_Part.MC_PartType.TRANSFORMER) {
                // Transformers and all other types add nothing and leave the average unchanged.
                continue;
            }
            else {
                continue;
            }

            
            totalIncome += ipsLamp * 3;
            
            // Dividing the int total by float seconds gives a float, so 30 after 10 seconds gives
            // 3.
            averageIncomePerSecond = totalIncome / Time.timeSinceLevelLoad;
        }

        yield return null;
    }
}
