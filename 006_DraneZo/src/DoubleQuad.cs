using System;

internal struct DoubleQuad
{
	// Doc: First of four values.
	private double x;

	// Doc: Second of four values.
	private double y;

	// Doc: Third of four values.
	private double z;

	// Doc: Fourth of four values.
	private double w;

	// Doc: Constructor initializing the four values.
	// Param: x: First value.
	// Param: y: Second value.
	// Param: z: Third value.
	// Param: w: Fourth value.
	public DoubleQuad(double x, double y, double z, double w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	// Doc: Returns one of the four values.
	// Param: index: Index of the value to return: 0 for x, 1 for y, 2 for z, 3 for w.
	public double this[int index]
	{
		get
		{
			switch (index)
			{
			case 0:
				return x;
			case 1:
				return y;
			case 2:
				return z;
			case 3:
				return w;
			default:
				throw new IndexOutOfRangeException();
			}
		}
		set
		{
			switch (index)
			{
			case 0:
				x = value;
				break;
			case 1:
				y = value;
				break;
			case 2:
				z = value;
				break;
			case 3:
				w = value;
				break;
			default:
				throw new IndexOutOfRangeException();
			}
		}
	}
}
