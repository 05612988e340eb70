internal sealed partial class SettingsPacket : RecordBase
{
    /// <summary>
    /// Ten one-byte enum settings. Their order here matches the wire order used by ReadFields,
    /// WriteFields and ToBytes.
    /// </summary>
    private SettingsPacket.Alignment alignment;
    private SettingsPacket.Orientation2 orientation;
    private SettingsPacket.BorderStyle2 borderStyle;
    private SettingsPacket.Weight weight;
    private SettingsPacket.Justify2 justify;
    private SettingsPacket.Layout2 layout;
    private SettingsPacket.Visibility visibility;
    private SettingsPacket.Anchor anchor;
    private SettingsPacket.Density density;
    private SettingsPacket.Emphasis emphasis;
    internal SettingsPacket.Alignment GetAlignment() { return alignment; }

    internal void SetAlignment(SettingsPacket.Alignment value) { alignment = value; }

    internal SettingsPacket.Orientation2 GetOrientation() { return orientation; }

    internal void SetOrientation(SettingsPacket.Orientation2 value) { orientation = value; }

    internal SettingsPacket.BorderStyle2 GetBorderStyle() { return borderStyle; }

    internal void SetBorderStyle(SettingsPacket.BorderStyle2 value) { borderStyle = value; }

    internal SettingsPacket.Weight GetWeight() { return weight; }

    internal void SetWeight(SettingsPacket.Weight value) { weight = value; }

    internal SettingsPacket.Justify2 GetJustify() { return justify; }

    internal void SetJustify(SettingsPacket.Justify2 value) { justify = value; }

    internal SettingsPacket.Layout2 GetLayout() { return layout; }

    internal void SetLayout(SettingsPacket.Layout2 value) { layout = value; }

    internal SettingsPacket.Visibility GetVisibility() { return visibility; }

    internal void SetVisibility(SettingsPacket.Visibility value) { visibility = value; }

    internal SettingsPacket.Anchor GetAnchor() { return anchor; }

    internal void SetAnchor(SettingsPacket.Anchor value) { anchor = value; }

    internal SettingsPacket.Density GetDensity() { return density; }

    internal void SetDensity(SettingsPacket.Density value) { density = value; }

    internal SettingsPacket.Emphasis GetEmphasis() { return emphasis; }

    internal void SetEmphasis(SettingsPacket.Emphasis value) { emphasis = value; }

    /// <summary>
    /// Reads exactly ten bytes in a fixed order: alignment, orientation, border style, weight,
    /// justify, layout, visibility, anchor, density, emphasis. Any byte is cast and kept, even one
    /// that names no defined enum member. BinaryReader throws EndOfStreamException if the stream
    /// ends early. Adding a field means changing this method, WriteFields and ToBytes together, at
    /// the same position.
    /// </summary>
    protected override void ReadFields(System.IO.BinaryReader reader) { SetAlignment((SettingsPacket.Alignment)reader.ReadByte());
        SetOrientation((SettingsPacket.Orientation2)reader.ReadByte());
        SetBorderStyle((SettingsPacket.BorderStyle2)reader.ReadByte());
        SetWeight((SettingsPacket.Weight)reader.ReadByte());
        SetJustify((SettingsPacket.Justify2)reader.ReadByte());
        SetLayout((SettingsPacket.Layout2)reader.ReadByte());
        SetVisibility((SettingsPacket.Visibility)reader.ReadByte());
        SetAnchor((SettingsPacket.Anchor)reader.ReadByte());
        SetDensity((SettingsPacket.Density)reader.ReadByte());
        SetEmphasis((SettingsPacket.Emphasis)reader.ReadByte()); }

    /// <summary>
    /// Writes in the same order that ReadFields reads, so a written record reads back field for
    /// field. Each value is cast to byte, so only values from 0 to 255 come back unchanged.
    /// </summary>
    protected override void WriteFields(System.IO.BinaryWriter writer) { writer.Write((byte)GetAlignment());
writer.Write((byte)GetOrientation());
writer.Write((byte)GetBorderStyle());
writer.Write((byte)GetWeight());
writer.Write((byte)GetJustify());
writer.Write((byte)GetLayout());
writer.Write((byte)GetVisibility());
writer.Write((byte)GetAnchor());
writer.Write((byte)GetDensity());
writer.Write((byte)GetEmphasis()); }

    /// <summary>
    /// Produces the same ten bytes WriteFields would write, without a BinaryWriter. For example,
    /// alignment 1 with every other field 0 gives 1 at index 0 and zeros at indexes 1 to 9. The
    /// array length must grow if a field is added.
    /// </summary>
    internal byte[] ToBytes() { byte[] bytes = new byte[10];
bytes[0] = (byte)GetAlignment();
bytes[1] = (byte)GetOrientation();
bytes[2] = (byte)GetBorderStyle();
bytes[3] = (byte)GetWeight();
bytes[4] = (byte)GetJustify();
bytes[5] = (byte)GetLayout();
bytes[6] = (byte)GetVisibility();
bytes[7] = (byte)GetAnchor();
bytes[8] = (byte)GetDensity();
bytes[9] = (byte)GetEmphasis();
return bytes; }

    /// <summary>
    /// Sets every field to its enum's zero value, which is also the state a new instance already
    /// has. These calls are in a different order from the wire order, which does not matter because
    /// each setter touches only its own field.
    /// </summary>
    internal static SettingsPacket CreateDefault() { SettingsPacket packet = new SettingsPacket();
        packet.SetVisibility(default(SettingsPacket.Visibility));
        packet.SetJustify(default(SettingsPacket.Justify2));
        packet.SetAlignment(default(SettingsPacket.Alignment));
        packet.SetEmphasis(default(SettingsPacket.Emphasis));
        packet.SetAnchor(default(SettingsPacket.Anchor));
        packet.SetDensity(default(SettingsPacket.Density));
        packet.SetWeight(default(SettingsPacket.Weight));
        packet.SetOrientation(default(SettingsPacket.Orientation2));
        packet.SetLayout(default(SettingsPacket.Layout2));
        packet.SetBorderStyle(default(SettingsPacket.BorderStyle2));
        return packet; }
}
