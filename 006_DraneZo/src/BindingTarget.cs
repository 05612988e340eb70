/// <summary>
/// Computes a measurement for a point by one of two routes, picked by the mode given to the
/// constructor. The constructor stores `node.alap()` as the context. For modes 1 and 2 it also
/// fetches a block through `alau(103)` or `alat(103)`; for any other mode `inner` stays null.
/// Measure returns 0 for a null point. In modes 1 and 2 it casts `inner` to `ITimingValues` and
/// returns its slot. Otherwise it passes mode and context to the point's own method. Equality and
/// hashing use inner, mode and context together; for example, hashes 0, mode 2 and hash 0 give 31,
/// 963, then 29853.
/// </summary>
internal sealed class BindingTarget : IMeasurable2
{
    protected readonly TreeNodeBase context;

    private readonly int mode;

    private BlockValue inner;

    public BindingTarget(ParseContext node, int type)
    {
        context = node.alap();
        mode = type;
        switch (type)
        {
            case 1:
                inner = node.alau(103).__na0ba9654c4432c8d4b8ad9cf();
                break;
            case 2:
                inner = node.alat(103).__na0ba9654c4432c8d4b8ad9cf();
                break;
        }
    }

    public int GetWidth()
    {
        return 1;
    }

    public double GetRatio()
    {
        return 1.0;
    }

    public int Measure(Argument2 point)
    {
        int result = 0;
        if (point != null)
        {
            if (mode == 1 || mode == 2)
            {
                return ((ITimingValues)inner).GetSlot(point);
            }
            result = point.__ndc6ce33c9657954cd5274d17(mode, context);
        }
        return result;
    }

    public override string ToString()
    {
        return string.Empty + "/" + context?.ToString() + ":" + mode.ToString() + "/:" + inner?.ToString() + StringDecoder2.GetString(1580709332);
    }

    public BlockValue GetInner()
    {
        return inner;
    }

    public override int GetHashCode()
    {
        int num = 1;
        int num2 = 31;
        num = num2 * num + EqualityHelper.HashOf((object)inner);
        num = num2 * num + mode;
        return num2 * num + EqualityHelper.HashOf((object)context);
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        if (!(obj is BindingTarget))
        {
            return false;
        }
        BindingTarget obj2 = (BindingTarget)obj;
        if (EqualityHelper.ObjectsEqual((object)inner, (object)obj2.inner))
        {
            if (mode == obj2.mode)
            {
                return EqualityHelper.ObjectsEqual((object)context, (object)obj2.context);
            }
            return false;
        }
        return false;
    }
}
