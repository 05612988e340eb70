/*
 * Abstract base that replays the records of the tracker's source. ProcessAt copies each record's
 * payload into one shared memory stream, points a fresh reader at it and calls the subclass's
 * ProcessRecord, stopping after an Eof record. The helper methods forward to the shared
 * GraphicsStateTracker, so subclasses change drawing state only through it.
 */
using System.Drawing;
using System.IO;

namespace Aspose.Diagram
{
	internal abstract class RecordProcessor
	{
		private readonly GraphicsStateTracker tracker;
		private System.IO.MemoryStream stream;
		private ExtendedBinaryReader2 reader;
		private readonly DrawingBuilder builder;

		[ConditionalWrite(true)]
		protected abstract void ProcessRecord(MetafileRecord record);

		internal RecordProcessor(GraphicsStateTracker tracker, DrawingBuilder builder) : base()
		{
			this.tracker = tracker;
			this.builder = builder;
		}

		internal void Process()
		{
			this.ProcessAt(System.Drawing.PointF.Empty, System.Drawing.SizeF.Empty);
		}

		internal void ProcessAt(System.Drawing.PointF location, System.Drawing.SizeF size)
		{
			this.tracker.SetSize(this.tracker.GetSource().GetSize());
			this.GetHeader().ote(this.tracker.GetSource().GetSize());

			// The stream and reader exist only during ProcessAt, and the stream is closed at the
			// end, so the reader from GetWriter cannot be used afterwards.
			this.stream = new System.IO.MemoryStream();

			this.reader = new ExtendedBinaryReader2(this.stream);

			this.GetOptions().__na4f9756846235d90c5d9c177(location, size);

			for (int i = 0; i < this.GetRecords().GetRecordCount(); i++)
			{
				MetafileRecord record = this.GetRecords().GetRecord(i);

				// GdiComment records get a BinaryShapeReader2 and every other type gets an
				// ExtendedBinaryReader2, both over the same stream.
				if (record.gnu() == RecordType.GdiComment)
				{
					this.reader = new BinaryShapeReader2(this.stream);
				}
				else
				{
					this.reader = new ExtendedBinaryReader2(this.stream);
				}

				if (record.gnt() > 0)
				{
					this.stream.Write(record.gnv(), 0, record.gnt());

					// The position is moved back to the start of the bytes just written so the
					// reader begins at the payload. The next record is written wherever reading
					// left the position.
					this.stream.Position = this.stream.Position - record.gnt();
				}

				this.ProcessRecord(record);

				if (record.gnu() == RecordType.Eof)
				{
					break;
				}
			}

			this.stream.Close();
		}

		protected PlaybackState GetHeader()
		{
			return this.tracker.GetState();
		}

		protected VsdReader GetRecords()
		{
			return this.tracker.GetSource();
		}

		internal System.Drawing.RectangleF GetBounds()
		{
			return this.tracker.GetBounds();
		}

		internal System.Drawing.PointF GetLocation()
		{
			return this.tracker.GetPoint();
		}

		internal void MoveTo(System.Drawing.PointF point)
		{
			this.tracker.SetPoint(point);
		}

		/// <summary>
		/// Returns the reader made for the record currently being processed; a new one replaces it
		/// for each record.
		/// </summary>
		internal ExtendedBinaryReader2 GetWriter()
		{
			return this.reader;
		}

		internal DrawingBuilder GetOptions()
		{
			return this.builder;
		}

		internal void Begin()
		{
			this.tracker.Save();
		}

		internal void End()
		{
			this.tracker.Restore();
		}

		internal void ApplyPen(IUnsignedValue value)
		{
			this.tracker.GetCommands().hmf(value);
		}

		internal void ApplyColor(uint color)
		{
			this.tracker.GetCommands().hmg(color);
		}

		internal void ResizeTo(System.Drawing.SizeF size)
		{
			this.tracker.SetSize(size);
		}

		internal void BeginAt(System.Drawing.PointF location)
		{
			this.tracker.SetLocation(location);
		}

		protected GraphicsStateTracker GetContext()
		{
			return this.tracker;
		}
	}
}
