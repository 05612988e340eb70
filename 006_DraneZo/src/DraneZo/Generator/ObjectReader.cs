/*
 * Reads a tagged record. After checking its tag, it reads a reserved word, two byte counts, two
 * skipped bytes and five offsets measured from the record start. It then seeks to each section
 * that is present and reads it. Curve sections accept only two kinds of nested tag.
 */
using System;

namespace DraneZo.Generator
{
	internal class ObjectReader : TableStyleBase
	{
		public override void Deserialize(BigEndianReader6 reader)
		{
			long start = reader.GetPosition();
			tagSignature = (ChunkTag)reader.ReadUInt32BigEndian();
			ValidateKind();
			reserved = reader.ReadUInt32BigEndian();
			FirstCount = reader.ReadByte();
			SecondCount = reader.ReadByte();
			reader.ReadUInt16BigEndian();
			uint[] offsets = reader.ReadUInt32s(5);
			// A zero offset marks a section as absent. Sections are reached by seeking, so their
			// order in the data does not matter, and the reader ends wherever the last present
			// section stops.
			if (offsets[0] != 0)
			{
				reader.SetPosition(start + offsets[0]);
				ReadCurves(LoadAllBorders(), reader);
			}
			if (offsets[1] != 0)
			{
				reader.SetPosition(start + offsets[1]);
				LoadTabStops(reader.ReadFixedPoint32s(12));
			}
			if (offsets[2] != 0)
			{
				reader.SetPosition(start + offsets[2]);
				ReadCurves(LoadSecondBorders(), reader);
			}
			if (offsets[3] != 0)
			{
				reader.SetPosition(start + offsets[3]);
				LoadPadding(0, 0).fqwp(reader);
			}
			if (offsets[4] != 0)
			{
				reader.SetPosition(start + offsets[4]);
				ReadCurves(LoadFirstBorders(), reader);
			}
		}

		protected override void ValidateKind()
		{
			if (tagSignature != (ChunkTag)1833058592)
			{
				throw new InvalidFormatException();
			}
		}

		private static void ReadCurves(CurveInterpolator2[] curves, BigEndianReader6 reader)
		{
			for (byte i = 0; i < curves.Length; i++)
			{
				// The tag is only peeked: the position is restored so the nested record's own
				// Deserialize reads its tag again.
				long position = reader.GetPosition();
				ChunkTag tag = (ChunkTag)reader.ReadUInt32BigEndian();
				reader.SetPosition(position);
				if (tag != (ChunkTag)1668641398 && tag != (ChunkTag)1885434465)
				{
					throw new System.NotSupportedException(StringDecoder2.GetString(1580215710));
				}
				curves[i] = (CurveInterpolator2)(object)RecordEntry4.Create(tag);
				curves[i].Deserialize(reader);
			}
		}
	}
}
