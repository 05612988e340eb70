/// <summary>
/// Holds page margins, gridline flags, fit and scale settings and a page count, filled by MergeFrom
/// from a token stream. MergeFrom reads tokens until kind 0 and stores each known kind in its
/// field. Every other kind's payload goes to reader.bqyq. Fields absent from the stream keep their
/// earlier values.
/// </summary>
internal sealed class LayoutMetrics
{
	internal float MarginLeft;

	internal float MarginTop;

	internal bool ShowGridlines;

	internal float MarginRight;

	internal float MarginBottom;

	internal float HeaderHeight;

	internal bool FitToPage;

	internal int ScalePercent;

	internal int PageCount;

	internal bool PrintGridlines;

	internal LayoutMetrics()
	{
	}

	internal void MergeFrom(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			// Kind 0 ends the merge; a later call can overlay more tokens onto these values.
			case 0:
				return;
			case 1:
				MarginLeft = reader.bqyu();
				break;
			case 10:
				MarginTop = reader.bqyu();
				break;
			case 13:
				ShowGridlines = reader.bqza();
				break;
			case 15:
				MarginRight = reader.bqyu();
				break;
			case 16:
				MarginBottom = reader.bqyu();
				break;
			case 17:
				HeaderHeight = reader.bqyu();
				break;
			case 18:
				FitToPage = reader.bqza();
				break;
			case 20:
				ScalePercent = reader.bqyx();
				break;
			case 21:
				PageCount = reader.bqyx();
				break;
			case 22:
				PrintGridlines = reader.bqza();
				break;
			case 11:
			case 12:
			case 14:
			case 19:
			// Kinds 11, 12, 14 and 19 are handled the same as unknown kinds.
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}
}
