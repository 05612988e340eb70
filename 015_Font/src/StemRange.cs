/// <summary>
/// Models a zone whose origin and initialWidth are fixed at construction, while position, width and
/// offset can change. IsInsideZone tests a value against the original span with an lsn() tolerance.
/// ClampToZone shifts a value by offset and keeps it just inside the current span by lsl().
/// </summary>
internal sealed class StemRange : FunctionBase, FontTableEntry
{
    private double origin;

    private double position;

    private double width;

    private double offset;

    private double initialWidth;

    public StemRange(double start, double size)
    {
        origin = start;
        initialWidth = size;
        position = start;
        width = size;
    }

    public double GetOrigin()
    {
        return origin;
    }

    public double GetInitialWidth()
    {
        return initialWidth;
    }

    public double GetPosition()
    {
        return position;
    }

    public void SetPosition(double value)
    {
        position = value;
    }

    public double GetOffset()
    {
        return offset;
    }

    public void SetOffset(double value)
    {
        offset = value;
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public bool IsInsideZone(double value)
    {
        if (value >= origin - Precision.lsg().lsn() && value <= origin + initialWidth + Precision.lsg().lsn())
        {
            return true;
        }
        // This branch runs when the value lies outside the forward span, and it handles a negative
        // initialWidth. For example, with origin 100 and width -20, a value of 85 fails the first
        // test. It passes here because it is not above 100 and not below 80, each bound widened by
        // lsn().
        if (!(value > origin + Precision.lsg().lsn()))
        {
            return value >= origin + initialWidth - Precision.lsg().lsn();
        }
        return false;
    }

    public double ClampToZone(double value)
    {
        double num = value + offset;
        if (width > 0.0)
        {
            if (num > position + width)
            {
                num = position + width - Precision.lsg().lsl();
            }
            else if (num < position)
            {
                num = position + Precision.lsg().lsl();
            }
        }
        else
        {
            if (num < position + width)
            {
                num = position + width + Precision.lsg().lsl();
            }
            if (num > position)
            {
                num = position - Precision.lsg().lsl();
            }
        }
        return num;
    }
}
