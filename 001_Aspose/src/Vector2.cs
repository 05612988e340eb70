/// <summary>
/// Mutable pair of floats; copying from null leaves both at zero.
/// </summary>
internal sealed class Vector2
{
	internal float X;

	internal float Y;

	internal Vector2()
	{
		X = 0f;
		Y = 0f;
	}

	internal Vector2(Vector2 other)
	{
		if (other != null)
		{
			X = other.X;
			Y = other.Y;
		}
	}
}
