/// <summary>
/// Builds the child readers for a FlagSettingRule, one per item in dxex's list, choosing the reader
/// type by item id and passing along the IFeatureLookup given at construction.
/// </summary>
internal sealed class ItemBuilder : FlagSettingRule
{
    private IFeatureLookup fresId;

    internal ItemBuilder(RecordBase3 opMgr, FontTableKind opArgs, IFeatureLookup fresId, int port) : base(opMgr, opArgs, port)
    {
        this.fresId = fresId;
    }

    protected override void EnsureChildren()
    {
        // The array matches the item list in size, so child slots line up with item positions.
        children = new ITokenReader[dxex.GetItems().Count];
        for (int num = 0; num < dxex.GetItems().Count; num++)
        {
            // Id 2 must be an ItemCollection14 and id 3 a ComponentContainer; a wrong type throws
            // BindingException naming dxex's kind.
            switch (dxex.GetItems()[num].GetId())
            {
                case 2:
                    {
                        ItemCollection14 kdVar = dxex.GetItems()[num] as ItemCollection14;
                        if (kdVar == null)
                        {
                            throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), dxex.GetKind()));
                        }

                        children[num] = new hod(kdVar, dxex, dxey, fresId);
                        continue;
                    }
                case 3:
                    {
                        ComponentContainer xkyVar = dxex.GetItems()[num] as ComponentContainer;
                        if (xkyVar == null)
                        {
                            throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), dxex.GetKind()));
                        }

                        children[num] = new ito(xkyVar, dxex, dxey, fresId);
                        continue;
                    }
            }

            // Reached only for ids other than 2 and 3, since both cases continue; the exception
            // reports the kind and the id.
            throw new Table2(string.Format(StringDecoder2.GetString(1580479884), dxex.GetKind(),
                dxex.GetItems()[num].GetId()));
        }
    }
}
