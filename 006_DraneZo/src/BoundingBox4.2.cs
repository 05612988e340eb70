/*
 * Holds four signed 64-bit edge values as a record and serializes them through the base class's
 * read and write hooks. Both hooks use the order left, top, right, bottom rather than the field
 * order, so any change to one sequence must be made to the other as well.
 */
using System.IO;

internal sealed class BoundingBox4 : RecordBase
{
	private long bottom;

	private long top;

	private long right;

	private long left;

	internal long GetBottom()
	{
		return bottom;
	}

	internal void SetBottom(long value)
	{
		bottom = value;
	}

	internal long GetTop()
	{
		return top;
	}

	internal void SetTop(long value)
	{
		top = value;
	}

	internal long GetRight()
	{
		return right;
	}

	internal void SetRight(long value)
	{
		right = value;
	}

	internal long GetLeft()
	{
		return left;
	}

	internal void SetLeft(long value)
	{
		left = value;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		SetLeft(BinaryHelper.dyue(reader));
		SetTop(BinaryHelper.dyue(reader));
		SetRight(BinaryHelper.dyue(reader));
		SetBottom(BinaryHelper.dyue(reader));
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		BinaryHelper.dyuh(writer, GetLeft());
		BinaryHelper.dyuh(writer, GetTop());
		BinaryHelper.dyuh(writer, GetRight());
		BinaryHelper.dyuh(writer, GetBottom());
	}
}
