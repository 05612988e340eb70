/// <summary>
/// Plain value struct of fourteen header fields, all 32-bit unsigned except the 16-bit Count;
/// assigning it copies every field.
/// </summary>
internal struct GlyphHeader

{

	internal uint Flags;

	internal uint Version;

	internal uint Length;

	internal uint Offset;

	internal ushort Count;

	internal uint Checksum;

	internal uint Ascent;

	internal uint Descent;

	internal uint LineGap;

	internal uint XMin;

	internal uint YMin;

	internal uint XMax;

	internal uint YMax;

	internal uint Reserved;
}
