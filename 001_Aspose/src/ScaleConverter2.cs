/*
 * Maps values to integer indices by multiplying by a fixed scale, and back by dividing.
 */
using Aspose.Cells;

internal sealed class ScaleConverter2 : ConverterBase
{
    private readonly double scale;

    public ScaleConverter2(double c)
    {
        this.scale = c;
    }

    public int ToIndex(double c)
    {
        // The cast truncates toward zero, so with scale 10, 2.57 becomes 25 and maps back to 2.5.
        return (int)(c * this.scale);
    }

    public double ToValue(int c)
    {
        return c / this.scale;
    }

}
