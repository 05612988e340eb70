/// <summary>
/// Pairs an attribute set with an integer object kind and renders both as text. A shared instance,
/// built on first request, holds default attributes and kind 75. ToString casts the kind to
/// FoObjectType and looks up a display name for each table part, leaving the name empty for caption
/// kinds and for any unlisted kind.
/// </summary>
internal sealed class FoTableDescriptor
{
    private static FoTableDescriptor instance;
    private FoAttributes.AttributeSet settings;
    private int kind;

    public FoTableDescriptor(FoAttributes.AttributeSet settings, int kind)
    {
        this.settings = settings;
        this.kind = kind;
    }

    /// <summary>
    /// The first call builds the shared instance; each later call returns that same object.
    /// </summary>
    internal static FoTableDescriptor GetInstance()
    {
        if (instance == null)
        {
            instance = new FoTableDescriptor(FoAttributes.CreateDefault(), 75);
        }
        return instance;
    }

    public FoAttributes.AttributeSet GetSettings()
    {
        return settings;
    }

    public int GetKind()
    {
        return kind;
    }

    public override string ToString()
    {
        // Stays empty for FO_TABLE_AND_CAPTION, FO_TABLE_CAPTION and any value without a case, so
        // the output then carries no name between its separators.
        string name = string.Empty;
        switch ((FoObjectType)kind)
        {
            case FoObjectType.FO_TABLE:
                name = StringTable.GetString(391555051);
                break;
            case FoObjectType.FO_TABLE_COLUMN:
                name = StringTable.GetString(391544576);
                break;
            case FoObjectType.FO_TABLE_HEADER:
                name = StringTable.GetString(391555047);
                break;
            case FoObjectType.FO_TABLE_FOOTER:
                name = StringTable.GetString(391568941);
                break;
            case FoObjectType.FO_TABLE_BODY:
                name = StringTable.GetString(391554570);
                break;
            case FoObjectType.FO_TABLE_ROW:
                name = StringTable.GetString(391555888);
                break;
            case FoObjectType.FO_TABLE_CELL:
                name = StringTable.GetString(391554082);
                break;
            case FoObjectType.FO_TABLE_AND_CAPTION:
                break;
            case FoObjectType.FO_TABLE_CAPTION:
                break;
        }
        // A null settings adds nothing here, since settings?.ToString() yields null and
        // concatenation treats null as empty.
        return StringTable.GetString(391518210) + settings?.ToString() + StringTable.GetString(391512426) + name + StringTable.GetString(391518962);
    }
}
