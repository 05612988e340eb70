/// <summary>
/// Text node whose constructor passes a short 10, a table string and a fixed integer to its base.
/// </summary>
internal sealed class ShapeRecord3 : TextNodeBase {
    public ShapeRecord3() : base((short)10, StringTable.GetString2(-231465248), 16489) {
    }
}
