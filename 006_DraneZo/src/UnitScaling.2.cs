/*
 * Converts single values, points and rectangles between logical and device units through Measure,
 * narrowing each result to float. Rectangles are converted edge by edge and rebuilt with FromLTRB.
 * Their width and height are therefore the converted right minus left and bottom minus top, not
 * sizes converted on their own.
 */
using System.Drawing;

internal static class UnitScaling
{
    public static float ToDeviceUnits(float value)
    {
        // The cast to float narrows whatever ConvertTo returns.
        return (float)Measure.FromLogical(value).ConvertTo(Unit.Device);
    }

    public static float ToLogicalUnits(float value)
    {
        return (float)Measure.FromDevice(value).ConvertTo(Unit.Logical);
    }

    public static RectangleF ToDeviceUnits(RectangleF rect)
    {
        // Converting all four edges keeps the rectangle's position and extent consistent under the
        // same scaling.
        return RectangleF.FromLTRB(
            (float)Measure.FromLogical(rect.Left).ConvertTo(Unit.Device),
            (float)Measure.FromLogical(rect.Top).ConvertTo(Unit.Device),
            (float)Measure.FromLogical(rect.Right).ConvertTo(Unit.Device),
            (float)Measure.FromLogical(rect.Bottom).ConvertTo(Unit.Device));
    }

    public static PointF ToDeviceUnits(PointF point)
    {
        return new PointF(
            (float)Measure.FromLogical(point.X).ConvertTo(Unit.Device),
            (float)Measure.FromLogical(point.Y).ConvertTo(Unit.Device));
    }

    public static RectangleF ToLogicalUnits(RectangleF rect)
    {
        return RectangleF.FromLTRB(
            (float)Measure.FromDevice(rect.Left).ConvertTo(Unit.Logical),
            (float)Measure.FromDevice(rect.Top).ConvertTo(Unit.Logical),
            (float)Measure.FromDevice(rect.Right).ConvertTo(Unit.Logical),
            (float)Measure.FromDevice(rect.Bottom).ConvertTo(Unit.Logical));
    }
}
