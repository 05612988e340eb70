/// <summary>
/// Base for operand values. Subclasses must report a kind and may override the defaults: number
/// 0.0, error code -1024, type code 0, not empty, and a null string and value. GetText maps the
/// type code through AlignmentCode.ler, IsSameAs compares kinds only, and CopyFrom does nothing.
/// </summary>
internal abstract class Operand2
{
    internal abstract ValueKind7 GetKind();

    protected Operand2()
    {
    }

    internal virtual double GetNumber()
    {
        return 0.0;
    }

    internal virtual int GetErrorCode()
    {
        return -1024;
    }

    internal virtual byte GetTypeCode()
    {
        return 0;
    }

    internal string GetText()
    {
        return AlignmentCode.ler(GetTypeCode());
    }

    internal virtual bool IsEmpty()
    {
        return false;
    }

    internal virtual string GetStringValue()
    {
        return null;
    }

    internal virtual object GetValue(bool asObject)
    {
        return null;
    }

    internal virtual bool IsSameAs(Operand2 other)
    {
        if (GetKind() != other.GetKind())
        {
            return false;
        }

        return true;
    }

    internal virtual void CopyFrom(Operand2 other)
    {
    }
}
