/*
 * Maps Euler angles of 270 or more into the negative range: for example, 300 becomes -60 and 200
 * stays 200.
 */
using System;
using UnityEngine;

public class EulerToNegative : MonoBehaviour
{
	public static float Convert(float _angle)
	{
		if (!(_angle >= 270f))
		{
			return _angle;
		}
		return _angle - 360f;
	}
}
