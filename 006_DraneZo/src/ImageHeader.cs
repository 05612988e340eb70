/// <summary>
/// Plain data holder with twelve public unsigned integer fields, all starting at zero. It also has
/// an array of DecoderState items that stays null until something assigns it.
/// </summary>
internal sealed class ImageHeader
{
    public uint Version = 0u;

    public uint Flags = 0u;

    public uint Length = 0u;

    public uint Width = 0u;

    public uint Height = 0u;

    public uint Depth = 0u;

    public uint Stride = 0u;

    public uint Offset = 0u;

    public uint Alignment = 0u;

    public uint Checksum = 0u;

    public uint Reserved = 0u;

    public uint Padding = 0u;

    public DecoderState[] Items;
}
