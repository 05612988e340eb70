/// <summary>
/// Writes a property value through the state's writer. It writes the value's own colour if it has
/// one. Otherwise, when the IndexedColor key is present, it writes the palette colour for the
/// value's index. Failing both, it writes the index as an integer.
/// </summary>
internal sealed class FieldValueWriter : GuardedOperation
{
    protected override void Execute()
    {
        PropertyValue2 value = GetContext() as PropertyValue2;
        if (value.HasColor())
        {
            GetState().GetWriter().WriteColor(value.GetColor());
            return;
        }
        if (GetState().HasKey(EntryKey.IndexedColor))
        {
            GetState().GetWriter().WriteColor(PaletteColors.GetColor(value.GetIndex()));
            return;
        }
        GetState().GetWriter().WriteInteger(value.GetIndex());
    }
}
