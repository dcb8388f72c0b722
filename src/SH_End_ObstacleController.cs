/*
 * On Start, passes the current movSpeed and the start colour to every listed obstacle flagged
 * isLevelEnd, so each one sets its multiplier text and tile colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class SH_End_ObstacleController : MonoBehaviour
{
    public List<SH_Obstacle> endObstacles;
    private float multStartIndex;
    private float multEndIndex;
    public Color endTileStartClr;
    public Color endTileEndClr;

    private void Start()
    {
        UpdateObstacles();
    }
    private void UpdateObstacles()
    {
        for (int i = 0; i < endObstacles.Count; i++)
        {
            SH_Obstacle obstacle = endObstacles[i];
            if(obstacle.isLevelEnd)
                obstacle.UpdateEndTile(Speed.Instance.movSpeed, endTileStartClr);
        }
    }
}
