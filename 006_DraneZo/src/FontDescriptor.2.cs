/// <summary>
/// Pairs a font factory with an integer kind, and ToString renders both, reading the kind as an FO
/// table element to pick a label. GetCached creates one shared instance on first use, from
/// FontFactory.getInstance() with kind 75, and returns that same object on every later call.
/// GetFont and GetKind return the two constructor values unchanged.
/// </summary>
internal sealed class FontDescriptor
{
    private static FontDescriptor instance;
    private FontFactory.Font2 dataDocumentFactory;
    private int factoryId;

    public FontDescriptor(FontFactory.Font2 dataDocumentFactory, int factoryId)
    {
        this.dataDocumentFactory = dataDocumentFactory;
        this.factoryId = factoryId;
    }

    internal static FontDescriptor GetCached()
    {
        if (instance == null)
        {
            // The factory is fetched only on the first call, so the instance keeps that factory
            // from then on.
            instance = new FontDescriptor(FontFactory.getInstance(), 75);
        }
        return instance;
    }

    public FontFactory.Font2 GetFont()
    {
        return dataDocumentFactory;
    }

    public int GetKind()
    {
        return factoryId;
    }

    public override string ToString()
    {
        string factory = string.Empty;
        // The two caption kinds and any kind not listed leave factory as an empty string, so the
        // label part of ToString is empty.
        switch ((FoElementKind)factoryId)
        {
            case FoElementKind.FO_TABLE:
                factory = StringTable.Get(-566561340);
                break;
            case FoElementKind.FO_TABLE_COLUMN:
                factory = StringTable.Get(-566613267);
                break;
            case FoElementKind.FO_TABLE_HEADER:
                factory = StringTable.Get(-566561336);
                break;
            case FoElementKind.FO_TABLE_FOOTER:
                factory = StringTable.Get(-566588414);
                break;
            case FoElementKind.FO_TABLE_BODY:
                factory = StringTable.Get(-566561317);
                break;
            case FoElementKind.FO_TABLE_ROW:
                factory = StringTable.Get(-566560483);
                break;
            case FoElementKind.FO_TABLE_CELL:
                factory = StringTable.Get(-566561277);
                break;
            case FoElementKind.FO_TABLE_AND_CAPTION:
                break;
            case FoElementKind.FO_TABLE_CAPTION:
                break;
        }
        // A null factory adds nothing to the string.
        return StringTable.Get(-566604821) + dataDocumentFactory?.ToString() + StringTable.Get(-566603665) + factory + StringTable.Get(-566605605);
    }
}
