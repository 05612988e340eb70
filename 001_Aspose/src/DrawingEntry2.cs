/*
 * Derives a primary name, an alternate name and a Key string for a shape. Names stored in
 * shape.cegq are preferred. Otherwise it takes shape.Name, or builds the prefix string plus a Key
 * taken from shape ids.
 */
using Aspose.Cells.Drawing;

internal class DrawingEntry2
{
	[FieldFlag]
	internal Shape SourceShape;

	internal string PrimaryName;

	internal string AlternateName;

	internal string Key;

	internal string ExtraName;

	internal DrawingEntry2(Shape shape, bool generateName)
	{
		SourceShape = shape;
		string prefix = StringTable.xjd(-301429044);
		if (shape.cegq != null)
		{
			if (shape.cegq.byas != null)
			{
				PrimaryName = shape.cegq.byas;
				if (shape.MsoDrawingType == MsoDrawingType.OleObject)
				{
					if (shape.cegq.byat == null)
					{
						Key = EnumStringConverter.adba(EnumStringConverter.ParseTrailingDigits(PrimaryName, -1));
					}
					else
					{
						Key = EnumStringConverter.adba(EnumStringConverter.ParseTrailingDigits(shape.cegq.byat, -1));
					}
				}
			}
			if (shape.cegq.byat != null)
			{
				AlternateName = shape.cegq.byat;
			}
			// When no OLE key was set, cegx is used if it is below 1024 and differs from
			// cejb().rum().bzjg(). Otherwise ceiz() is used.
			if (Key == null)
			{
				if (shape.cegx < 1024 && shape.cegx != shape.cejb().rum().bzjg())
				{
					Key = EnumStringConverter.adba(shape.cejb().rum().bzjg());
				}
				else
				{
					Key = EnumStringConverter.adba(shape.ceiz());
				}
			}
		}
		// The fallbacks below can overwrite a Key set above.
		if (PrimaryName == null)
		{
			switch (shape.MsoDrawingType)
			{
			case MsoDrawingType.OleObject:
				Key = EnumStringConverter.adba(shape.cejb().rum().bzjg());
				PrimaryName = prefix + Key;
				break;
			case MsoDrawingType.Picture:
				PrimaryName = shape.Name;
				break;
			default:
				if (generateName)
				{
					Key = EnumStringConverter.adba(shape.cejb().rum().bzjg());
					PrimaryName = prefix + Key;
					if (shape.cehp != null)
					{
						shape.cehp.awbl = Key;
					}
				}
				else
				{
					PrimaryName = shape.Name;
				}
				break;
			}
		}
		// Pictures without a stored alternate name get a generated one, and Key is reset to match
		// it.
		if (AlternateName == null && shape.MsoDrawingType == MsoDrawingType.Picture)
		{
			Key = EnumStringConverter.adba(shape.cejb().rum().bzjg());
			AlternateName = prefix + Key;
		}
	}

	/// <summary>
	/// With generateName true, shapes that are neither OLE objects nor pictures get a generated
	/// name when none is stored.
	/// </summary>
	internal DrawingEntry2(Shape shape)
		: this(shape, generateName: true)
	{
	}
}
