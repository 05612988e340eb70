/*
 * Fills a 16-byte block, tagged 2187, from a sheet view state, with a zoom value at offset 12 and
 * view flags at offset 14.
 */
using System;

internal sealed class GzipHeaderWriter : TaggedBlock
	{
		internal GzipHeaderWriter()
		{
			SetTag((short)2187);
		}

		internal void WriteHeader(SheetViewState viewState)
		{
			SetSize((short)16);
			Data = new byte[(int)GetSize()];
			Data[0] = 139;
			Data[1] = 8;
			if (viewState.ZoomScales != null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)viewState.ZoomScales[2]), 0, Data, 12, 2);
			}
			else
			{
				Data[12] = 100;
			}
			Data[14] = 64;
			// The flags byte starts at 64; page layout view adds 1 and a selected tab adds 2, so
			// both together give 67.
			if (viewState.GetViewKind() == Aspose.Cells.ViewType.PageLayoutView)
			{
				Data[14] |= 1;
			}
			if (viewState.IsTabSelected)
			{
				Data[14] |= 2;
			}
		}
	}
