/*
 * Runs the garage level as a single instance. At Start it collects every MC_Slot and, when
 * MC_PartsManager holds a load path, restores the saved layout. It writes the layout back through
 * MC_SaveGame whenever the application quits, pauses or changes focus. Restoring follows a fixed
 * order: parts go into slots, then saved zones are unlocked, then money is taken from the loaded
 * cash. SaveGame saves and then moves to the next garage scene in a three-scene cycle.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MC_CircuitManager : MonoBehaviour {

    private static MC_CircuitManager _instance;
    public static MC_CircuitManager Instance
    {
        get { return _instance; }
        // The first assigned instance is kept. Any later one has its component destroyed, so a
        // duplicate manager removes itself in Awake.
        set
        {
            if (_instance == null)
                _instance = value;
            else
                Destroy(value);
        }
    }

    public MC_Zone[] zones;
    public UnityEvent OnSlotUpdated, OnScreenUpdated, OnZoneUpdated, OnBoosted;
    public int zonesUnlocked;

    [Header("Camera Options")]
    private Vector3 camInitPosition;
    private Vector3 camInitEuler;
    private Camera cam;

    [Header("Grid Options")]
    GameObject gridObject;
    Vector3 gridInitPosition;
    Vector3 gridInitScale;

    [Header("Save/Load Options")]
    public GameObject[] parts;
    public List<MC_Slot> slots;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Slots are collected only here, so slots created later are neither saved nor restored.
        slots = new List<MC_Slot>(FindObjectsOfType<MC_Slot>());
        CheckSaveData();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Z))
        {
            Debug.Log(MC_PartsManager.Instance.loadPath);
        }
    }

    public void UpdateCircuit()
    {
        OnSlotUpdated.Invoke();
    }

    public void UpdateZone()
    {
        OnZoneUpdated.Invoke();
    }

    void OnApplicationQuit()
    {
        SaveAllParts();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        SaveAllParts();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        SaveAllParts();
    }

    public void UpdateScreen()
    {
        OnScreenUpdated.Invoke();
    }

    /// <summary>
    /// Moves the camera and grid from their current transforms to the given targets over several
    /// frames. It finishes when camera position, grid position and grid scale are each within
    /// tolerance. It then snaps all four values exactly, including the rotation, which the
    /// tolerance check does not test.
    /// </summary>
    IEnumerator _LerpCamera(Vector3 camEndPos, Vector3 camEndEuler, Vector3 gridEndPos, Vector3 gridEndScale)
    {
        Vector3 camStartPos = cam.transform.position;
        Vector3 gridStartPos = gridObject.transform.position;
        Vector3 gridStartScale = gridObject.transform.localScale;

        Vector3 camStartEuler = cam.transform.localEulerAngles;
        // Adding this difference back to the start gives the end angles, which Lerp2 interpolates
        // per axis.
        Vector3 distEuler = camEndEuler - camStartEuler;

        bool closeEnough = false;
        float t = 0;

        float damping = 1f;
        //tolerance : The closer to 0 the more precise the interpolation
        float tolerance = 0.0005f;

        while (!closeEnough)
        {
            // With damping at 1 this is 50 per second. At 60 fps the first frame gives t≈0.83 and the
            // second passes 1, where Vector3.Lerp clamps, so the move takes about two frames.
            float speedCalc = ((1 / damping) * (1 / (0.01f * ((1 / damping) + 1)))) * Time.deltaTime;
            t += speedCalc;

            cam.transform.position = Vector3.Lerp(camStartPos, camEndPos, t);
            gridObject.transform.position = Vector3.Lerp(gridStartPos, gridEndPos, t);
            gridObject.transform.localScale = Vector3.Lerp(gridStartScale, gridEndScale, t);

            float lerpX = MathfLibrary.Lerp2(camStartEuler.x, camStartEuler.x + distEuler.x, t, true);
            float lerpY = MathfLibrary.Lerp2(camStartEuler.y, camStartEuler.y + distEuler.y, t, true);
            float lerpZ = MathfLibrary.Lerp2(camStartEuler.z, camStartEuler.z + distEuler.z, t, true);
            cam.transform.localEulerAngles = new Vector3(lerpX, lerpY, lerpZ);

            if (Vector3.Distance(cam.transform.position, camEndPos) < tolerance &&
                Vector3.Distance(gridObject.transform.position, gridEndPos) < tolerance &&
                Vector3.Distance(gridObject.transform.localScale, gridEndScale) < tolerance)
            {
                cam.transform.position = camEndPos;
                cam.transform.localEulerAngles = camEndEuler;
                gridObject.transform.position = gridEndPos;
                gridObject.transform.localScale = gridEndScale;
                closeEnough = true;
            }

            yield return null;
        }
    }

    void UnlockZonesAfterLoad()
    {
        // Unlocks the first zonesUnlocked zones in array order and refills their first two slots.
        // So zonesUnlocked must not exceed zones.Length, and each of those zones needs at least
        // two slots.
        for (int i = 0; i < zonesUnlocked; i++)
        {
            zones[i].UnlockZone();
            zones[i].slots[0].PlacePart();
            zones[i].slots[1].PlacePart();
            zones[i].UpdateUI();
        }
    }

    void CheckSaveData()
    {
        if (MC_PartsManager.Instance.loadPath != null)
        {
            RetrieveParts(MC_PartsManager.Instance.loadPath);
            UnlockZonesAfterLoad();
            // This runs after RetrieveParts, so the loadedCash value replaces the money that
            // RetrieveParts set from loadMoney.
            MC_PartsManager.Instance.money = MC_PartsManager.Instance.loadedCash;
        }           

        MC_PartsManager.Instance.gameIsLoaded = true;
    }

    public void SaveGame()
    {
        SaveAllParts();

        // The scene load is delayed by 0.2 seconds through Invoke, which needs this object still
        // alive and the string to match LoadNextScene.
        Invoke("LoadNextScene", 0.2f);
    }

    void LoadNextScene()
    {
        string scene = SceneManager.GetActiveScene().name;
        // Any scene other than Level1 or Level2 leads back to Level1, so Level3 wraps to the
        // start.
        if (scene == "Garage_Level1")
            SceneManager.LoadScene("Garage_Level2");
        else if (scene == "Garage_Level2")
            SceneManager.LoadScene("Garage_Level3");
        else
            SceneManager.LoadScene("Garage_Level1");
    }

    void SaveAllParts()
    {
        // While a tutorial controller exists and the tutorial flag is on, the save is wiped
        // instead of written, so tutorial progress is never stored.
        if (MC_TutorialController.Instance != null && MC_PartsManager.Instance.canTutorial)
        {
            ClearData();
            return;
        }

        List<MC_Unit> units = new List<MC_Unit>();

        MC_LevelData data = null;
        if (SceneManager.GetActiveScene().name == "Garage_Level1")
            data = new MC_LevelData(1);
        if (SceneManager.GetActiveScene().name == "Garage_Level2")
            data = new MC_LevelData(2);
        if (SceneManager.GetActiveScene().name == "Garage_Level3")
            data = new MC_LevelData(3);

        data.cash = MC_PartsManager.Instance.money;
        data.stars = MC_PartsManager.Instance.stars;

        // Adds one unit per collected slot in list order. Empty slots are included with a null
        // part.
        foreach (MC_Slot slot in slots)
        {
            MC_Unit unit = new MC_Unit();
            if(slot.slottedPart != null)
            {
                unit.part = slot.slottedPart.data.name;
                unit.material = slot.slottedPart.data.materialName;
                unit.upgrade1 = slot.slottedPart.data.upgrade1;
                unit.upgrade2 = slot.slottedPart.data.upgrade2;
                unit.upgrade3 = slot.slottedPart.data.upgrade3;

                // Only the local position is stored, so it is meaningful only relative to the
                // part's parent.
                unit.posX = slot.slottedPart.transform.localPosition.x;
                unit.posY = slot.slottedPart.transform.localPosition.y;
                unit.posZ = slot.slottedPart.transform.localPosition.z;

                unit.slot = slot.slotName;
            }            
            else unit.part = null;

            units.Add(unit);
        }

        // Both arrays are fixed at 20 entries, so MC_PartsManager's unlockedSlots and slotCash
        // must each hold at least 20.
        data.unlockedSlots = new int[20];
        data.cashSlots = new int[20];
        for (int i = 0; i < data.unlockedSlots.Length; i++)
        {
            data.unlockedSlots[i] = MC_PartsManager.Instance.unlockedSlots[i];
            data.cashSlots[i] = MC_PartsManager.Instance.slotCash[i];
        }

        data.units = units;
        MC_SaveGame.NewSave(data);
    }

    /// <summary>
    /// For each slot, walks the load entries by index i, bounded by parts.Length. So loadSlots,
    /// loadPartMats, the loadUpgrade arrays and each slot's prefabTypes must be at least that long.
    /// </summary>
    void RetrieveParts(string path)
    {
        foreach (MC_Slot slot in slots)
        {
            string matName = null;
            string partName = null;

            // The heart slot always uses gold. It is set before and again after the lookups, so
            // any material found for it is overridden.
            if (slot.slotName == "HeartSlot0") matName = "gold";

            for (int i = 0; i < parts.Length; i++)
            {
                if (slot.slotName == MC_PartsManager.Instance.loadSlots[i])
                {
                    for (int j = 0; j < MC_PartsManager.Instance.materials.Length; j++)
                    {
                        // The saved material entry is matched against each material's name to get
                        // its matName; the last match wins.
                        if (MC_PartsManager.Instance.loadPartMats[i] == MC_PartsManager.Instance.materials[j].name)
                            matName = MC_PartsManager.Instance.materials[j].matName;
                    }
                }

                for (int j = 0; j < parts.Length; j++)
                {
                    // partName ends as the last prefab whose name equals this slot's prefab type
                    // at index i.
                    if (slot.prefabTypes[i] == parts[j].name)
                    {
                        partName = parts[j].name;
                    }
                }

                if (slot.slotName == "HeartSlot0") matName = "gold";

                if (slot.slotName == MC_PartsManager.Instance.loadSlots[i])
                {
                    // slottedPart is read right after this call, so the call must leave a part in
                    // the slot.
                    slot.RemovePart(partName, matName);

                    slot.slottedPart.data.upgrade1 = MC_PartsManager.Instance.loadUpgrade1[i];
                    slot.slottedPart.data.upgrade2 = MC_PartsManager.Instance.loadUpgrade2[i];
                    slot.slottedPart.data.upgrade3 = MC_PartsManager.Instance.loadUpgrade3[i];
                }
            }
        }

        // Copies the saved unlock flags and slot cash, so the load arrays must be at least as long
        // as unlockedSlots.
        for (int i = 0; i < MC_PartsManager.Instance.unlockedSlots.Length; i++)
        {
            MC_PartsManager.Instance.unlockedSlots[i] = MC_PartsManager.Instance.loadUnlockedSlots[i];
            MC_PartsManager.Instance.slotCash[i] = MC_PartsManager.Instance.loadCashSlots[i];
        }

        MC_PartsManager.Instance.money = MC_PartsManager.loadMoney;
        MC_PartsManager.Instance.stars = MC_PartsManager.loadStars;
    }

    void ClearData()
    {
        MC_SaveGame.NewSave(null);
    }
}
