/*
 * Component holding a toiletStars count.
 */
using UnityEngine;

public class Toilet : MonoBehaviour
{
	public int toiletStars;
}
