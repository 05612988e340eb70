/*
 * Wraps another named element with an offset and two vectors, and renders them as text ahead of
 * the wrapped element's own text. The determinant of the two vectors is computed once in the
 * constructor and stored. Because the fields have no setters, that stored value stays valid for
 * the object's lifetime. Rendering nests: the inner element's output is placed at the end, so a
 * chain of segments renders from the outermost inward.
 */
using System.Drawing;
using System.Globalization;

internal sealed class CurveSegment : INamed
{
	private INamed inner;

	private PointF offset;

	private PointF firstVector;

	private PointF secondVector;

	private double determinant;

	public CurveSegment(INamed A_0, PointF A_1, PointF A_2, PointF A_3)
	{
		inner = A_0;
		offset = A_1;
		firstVector = A_2;
		secondVector = A_3;
		determinant = ComputeDeterminant();
	}

	/// <summary>
	/// Cross product of the two vectors. For example, first (2, 0) and second (0, 3) give 2*3 - 0*0
	/// = 6, and parallel vectors give 0.
	/// </summary>
	private double ComputeDeterminant()
	{
		return firstVector.X * secondVector.Y - firstVector.Y * secondVector.X;
	}

	public string __n82bae9c6fbde1dd25cf41f2f()
	{
		// Every number below uses this one format string and the invariant culture, so the decimal
		// separator does not depend on the machine's locale.
		string format = StringDecoder2.GetString(1580246678);
		string offsetX = StringDecoder2.GetString(1580706615) + offset.X.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580246696);
		string offsetY = StringDecoder2.GetString(1580706615) + offset.Y.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580246696);
		// The second vector is emitted Y before X, while the first vector is emitted X before Y;
		// each is followed by the determinant.
		string secondPart = StringDecoder2.GetString(1580246716) + secondVector.Y.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580246707) + secondVector.X.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580245314) + determinant.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580245330);
		string firstPart = StringDecoder2.GetString(1580706615) + firstVector.X.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580246707) + firstVector.Y.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580245314) + determinant.ToString(format, CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580245330);
		return StringDecoder2.GetString(1580246716) + offsetX + StringDecoder2.GetString(1580246716) + offsetY + StringDecoder2.GetString(1580292834) + secondPart + StringDecoder2.GetString(1580245350) + firstPart + StringDecoder2.GetString(1580706615) + inner.__n82bae9c6fbde1dd25cf41f2f() + StringDecoder2.GetString(1580706615);
	}
}
