/*
 * Loads a metafile from a stream or a byte array. It detects the format from the bytes, reads the
 * headers and records through a BinaryReader, and keeps the records in an ArrayList. The header
 * read depends on the format. Emf, EmfPlusOnly and EmfPlusDual read a ShapeBoundsReader. Wmf reads
 * a FileHeader2, and PlaceableWmf reads a PlacementHeader before its FileHeader2. Bounds, size and
 * DPI queries branch on the same format. Wmf bounds are computed by playing the stored records
 * through a renderer and are cached after the first computation.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;

namespace Aspose.Diagram
{
	internal sealed class VsdReader
	{
		public VsdReader(Stream stream, bool keepAll)
		{
			this.keepAllRecords = keepAll;
			this.records = new ArrayList();
			// The buffer covers only the bytes from the current position to the end. This needs a
			// stream with Length and Position, and a remainder that fits in an int. Read may
			// return fewer bytes than asked, so the loop keeps reading. If the stream ends early,
			// the buffer is trimmed to the bytes actually read.
			byte[] data = new byte[(int) (stream.Length - stream.Position)];
			int offset = 0;
			while (offset < data.Length)
			{
				int count = stream.Read(data, offset, data.Length - offset);
				if (count <= 0)
				{
					Array.Resize(ref data, offset);
					break;
				}
				offset += count;
			}
			this.Load(data);
		}

		public VsdReader(byte[] data, bool keepAll)
		{
			this.keepAllRecords = keepAll;
			this.records = new ArrayList();
			this.Load(data);
		}

		internal bool IsFormatTwo()
		{
			return this.format == EmfVariant.PlaceableWmf;
		}

		internal bool IsFormatThree()
		{
			return this.format == EmfVariant.Emf;
		}

		/// <summary>
		/// True for the three Emf variants. These read a ShapeBoundsReader and have no FileHeader2.
		/// </summary>
		internal bool UsesShapeSheet()
		{
			return this.IsFormatThree() || this.IsFormatFourOrFive();
		}

		internal bool IsFormatFive()
		{
			return this.format == EmfVariant.EmfPlusDual;
		}

		internal bool IsFormatFour()
		{
			return this.format == EmfVariant.EmfPlusOnly;
		}

		internal bool IsFormatFourOrFive()
		{
			return this.IsFormatFive() || this.IsFormatFour();
		}

		internal float GetHorizontalDpi()
		{
			// The Wmf variants take DPI from GetDeviceDpi; every other format takes it from the
			// bounds header.
			if (this.format != EmfVariant.Wmf && this.format != EmfVariant.PlaceableWmf)
			{
				return this.boundsReader.GetDpiX();
			}
			else
			{
				return this.GetDeviceDpi();
			}
		}

		internal float GetVerticalDpi()
		{
			if (this.format != EmfVariant.Wmf && this.format != EmfVariant.PlaceableWmf)
			{
				return this.boundsReader.GetDpiY();
			}
			else
			{
				return this.GetDeviceDpi();
			}
		}

		public SizeF GetSize()
		{
			return this.GetBounds().Size;
		}

		public PointF GetLocation()
		{
			return this.GetBounds().Location;
		}

		public RectangleF GetBounds()
		{
			if (EmfVariant.Wmf == this.format)
			{
				return this.ComputeMetafileBounds();
			}
			else
			{
				if (EmfVariant.PlaceableWmf != this.format)
				{
					// Any format outside the five handled values throws here, and Unknown has
					// already been rejected in Load.
					if (this.format != EmfVariant.Emf && this.format != EmfVariant.EmfPlusOnly && this.format != EmfVariant.EmfPlusDual)
					{
						throw new Exception(StringTable.GetString2(-231464907));
					}
					else
					{
						return this.boundsReader.GetScaledBounds();
					}
				}
				else
				{
					// A placeable file with an area uses the placement header's rectangle; without
					// one, it falls back to DrawingDefaults.
					if (this.placementHeader.HasArea())
					{
						Rectangle area = this.placementHeader.GetBounds();
						return new RectangleF((float) area.X, (float) this.placementHeader.GetBounds().Y, (float) this.placementHeader.GetBounds().Width, (float) this.placementHeader.GetBounds().Height);
					}
					else
					{
						return DrawingDefaults.DefaultBounds();
					}
				}
			}
		}

		public SizeF GetScaledSize()
		{
			SizeF size = this.GetSize();
			// Each axis is converted from pixels to points at its own DPI, so a file with
			// different horizontal and vertical DPI is scaled differently on each axis.
			return new SizeF((float) UnitConverter2.PixelsToPointsAtDpi((double) size.Width, (double) this.GetHorizontalDpi()), (float) UnitConverter2.PixelsToPointsAtDpi((double) this.GetSize().Height, (double) this.GetVerticalDpi()));
		}

		internal int GetRecordCount()
		{
			return this.records.Count;
		}

		internal int GetMasterCount()
		{
			// For the Emf variants fileHeader is never created, so 0 is returned instead of
			// reading it.
			if (this.UsesShapeSheet())
			{
				return 0;
			}
			else
			{
				return this.fileHeader.GetRecordCount();
			}
		}

		private static EmfVariant DetectFormat(byte[] data)
		{
			// The checks run in order: standard WMF, then placeable WMF, then the EMF variant
			// check. The last check may return Unknown, which Load rejects.
			if (ImageFormatDetector.IsWmfStandard(data))
			{
				return EmfVariant.Wmf;
			}
			else
			{
				if (ImageFormatDetector.IsWmfPlaceable(data))
				{
					return EmfVariant.PlaceableWmf;
				}
				else
				{
					return ImageFormatDetector.GetEmfVariant(data);
				}
			}
		}

		private void Load(byte[] data)
		{
			this.format = VsdReader.DetectFormat(data);
			if (EmfVariant.Unknown == this.format)
			{
				// An unknown format throws an ArgumentException before any header or record is
				// read.
				throw new ArgumentException(StringTable.GetString2(-231464937), StringTable.GetString2(-231416059));
			}
			else
			{
				// All parsing happens inside this block, and the MemoryStream is disposed in
				// finally even when reading throws.
				MemoryStream stream = new MemoryStream(data);
				try
				{
					BinaryReader reader = new BinaryReader(stream);
					this.ReadHeaders(reader);
					this.ReadRecords(reader);
				}
				finally
				{
					stream.Dispose();
				}
			}
		}

		private void ReadHeaders(BinaryReader reader)
		{
			// Headers must be read before ReadRecords, because the records start where the header
			// reads leave the stream position.
			if (this.UsesShapeSheet())
			{
				this.boundsReader = new ShapeBoundsReader();
				this.boundsReader.ReadFrom(reader);
			}
			else
			{
				if (this.IsFormatTwo())
				{
					this.placementHeader = new PlacementHeader();
					this.placementHeader.ReadFields(reader);
				}
				this.fileHeader = new FileHeader2();
				this.fileHeader.ReadHeader(reader);
			}
		}

		private void ReadRecords(BinaryReader reader)
		{
			// Reads until the end of the stream or a terminating record. For Emf and EmfPlusDual,
			// skippable records are dropped unless keepAllRecords is set, while EmfPlusOnly keeps
			// every record. A record reporting IsLast, and an EndOfFile record, both end the loop
			// without being added.
			while (reader.BaseStream.Position < reader.BaseStream.Length)
			{
				MetafileRecord record = new MetafileRecord();
				switch (this.format)
				{
				case EmfVariant.Wmf:
				case EmfVariant.PlaceableWmf:
					record.ReadWmf(reader);
					break;
				case EmfVariant.Emf:
				case EmfVariant.EmfPlusDual:
					record.ReadEmf(reader);
					if (record.IsSkippable() && !this.keepAllRecords)
					{
						continue;
					}
					break;
				case EmfVariant.EmfPlusOnly:
					record.ReadEmf(reader);
					break;
				default:
					throw new Exception(StringTable.GetString2(-231464747));
				}
				if (record.IsLast())
				{
					break;
				}
				if (RecordType.EndOfFile == record.GetRecordType())
				{
					return;
				}
				this.records.Add(record);
			}
		}

		internal MetafileRecord GetRecord(int index)
		{
			return (MetafileRecord) this.records[index];
		}

		private float GetDeviceDpi()
		{
			if (this.IsFormatTwo())
			{
				// For placeable WMF, the DPI is the placement header's GetIndex value; plain WMF
				// uses 96.
				return this.placementHeader.GetIndex();
			}
			else
			{
				return 96.0f;
			}
		}

		private RectangleF ComputeMetafileBounds()
		{
			// RectangleF.Empty marks bounds not yet computed. An extent with zero or negative
			// width or height stays empty, so it is recomputed on each call.
			if (this.bounds.IsEmpty)
			{
				// The tracker is built on this reader, so the renderer plays this reader's records
				// while the builder collects their extent.
				GraphicsStateTracker tracker = new GraphicsStateTracker(this);
				BoundsBuilder builder = new BoundsBuilder(tracker);
				MetafileRenderer renderer = new MetafileRenderer(tracker, builder);
				renderer.Play();
				this.bounds = builder.GetExtent().ToRectangleF();
			}
			return this.bounds;
		}

		internal EmfVariant GetFormat()
		{
			return this.format;
		}

		internal bool KeepsAllRecords()
		{
			return this.keepAllRecords;
		}
		private EmfVariant format;
		private FileHeader2 fileHeader;
		private PlacementHeader placementHeader;
		private ShapeBoundsReader boundsReader;
		/// <summary>
		/// Holds only the records kept by ReadRecords, in file order; GetRecord and GetRecordCount
		/// index into this list.
		/// </summary>
		private readonly ArrayList records;
		private bool keepAllRecords;
		private RectangleF bounds = RectangleF.Empty;
	}
}
