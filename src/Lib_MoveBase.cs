/*
 * Degree-based direction helpers. getTargetAngle gives the heading from one point to another, and
 * MoveAngle steps along a heading. They are used together for walking.
 */
using UnityEngine;

/// <summary>
/// 移動の計算。角度は度で、右が0、上が90(z軸回り)
/// </summary>
public static class Lib_MoveBase
{
    public static float getTargetAngle(Vector3 from, Vector3 to)
    {
        // Atan2 gives -180 to 180. From (0,0) to (0,5) the result is 90.
        return (float)(System.Math.Atan2(to.y - from.y, to.x - from.x) * 180.0 / System.Math.PI);
    }

    /// <summary>
    /// posをangleの方向へstepだけ進めた座標。zはそのまま
    /// </summary>
    public static Vector3 MoveAngle(Vector3 pos, float angle, float step)
    {
        double rad = angle * System.Math.PI / 180.0;
        // An angle of 90 with step 10 adds 10 to y and about 0 to x.
        pos.x += (float)(System.Math.Cos(rad) * step);
        pos.y += (float)(System.Math.Sin(rad) * step);
        return pos;
    }
}
