/*
 * Holds a set of fields read from a token stream. Deserialize calls reader.bqzm, then reads tokens
 * and assigns a field for each kind from 1 to 13 until it meets kind 0. GetFillColor and
 * GetCellFormat then read values from the parsed Profile.
 */
#pragma warning disable 1591
namespace Aspose.Cells
{
	internal sealed class Sheet2
	{
		internal ChartSpec Profile;
		internal PayloadMessage4 Origin;
		internal FontDescriptor Font;
		internal string Text;
		internal bool IsVisible;
		internal PayloadMessage4 Content;
		internal bool IsShown;
		internal string Format;
		internal PayloadMessage4 Fill;
		internal PayloadMessage4 Line;
		internal PayloadMessage4 Effect;
		internal bool IsLinked;
		internal bool IsDeleted;
		public Sheet2()
		{
		}
		internal RangeMessage GetFillColor()
		{
			// Falls back to RangeMessage.Default both when no Profile was read and when its bdcc
			// is null.
			if (Profile == null)
			{
				return RangeMessage.Default;
			}
			if (Profile.bdcc != null)
			{
				return Profile.bdcc;
			}
			return RangeMessage.Default;
		}
		internal Point2D GetCellFormat()
		{
			// Profile is dereferenced directly, so callers must ensure Deserialize has set it.
			return Profile.bdcd;
		}
		internal void Deserialize(RecordReader4 reader)
		{
			reader.bqzm();
			while (true)
			{
				ParseToken token = reader.bqyr();
				// Kinds that never appear leave their fields at null or false, and a repeated kind
				// overwrites the earlier value.
				switch (token.Kind)
				{
				case 0: return;
				case 1:
				{
					Profile = ChartSpec.bdce(reader);
					continue;
				}
				case 2:
				{
					Origin = PayloadMessage4.Read(reader);
					continue;
				}
				case 3:
				{
					Font = FontDescriptor.casw(reader);
					continue;
				}
				case 4:
				{
					Text = reader.bqzb();
					continue;
				}
				case 5:
				{
					IsVisible = reader.bqza();
					continue;
				}
				case 6:
				{
					Content = PayloadMessage4.Read(reader);
					continue;
				}
				case 7:
				{
					IsShown = reader.bqza();
					continue;
				}
				case 8:
				{
					Format = reader.bqzb();
					continue;
				}
				case 9:
				{
					Fill = PayloadMessage4.Read(reader);
					continue;
				}
				case 10:
				{
					Line = PayloadMessage4.Read(reader);
					continue;
				}
				case 11:
				{
					Effect = PayloadMessage4.Read(reader);
					continue;
				}
				case 12:
				{
					IsLinked = reader.bqza();
					continue;
				}
				case 13:
				{
					IsDeleted = reader.bqza();
					continue;
				}
				}
				// Only kinds outside 0–13 reach this line, because each known case continues or
				// returns; their payload is passed to bqyq.
				reader.bqyq(token.Payload);
			}
		}
	}
}
