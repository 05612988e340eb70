using System.Runtime.CompilerServices;

internal sealed partial class LinePoint : ColorSpaceBase
{
	// Doc: Private data member.
	private float[] values;

	public LinePoint(float[] values)
	{
		this.values = values;
	}

	// Doc: Checks whether the first and the last points coincide.
	// Returns: True if the first and the last points coincide.
	public bool IsClosedSegment()
	{
		if (values[0] == values[values.Length - 2] && values[1] == values[values.Length - 1])
		{
			return true;
		}
		return false;
	}

	// Doc: Gets the start point.
	[SpecialName]
	public override float[] GetWhitePoint()
	{
		float[] array = new float[2];
		array[0] = values[0];
		array[1] = values[1];
		return array;
	}

	// Doc: Gets the end point.
	[SpecialName]
	public override float[] GetBlackPoint()
	{
		float[] array = new float[2];
		array[0] = values[values.Length - 2];
		array[1] = values[values.Length - 1];
		return array;
	}

	// Doc: Gets the coordinates array.
	// Returns: The coordinates array.
	public float[] GetValues()
	{
		return values;
	}

	// Doc: Sets the coordinates array.
	// Param: coordinates: Value to set.
	public void SetValues(float[] coordinates)
	{
		values = coordinates;
	}

	// Doc: Clone the current object.
	// Returns: Cloned object.
	public override object __n15eae6abd7c1468d12e61d5d()
	{
		LinePoint obj = new LinePoint();
		obj.values = new float[values.Length];
		values.CopyTo(obj.values, 0);
		obj.__ne95ee3e5fefe0ef4f98a4483((RenderSettings6)__nd22e35a8c575518155e9dd18().Clone());
		return obj;
	}
}
