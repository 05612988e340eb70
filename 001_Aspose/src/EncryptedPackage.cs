/*
 * Collects characters, from split text or a stream, into a CharacterMap built from font metrics.
 * WriteRecord has AddStream feed charMap.baak a memory stream, converts that stream to WOFF and
 * emits the bytes, with the font name and style flags, as a FontFaceRule record.
 */
using System.IO;

internal sealed class EncryptedPackage : ShapeRecordBase
{
	private CharacterMap charMap;

	private FontMetrics fontMetrics;

	internal EncryptedPackage(StyleContext context, FontMetrics metrics)
		: base(context)
	{
		fontMetrics = metrics;
		charMap = new CharacterMap(metrics, false, true);
	}

	internal void AddFiles(string text)
	{
		// Each CharInfo from CharUtility's split goes to charMap.baak in order.
		CharInfo[] chars = CharUtility.GetInstance().Split(text);
		for (int i = 0; i < chars.Length; i++)
		{
			charMap.baak(chars[i]);
		}
	}

	internal void AddStream(Stream stream)
	{
		charMap.baak(stream, true, false);
	}

	internal override void WriteRecord(XmlStreamWriter writer)
	{
		using (MemoryStream fontStream = new MemoryStream())
		{
			using (MemoryStream woffStream = new MemoryStream())
			{
				AddStream(fontStream);
				// Rewinds the stream so the WOFF conversion reads from its start.
				fontStream.Position = 0L;
				StreamCopier2.ConvertToWoff(fontStream, woffStream);
				byte[] value = woffStream.ToArray();
				new FontFaceRule(Owner, fontMetrics.GetFontName(), fontMetrics.GetStyleFlags(), value).WriteRecord(writer);
			}
		}
	}
}
