/// <summary>
/// Builds a Drawing2 from metafile data. Formats three, four and five are played directly by a
/// MetafileRecordPlayer into a DrawingBuilder. Any other format is first played by a
/// MetafileRenderer. If that renderer returns image data, the bytes are read again with a new
/// reader, state tracker and builder and then played. If it returns null, the drawing comes from
/// the first builder.
/// </summary>
sealed internal class DrawingLoader
{
	public DrawingLoader()
	{
	}

	public static Drawing2 LoadDrawing(EmbeddedImage image, bool decompress)
	{
		VsdReader reader = new VsdReader(image.GetImageData(), decompress);
		return LoadDrawing(reader, image.GetLocation(), image.GetSize());
	}

	public static Drawing2 LoadDrawing(VsdReader reader, System.Drawing.PointF location, System.Drawing.SizeF size)
	{
		GraphicsStateTracker state = new GraphicsStateTracker(reader);
		DrawingBuilder builder = new DrawingBuilder(state);
		if (reader.IsFormatThree() || reader.IsFormatFive() || reader.IsFormatFour())
		{
			RecordProcessor player = new MetafileRecordPlayer(state, builder);
			player.ProcessAt(location, size);
		}
		else
		{
			MetafileRenderer renderer = new MetafileRenderer(state, builder);
			renderer.PlayWithBounds(location, size);
			byte[] array = renderer.GetImageData();
			if (array != null)
			{
				VsdReader converted = new VsdReader(array, reader.KeepsAllRecords());
				GraphicsStateTracker convertedState = new GraphicsStateTracker(converted);
				builder = new DrawingBuilder(convertedState);
				RecordProcessor player = new MetafileRecordPlayer(convertedState, builder);
				player.ProcessAt(location, size);
			}
		}
		return builder.GetDrawing();
	}
}
