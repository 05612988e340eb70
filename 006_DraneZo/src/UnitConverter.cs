/*
 * Converts lengths between two unit systems. ToDeviceUnits wraps each value with
 * Measurement.CreateHzmSeventh and converts it to TagKind.Option14; ToLogicalUnits uses
 * CreateHzmSixth and Option15. Each double result is narrowed to float.
 */
using System.Drawing;

internal static class UnitConverter
{
    public static float ToDeviceUnits(float value)
    {
        return (float)Measurement.CreateHzmSeventh(value).ConvertTo(TagKind.Option14);
    }

    public static float ToLogicalUnits(float value)
    {
        return (float)Measurement.CreateHzmSixth(value).ConvertTo(TagKind.Option15);
    }

    public static RectangleF ToDeviceUnits(RectangleF rectangle)
    {
        // The four edges are converted one by one and the rectangle is rebuilt with FromLTRB, so
        // width and height come out as the differences of the converted edges.
        return RectangleF.FromLTRB(
            (float)Measurement.CreateHzmSeventh(rectangle.Left).ConvertTo(TagKind.Option14),
            (float)Measurement.CreateHzmSeventh(rectangle.Top).ConvertTo(TagKind.Option14),
            (float)Measurement.CreateHzmSeventh(rectangle.Right).ConvertTo(TagKind.Option14),
            (float)Measurement.CreateHzmSeventh(rectangle.Bottom).ConvertTo(TagKind.Option14)
        );
    }

    public static PointF ToDeviceUnits(PointF pos)
    {
        // X and Y are converted separately, using the same rule as single values.
        return new PointF(
            (float)Measurement.CreateHzmSeventh(pos.X).ConvertTo(TagKind.Option14),
            (float)Measurement.CreateHzmSeventh(pos.Y).ConvertTo(TagKind.Option14)
        );
    }

    public static RectangleF ToLogicalUnits(RectangleF rectangle)
    {
        return RectangleF.FromLTRB(
            (float)Measurement.CreateHzmSixth(rectangle.Left).ConvertTo(TagKind.Option15),
            (float)Measurement.CreateHzmSixth(rectangle.Top).ConvertTo(TagKind.Option15),
            (float)Measurement.CreateHzmSixth(rectangle.Right).ConvertTo(TagKind.Option15),
            (float)Measurement.CreateHzmSixth(rectangle.Bottom).ConvertTo(TagKind.Option15)
        );
    }
}
