using Aspose.Diagram.Saving;

/// <summary>
/// Text record fixed to kind 1 and code 0x4056.
/// </summary>
internal sealed class ShapeRecord4 : TextNodeBase

{
    public ShapeRecord4()
        : base(1, StringTable.GetString2(-231447724), 0x4056)
    {
    }
}
