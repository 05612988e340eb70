/// <summary>
/// Plain mutable struct of fourteen unsigned fields, thirteen uint plus a ushort Depth, covering
/// position, size, layout, checksum, version and flags; assigning it copies every field.
/// </summary>
internal struct BitmapHeader
{
	internal uint Left;

	internal uint Top;

	internal uint Width;

	internal uint Height;

	internal ushort Depth;

	internal uint Count;

	internal uint Offset;

	internal uint Size;

	internal uint Stride;

	internal uint Length;

	internal uint Index;

	internal uint Checksum;

	internal uint Version;

	internal uint Flags;
}
