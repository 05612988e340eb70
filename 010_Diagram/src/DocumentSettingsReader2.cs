/// <summary>
/// Fills a DocumentSettings object from the binary record held by the context's reader. Fixed
/// offsets give the top page, the default styles, and the glue, snap and protection settings. A
/// count byte at 132 says how many 8-byte snap angles follow from offset 52.
/// </summary>
internal sealed class DocumentSettingsReader2 : ExecutableStep
{
	private Aspose.Diagram.DocumentSettings settings;
	public DocumentSettingsReader2(Aspose.Diagram.DocumentSettings e, RecordNode f) : base(e.adnl(), f)
	{
		settings = e;
	}
	protected override void Execute2()
	{
		byte[] data = GetContext().GetReader().oip();
		settings.TopPage = BinaryConverter.ReadInt32(data, 12);
		settings.DefaultTextStyle = BinaryConverter.ReadInt32(data, 24);
		settings.DefaultLineStyle = BinaryConverter.ReadInt32(data, 28);
		settings.DefaultFillStyle = BinaryConverter.ReadInt32(data, 32);
		settings.DefaultGuideStyle = BinaryConverter.ReadInt32(data, 36);
		settings.GlueSettings = (Aspose.Diagram.GlueSettings)BinaryConverter.ReadInt32(data, 40);
		// The mask 1048511 is 0xFFFBF, so it keeps only the low 20 bits and clears bit 6 (value
		// 64).
		settings.SnapSettings = (Aspose.Diagram.SnapSettings)(BinaryConverter.ReadInt32(data, 44) & 1048511);
		settings.SnapExtensions = (Aspose.Diagram.SnapExtensions)BinaryConverter.ReadInt32(data, 48);
		settings.DynamicGridEnabled = BinaryConverter.ReadBool(data, 133);
		settings.ProtectStyles = BinaryConverter.ReadBool(data, 144);
		settings.ProtectShapes = BinaryConverter.ReadBool(data, 145);
		settings.ProtectMasters = BinaryConverter.ReadBool(data, 146);
		settings.ProtectBkgnds = BinaryConverter.ReadBool(data, 147);
		int offset, index;
		// Count is a single unsigned byte, so it ranges from 0 to 255. For example, a count of 3
		// reads doubles at offsets 52, 60 and 68.
		int count = data[132];
		// Angles are added to the collection the settings already hold.
		Aspose.Diagram.FloatPointNumCollection snapAngles = settings.SnapAngles;
		offset = 52;
		for (index = 0; index < count; index++)
		{
			snapAngles.Add(BinaryConverter.ReadDoubleValue(data, offset));
			offset += 8;
		}
	}
}
