/*
 * Blends two colours channel by channel. Each colour is first multiplied by its own alpha, then
 * each channel pair goes through BlendChannel with both alphas. The result alpha is the union a1 +
 * a2 - a1*a2, so 0.5 and 0.5 give 0.75. The float and Vector4 overloads compute the same values;
 * the Vector4 overload reads alpha from W.
 */
using System;
using System.Numerics;

internal sealed class ColorBlendOperation : TransformBase
{
    public override void Transform(float firstRed, float firstGreen, float firstBlue, float firstAlpha, float secondRed, float secondGreen, float secondBlue, float secondAlpha, out float red, out float green, out float blue, out float alpha)
    {
        Func<float, float, float> blend = (first, second) => BlendChannel(first, second, firstAlpha, secondAlpha);
        red = blend(firstRed * firstAlpha, secondRed * secondAlpha);
        green = blend(firstGreen * firstAlpha, secondGreen * secondAlpha);
        blue = blend(firstBlue * firstAlpha, secondBlue * secondAlpha);
        alpha = firstAlpha + secondAlpha - firstAlpha * secondAlpha;
    }

    public override Vector4 Transform(Vector4 first, Vector4 second)
    {
        float firstAlpha = first.W;
        float secondAlpha = second.W;
        Func<float, float, float> blend = (x, y) => BlendChannel(x, y, firstAlpha, secondAlpha);
        Vector3 firstColor = new Vector3(first.X, first.Y, first.Z) * firstAlpha;
        Vector3 secondColor = new Vector3(second.X, second.Y, second.Z) * secondAlpha;
        float red = blend(firstColor.X, secondColor.X);
        float green = blend(firstColor.Y, secondColor.Y);
        float blue = blend(firstColor.Z, secondColor.Z);
        return new Vector4(red, green, blue, firstAlpha + secondAlpha - firstAlpha * secondAlpha);
    }

    private static float BlendChannel(float first, float second, float firstAlpha, float secondAlpha)
    {
        // ratio undoes the alpha multiplication of the second channel. One of three formulas is
        // picked: first by whether the first channel is at most half its alpha, then by whether
        // the second channel is at most a quarter of its alpha.
        float ratio = second / secondAlpha;
        if (2f * first <= firstAlpha)
        {
            return second * (firstAlpha + (2f * first - firstAlpha) * (1f - ratio)) + first * (1f - secondAlpha) + second * (1f - firstAlpha);
        }
        if (2f * first > firstAlpha && 4f * second <= secondAlpha)
        {
            return secondAlpha * (2f * first - firstAlpha) * (16f * ratio * ratio * ratio - 12f * ratio * ratio - 3f * ratio) + first - first * secondAlpha + second;
        }
        if (2f * first > firstAlpha && 4f * second > secondAlpha)
        {
            return secondAlpha * (2f * first - firstAlpha) * ((float)Math.Pow(ratio, 0.5) - ratio) + first - first * secondAlpha + second;
        }
        // Reached only when an operand is NaN, since for finite floats one of the three conditions
        // above always holds.
        return 1f;
    }
}
