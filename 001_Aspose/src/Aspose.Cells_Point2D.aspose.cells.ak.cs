/// <summary>
/// Mutable X/Y pair. ReadPoint starts at (0,0), calls bqzm, then reads tokens until kind 0, taking
/// kind 1 as X and kind 2 as Y and passing any other token's payload to bqyq.
/// </summary>
internal sealed class Point2D
{
	internal double X;

	internal double Y;

	internal Point2D(double x, double y)
	{
		X = x;
		Y = y;
	}

	internal static Point2D ReadPoint(RecordReader4 reader)
	{
		Point2D point = new Point2D(0.0, 0.0);
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return point;
			case 1:
				point.X = reader.bqyu();
				continue;
			case 2:
				point.Y = reader.bqyu();
				continue;
			}
			reader.bqyq(token.Payload);
		}
	}
}
