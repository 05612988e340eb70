/*
 * Base for record-by-record playback of an image's records. RenderAt sets the recorder's origin
 * and size, then loads each record's payload into a fresh memory stream and calls the subclass's
 * ProcessRecord. It stops after an EndOfFile record or at the end of the list. The remaining
 * members pass through to the image reader and recorder, so subclasses can read bounds, save and
 * restore state, and apply paint, flags, size or offset.
 */
using System.Drawing;
using System.IO;

internal abstract class ContentRenderer
{
	private readonly ImageReader reader;

	private MemoryStream recordStream;

	private ExtendedBinaryInput recordInput;

	private readonly GraphicsRecorder recorder;

	internal ContentRenderer(ImageReader reader, GraphicsRecorder recorder)
	{
		this.reader = reader;
		this.recorder = recorder;
	}

	/// <summary>
	/// Handles one record; the payload reader from GetWriter is valid only during this call,
	/// because the stream is closed right after it returns.
	/// </summary>
	[BoolFlag(true)]
	protected abstract void ProcessRecord(WmfRecord record);

	internal void Render()
	{
		// Renders with an empty origin and size.
		RenderAt(PointF.Empty, SizeF.Empty);
	}

	internal void RenderAt(PointF origin, SizeF size)
	{
		GetOptions().Fill(origin, size);
		for (int i = 0; i < GetElements().aohs(); i++)
		{
			WmfRecord record = GetElements().aohg(i);
			// A new stream and reader per record, so one record's read position never leaks into
			// the next.
			recordStream = new MemoryStream();
			// Comment records get a BinaryRecordReader; all other records get a plain
			// ExtendedBinaryInput.
			if (record.RecordType() == RecordType2.GdiComment)
			{
				recordInput = new BinaryRecordReader(recordStream);
			}
			else
			{
				recordInput = new ExtendedBinaryInput(recordStream);
			}
			// Records with no payload leave the stream empty; otherwise the payload is copied in
			// and rewound so reads start at its first byte.
			if (record.PayloadLength() > 0)
			{
				recordStream.Write(record.Payload(), 0, record.Payload().Length);
				recordStream.Seek(0L, SeekOrigin.Begin);
			}
			ProcessRecord(record);
			recordStream.Close();
			// Checked after processing, so the EndOfFile record itself is still handed to
			// ProcessRecord.
			if (record.RecordType() == RecordType2.EndOfFile)
			{
				break;
			}
		}
	}

	protected ShapeFormat4 GetResources()
	{
		return reader.sar();
	}

	protected ImageInfoReader GetElements()
	{
		return reader.saq();
	}

	internal RectangleF GetBounds()
	{
		return reader.sas();
	}

	internal PointF GetLocation()
	{
		return reader.sat();
	}

	internal void SetOrigin(PointF origin)
	{
		reader.sap(origin);
	}

	internal ExtendedBinaryInput GetWriter()
	{
		return recordInput;
	}

	internal GraphicsRecorder GetOptions()
	{
		return recorder;
	}

	/// <summary>
	/// Save and Restore pass through to the reader's sao() and sap(); ResizeTo and Translate use
	/// sao overloads taking a size or an offset.
	/// </summary>
	internal void Save()
	{
		reader.sao();
	}

	internal void Restore()
	{
		reader.sap();
	}

	internal void ApplyPaint(FormatElement element)
	{
		reader.sau().olx(element);
	}

	internal void ApplyFlags(uint flags)
	{
		reader.sau().oly(flags);
	}

	internal void ResizeTo(SizeF size)
	{
		reader.sao(size);
	}

	internal void Translate(PointF offset)
	{
		reader.sao(offset);
	}

	protected ImageReader GetTarget()
	{
		return reader;
	}
}
