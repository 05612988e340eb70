/// <summary>
/// A render command with one FontSource2 argument: it takes an item from the context, converts it
/// with __n87e11ad5eb62e60e9773558d, and hands the result back through the same call FontLoader
/// uses to pass numbers to the context.
/// </summary>
[System.Serializable]
internal sealed class ValueConversionCommand : wnn
{
    private bool initialized;
    public ValueConversionCommand()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetTypeName()
    {
        return StringTable2.ezih(937197486);
    }

    private void InitializeTypes()
    {
        exqv = new System.Type[] { typeof(FontSource2) };
    }

    public override bool ReadItem(RenderContext2 context)
    {
        FontSource2 item = context.__na7f308d585498c9ca69bee64();
        context.__n3571f72049776f893f95dcc1(item.__n87e11ad5eb62e60e9773558d());
        return true;
    }
}
