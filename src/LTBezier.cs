/*
 * A cubic Bezier curve with arc-length parameterization. The constructor samples the curve at
 * precision steps and stores the running chord lengths. point maps a fraction of the total length
 * back to a curve parameter, so equal steps in t move equal distances along the curve.
 */
using UnityEngine;

public class LTBezier
{
    public float length;

    private Vector3 a, aa, bb, cc;
    private float len;

    private float[] arcLengths;

    public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision)
    {
        this.a = a;
        // These are the polynomial coefficients, which let bezierPoint evaluate the curve in
        // Horner form.
        aa = -a + 3f*(b - c) + d;
        bb = 3f*(a + c) - 6f*b;
        cc = 3f*(b - a);

        // For example, a precision of 0.1 gives 10 segments and 11 cumulative lengths.
        len = 1/precision;
        arcLengths = new float[(int)len + 1];
        arcLengths[0] = 0;

        var ox = a;
        var clen = 0f;
        for (var i = 1; i <= len; i++) {
            var p = bezierPoint(i*precision);
            var dt = (ox - p).magnitude;
            clen += dt;
            arcLengths[i] = clen;
            ox = p;
        }
        length = clen;
    }

    private float map(float u)
    {
        var targetLength = u*arcLengths[(int)len];
        var low = 0;
        var high = (int)len;
        var index = 0;
        while (low < high) {
            index = low + (int)((float) (high - low)/2);
            if (arcLengths[index] < targetLength) {
                low = index + 1;
            }
            else {
                high = index;
            }
        }
        // The binary search finds the first sample at or past the target, so stepping back
        // brackets the target between index and index+1.
        if (arcLengths[index] > targetLength) index--;
        if (index < 0) index = 0;
        // This interpolates within the segment. With len 10 and a target halfway between samples 3
        // and 4, the result is 0.35.
        return (index + (targetLength - arcLengths[index])/(arcLengths[index + 1] - arcLengths[index]))/len;
    }
    
    private Vector3 bezierPoint(float t)
    {
        return ((aa*t + bb)*t + cc)*t + a;
    }

    public Vector3 point(float t)
    {
        return bezierPoint(map(t));
    }
}
