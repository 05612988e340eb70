internal struct AngleConverter2
{
	internal static double ToRadians(double degrees)
	{
		// The factor is pi/180: 180 degrees gives pi.
		return 0.017453292519943295 * degrees;
	}

	internal static double ToDegrees(double radians)
	{
		// pi radians gives 180 degrees.
		return 180d * radians / 3.141592653589793;
	}
}
