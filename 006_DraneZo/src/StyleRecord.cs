/// <summary>
/// Field record holding two remap tables, a source reference, a target reference and an index. Each
/// getter returns its field as stored, which is null or zero until set. The setters are private, so
/// from outside the class these values are read-only. GetLabel returns a fixed looked-up string.
/// </summary>
internal sealed class StyleRecord : FieldBase
{
    private RemapTable firstOwner;
    private RemapTable secondOwner;
    private SourceReference source;
    private TargetReference target;
    private int index;

    internal RemapTable GetFirstOwner()
    {
        return firstOwner;
    }

    private void SetFirstOwner(RemapTable value)
    {
        firstOwner = value;
    }

    internal RemapTable GetSecondOwner()
    {
        return secondOwner;
    }

    private void SetSecondOwner(RemapTable value)
    {
        secondOwner = value;
    }

    internal SourceReference GetSource()
    {
        return source;
    }

    private void SetSource(SourceReference value)
    {
        source = value;
    }

    internal TargetReference GetTarget()
    {
        return target;
    }

    private void SetTarget(TargetReference value)
    {
        target = value;
    }

    internal override string GetLabel()
    {
        return StringTable5.Lookup(-844789585);
    }

    internal int GetIndex()
    {
        return index;
    }

    private void SetIndex(int value)
    {
        index = value;
    }
}
