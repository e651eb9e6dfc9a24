/*
 * Angle from one point to another in degrees, 0 up to but under 360.
 */
using UnityEngine;

public static class GameHelper
{
    public static float GetAngleVector(Vector2 from, Vector2 to)
    {
        var angle = Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
        return angle < 0 ? angle + 360 : angle;
    }
}
