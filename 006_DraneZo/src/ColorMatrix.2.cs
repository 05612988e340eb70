/// <summary>
/// Sealed class holding fifteen internal float fields whose names follow a three-row, five-column
/// pattern; it defines no behavior, so every reader or writer of these values sets and reads the
/// fields directly.
/// </summary>
internal sealed class ColorMatrix
{
	internal float M11;
	internal float M12;
	internal float M13;
	internal float M14;
	internal float M15;
	internal float M21;
	internal float M22;
	internal float M23;
	internal float M24;
	internal float M25;
	internal float M31;
	internal float M32;
	internal float M33;
	internal float M34;
	internal float M35;
}
