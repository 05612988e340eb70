/*
 * Reads one measured value as an int, double, float or string.
 */
using System.Drawing.Drawing2D;

internal interface IMeasurable
{
    int GetIntValue();

    double GetDoubleValue();

    float GetFloatValue();

    string GetStringValue();
}
