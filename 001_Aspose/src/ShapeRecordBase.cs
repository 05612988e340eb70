/// <summary>
/// Keeps the StyleContext owner for subclasses, which each write their own record to an
/// XmlStreamWriter.
/// </summary>
internal abstract class ShapeRecordBase
{
	protected StyleContext Owner;

	internal ShapeRecordBase(StyleContext owner)
	{
		Owner = owner;
	}

	[BoolFlag(true)]
	internal abstract void WriteRecord(XmlStreamWriter writer);
}
