/// <summary>
/// Builds the child reader array for this node from the items of dxex, one slot per item in the
/// same order. An item with id 2 must be an ElementCollection3; it becomes a GroupMatcher that
/// shares dxex, dxey and the feature lookup passed to the constructor. An item with id 2 of another
/// type throws BindingException. An item with any other id throws Table2, so one bad item fails the
/// whole build.
/// </summary>
internal sealed class ChildArrayBuilder : NodeMatcher
{
    private IFeatureLookup featureLookup;

    internal ChildArrayBuilder(OffsetSegment segment, FontTableKind kind, IFeatureLookup lookup, int index)
        : base(segment, kind, index)
    {
        featureLookup = lookup;
    }

    protected override void EnsureChildren()
    {
        children = new ITokenReader[dxex.GetItems().Count];
        for (int i = 0; i < dxex.GetItems().Count; i++)
        {
            if (dxex.GetItems()[i].GetId() == 2)
            {
                ElementCollection3 collection = dxex.GetItems()[i] as ElementCollection3;
                if (collection == null)
                {
                    throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), dxex.GetKind()));
                }
                children[i] = new GroupMatcher(collection, dxex, dxey, featureLookup);
            }
            else
            {
                throw new Table2(string.Format(StringDecoder2.GetString(1580479884), dxex.GetKind(), dxex.GetItems()[i].GetId()));
            }
        }
    }
}
