/*
 * Combines a fixed color with a unit direction vector computed once from latitude and longitude in
 * degrees; the coordinate and subdivision methods return that same vector for any u, v, w.
 */
using System;

internal sealed class SphericalVertex : ColorModel2
{
	private float	latitude;
	private float	longitude;
	private float	x;
	private float	y;
	private float	z;

	public SphericalVertex(float latitude, float longitude, System.Drawing.Color color) : base(color)
	{
		this.latitude = latitude;
		this.longitude = longitude;
		// 0.017453292519943295 is pi/180. Latitude 90 with longitude 0 gives (0, 1, 0), and
		// longitude 90 gives (0, 0, 1). Since x² + y² equals cos² of longitude, the length is
		// always 1.
		this.x = (float)Math.Cos(0.017453292519943295 * latitude) * (float)Math.Cos(0.017453292519943295 * longitude);

		this.y = (float)Math.Sin(0.017453292519943295 * latitude) * (float)Math.Cos(0.017453292519943295 * longitude);
		
		this.z = (float)Math.Sin(0.017453292519943295 * longitude);
	}

	public override bool HasNormal()
	{
		return true;
	}

	public float GetLatitude()
	{
		return this.latitude;
	}

	public float GetLongitude()
	{
		return this.longitude;
	}

	public void WriteCoordinates(float u, float v, float w, float[] result)
	{
		result[0] = this.x;
		result[1] = this.y;
		result[2] = this.z;
	}

	public override float[][] Subdivide2D(float u, float v, float w, int count, float[][] source, float[][] result)
	{
		int num2;
		if (result == null)
		{
			// A new array fills every row with one shared three-element array, so changing one row
			// changes all of them.
			result = new float[count][];
			float[] c = new float[3] { this.x, this.y, this.z };
			for (int i = 0; i < count; i++)
			{
				result[i] = c;
			}
		}
		else
		{
			float num  = this.x;
			float num1 = this.y;
			float num3 = this.z;
			for (num2 = 0; num2 < count; num2++)
			{
				result[num2][0] = num;
				result[num2][1] = num1;
				result[num2][2] = num3;
			}
		}
		return result;
	}
}
