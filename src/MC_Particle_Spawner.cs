using UnityEngine;

public class MC_Particle_Spawner : MonoBehaviour
{
    public static MC_Particle_Spawner Instance { get; private set; }

    /// <summary>
    /// One effect per part type, indexed by MC_Part.MC_PartType.
    /// </summary>
    public GameObject[] particleLevels;

    private void Awake()
    {
        Instance = this;
    }

    public void RemoveParticleLevel(MC_Part.MC_PartType type)
    {
        particleLevels[(int)type].SetActive(false);
    }
}
