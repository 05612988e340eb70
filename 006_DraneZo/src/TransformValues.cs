/// <summary>
/// Mutable reference type holding fifteen internal float fields and nothing else, so instances are
/// shared, not copied, when passed around.
/// </summary>
internal sealed class TransformValues
{
	internal float Weight1;

	internal float Weight2;

	internal float Weight3;

	internal float Weight4;

	internal float Weight5;

	internal float Weight6;

	internal float Weight7;

	internal float Weight8;

	internal float Weight9;

	internal float Weight10;

	internal float Weight11;

	internal float Weight12;

	internal float Weight13;

	internal float Weight14;

	internal float Weight15;
}
