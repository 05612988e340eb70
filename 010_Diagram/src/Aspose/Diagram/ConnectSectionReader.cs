/*
 * Scans a binary connect section for one connection point of a shape and records each valid
 * incoming link as a Connect in the shared collection, replacing any entry the collection reports
 * as matching. Execute2 walks length-prefixed records and TryReadFromSheet filters each 12-byte
 * entry. The static part mappers, together with the connection's name, ID or IX, then fill the
 * from and to sides of each Connect.
 */
using Aspose.Diagram;

#pragma warning disable
namespace Aspose.Diagram
{
	internal sealed class ConnectSectionReader : ExecutableStep
	{
		private Shape shape;

		private Connection connection;

		private ConnectCollection connects;

		private byte[] sectionBytes;

		public ConnectSectionReader(Shape shape, Connection connection, ConnectCollection connects, BlockSegment visSectionChunk)
			: base(connection.adbb())
		{
			this.shape = shape;
			this.connection = connection;
			this.connects = connects;
			sectionBytes = visSectionChunk.GetData();
		}

		public ConnectSectionReader(Shape shape, Connection connection, ConnectCollection connects, byte[] vsc_bytes)
			: base(connection.adbb())
		{
			this.shape = shape;
			this.connection = connection;
			this.connects = connects;
			sectionBytes = vsc_bytes;
		}

		/// <summary>
		/// Records start at offset 20 and are stepped by their own int16 length. A length below 6
		/// ends the scan, which also stops a zero length from looping forever. Only records whose
		/// bytes 2 and 3 are 3 and 0 hold entries, packed in 12-byte slots after a 4-byte header: a
		/// record of length 28 gives slots at i+4 and i+16 and nothing more.
		/// </summary>
		protected override void Execute2()
		{
			Connect connect;
			int i = 20;
			while (i < sectionBytes.Length - 4)
			{
				int num = BinaryConverter.ReadInt16(sectionBytes, i);
				if (num < 6)
				{
					break;
				}
				byte b = sectionBytes[i + 2];
				byte b2 = sectionBytes[i + 3];
				Connect connect2;
				int num3;
				if (b == 3 && b2 == 0)
				{
					int num2 = i + 4;
					for (int num4 = i + num; num2 + 12 <= num4; num2 += 12)
					{
						connect = new Connect(connects.adai());
						if (!this.TryReadFromSheet(connect, num2))
						{
							continue;
						}
						num3 = BinaryConverter.ReadInt16(sectionBytes, num2 + 4);
						connect.FromPart = ConnectSectionReader.ToFromPart(num3);
						connect.FromCell = FromPartName(connect.FromPart);
						connect.ToSheet = (int)shape.ID;
						connect.ToCell = this.GetToCellName();
						connect.ToPart = GetToPart();
						// Removing the match before adding keeps a single Connect for it, and the
						// entry read last is the one kept.
						connect2 = connects.adaj(connect);
						if (connect2 != null)
						{
							connects.Remove(connect2);
						}
						connects.Add(connect);
					}
				}
				i += num;
			}
		}

		/// <summary>
		/// An entry is skipped when its sheet value at offset 0 is -1, equals this shape's own ID
		/// or differs from the copy at offset 6, or when the int16 at offset 2 is 1.
		/// </summary>
		private bool TryReadFromSheet(Connect connect_0, int int_0)
		{
			int num = BinaryConverter.ReadInt16(sectionBytes, int_0);
			int num2 = BinaryConverter.ReadInt16(sectionBytes, int_0 + 6);
			int num3 = BinaryConverter.ReadInt16(sectionBytes, int_0 + 2);
			if (num == -1 || (long)num == (long)shape.ID || num != num2 || num3 == 1)
			{
				return false;
			}
			connect_0.FromSheet = num;
			return true;
		}

		/// <summary>
		/// Only 9, 513 and 769 change the result; 1 and every other code fall back to
		/// BeginXOrBeginYPoint.
		/// </summary>
		internal static FromPartValue ToFromPart(int int_0)
		{
			FromPartValue result = FromPartValue.BeginXOrBeginYPoint;
			int num = int_0;
			switch (num)
			{
			case 9:
				result = FromPartValue.ControlPoint;
				break;
			case 513:
			case 769:
				result = FromPartValue.EndXOrEndYPoint;
				break;
			case 1:
				result = FromPartValue.BeginXOrBeginYPoint;
				break;
			}
			return result;
		}

		/// <summary>
		/// Undefined and None yield an empty string. BeginXOrBeginYPoint shares BeginXCell's name,
		/// and EndXOrEndYPoint shares EndXCell's.
		/// </summary>
		internal static string FromPartName(FromPartValue fromPartValue_0)
		{
			string result = string.Empty;
			FromPartValue fromPartValue = fromPartValue_0;
			switch (fromPartValue)
			{
			case FromPartValue.Undefined:
			case FromPartValue.None:
				break;
			case FromPartValue.LeftEdge:
				result = StringTable.GetString2(-231413110);
				break;
			case FromPartValue.CenterEdge:
				result = StringTable.GetString2(-231413091);
				break;
			case FromPartValue.RightEdge:
				result = StringTable.GetString2(-231413102);
				break;
			case FromPartValue.BottomEdge:
				result = StringTable.GetString2(-231413402);
				break;
			case FromPartValue.MiddleEdge:
				result = StringTable.GetString2(-231413381);
				break;
			case FromPartValue.TopEdge:
				result = StringTable.GetString2(-231413432);
				break;
			case FromPartValue.BeginXCell:
			case FromPartValue.BeginXOrBeginYPoint:
				result = StringTable.GetString2(-231413438);
				break;
			case FromPartValue.BeginYCell:
				result = StringTable.GetString2(-231413417);
				break;
			case FromPartValue.EndXCell:
			case FromPartValue.EndXOrEndYPoint:
				result = StringTable.GetString2(-231413468);
				break;
			case FromPartValue.EndYCell:
				result = StringTable.GetString2(-231413441);
				break;
			}
			return result;
		}

		/// <summary>
		/// Unnamed connections are numbered from 1, so IX 0 formats as 1.
		/// </summary>
		private string GetToCellName()
		{
			if (connection.Name != string.Empty)
			{
				return string.Format(StringTable.GetString2(-231413454), connection.Name);
			}
			return string.Format(StringTable.GetString2(-231413478), connection.IX + 1);
		}

		/// <summary>
		/// Named connections use ID and unnamed ones use IX, both offset from 100: ID 3 gives 102,
		/// and so does IX 2.
		/// </summary>
		private ToPartValue GetToPart()
		{
			if (connection.Name != string.Empty)
			{
				return (ToPartValue)(100 + connection.ID - 1);
			}
			return (ToPartValue)(100 + connection.IX);
		}
	}
}
