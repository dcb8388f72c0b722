/*
 * Holds a sector's numbering, perfect-sector count and Toilet reference, with getters for both
 * sector numbers.
 */
using UnityEngine;

public class LevelEnvironment : MonoBehaviour
{
	public int sectorNumber;

	public int sectorNumberInLevel;

	public int numberOfSectorsInLevel;

	public int perfectSectors;

	public Toilet toilet;

	public int GetSectorNumber()
	{
		return sectorNumber;
	}

	public int GetSectorNumberInLevel()
	{
		return sectorNumberInLevel;
	}
}
