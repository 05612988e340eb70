/*
 * Encodes a Window's settings into one fixed 227-byte block at fixed offsets and writes it to a
 * RecordWriter2. Any offset that is not written stays zero. Stencil windows add parent, group and
 * group-position bytes. Drawing windows whose container is a page add the page ID.
 */
using System;
using Aspose.Diagram;

/// <summary>
/// write a Window into a bytes stream
/// </summary>
internal sealed class WindowSectionWriter
{
	#region field WindowSectionWriter.window

	private Window window;

	#endregion

	#region field WindowSectionWriter.record

	private RecordWriter2 record;

	#endregion

	#region constructor WindowSectionWriter.WindowSectionWriter

	public WindowSectionWriter(Window window, RecordWriter2 record)
	{
		this.window = window;
		this.record = record;
	}

	#endregion

	#region method WindowSectionWriter.WriteWindow

	internal void WriteWindow()
	{
		byte[] data = new byte[227];

		// BitConverter uses the machine's byte order, so on little-endian hosts the low byte comes
		// first.
		System.Array.Copy(BitConverter.GetBytes((short)this.window.WindowType), 0, data, 0, 2);

		System.Array.Copy(BitConverter.GetBytes((short)this.window.WindowLeft), 0, data, 14, 2);

		System.Array.Copy(BitConverter.GetBytes((short)this.window.WindowTop), 0, data, 16, 2);

		System.Array.Copy(BitConverter.GetBytes((short)this.window.WindowHeight), 0, data, 20, 2);

		// Width goes to offset 18, just below height at 20. The ranges do not overlap, so the
		// order of these writes does not matter.
		System.Array.Copy(BitConverter.GetBytes((short)this.window.WindowWidth), 0, data,18, 2);

		if(this.window.WindowType == WindowTypeValue.Stencil)
		{
			// The cast to byte stores a single byte, so values above 255 do not survive.
			data[205] = (byte) this.window.ParentWindow;
			if(this.window.StencilGroup != null && this.window.StencilGroup.Length > 0)
			{
				try
				{
					// If ParseIntStrict rejects StencilGroup, byte 223 stays zero and the rest of
					// the block is still written.
					data[223] = (byte) ValueFormatter.ParseIntStrict(this.window.StencilGroup);
				}
				catch(Exception)
				{}
			}

			data[224] = (byte) this.window.StencilGroupPos;
		}

		if(this.window.WindowType == WindowTypeValue.Drawing && this.window.ContainerType == ContainerTypeValue.Page && this.window.Page != null)
		{
			System.Array.Copy(BitConverter.GetBytes((short)this.window.Page.ID), 0, data, 6, 2);
		}

		DiagramRecordBuilder.WriteDouble(data, 30, this.window.ViewScale);

		DiagramRecordBuilder.WriteDouble(data, 38, this.window.ViewCenterX);

		DiagramRecordBuilder.WriteDouble(data, 46, this.window.ViewCenterY);

		DiagramRecordBuilder.WriteBool(data, 54, this.window.ShowRulers);

		DiagramRecordBuilder.WriteBool(data, 74, this.window.ShowGrid);
		
		DiagramRecordBuilder.WriteBool(data, 76, this.window.ShowPageBreaks);

		DiagramRecordBuilder.WriteBool(data, 78, this.window.ShowGuides);

		DiagramRecordBuilder.WriteBool(data, 80, this.window.ShowConnectionPoints);

		System.Array.Copy(BitConverter.GetBytes((int)this.window.GlueSettings), 0, data, 86, 4);

		// The 0x40 bit is always set in the stored snap settings, whatever the window holds.
		System.Array.Copy(BitConverter.GetBytes((int)this.window.SnapSettings | 0x40), 0, data, 82, 4);

		System.Array.Copy(BitConverter.GetBytes((int)this.window.SnapExtensions), 0, data, 90, 4);

		DiagramRecordBuilder.WriteBool(data, 177, this.window.DynamicGridEnabled);
		
		// TabSplitterPos is scaled by 127 and the cast drops the fraction. For example, 0.5 gives
		// 63.5 and stores 63.
		data[176] = (byte) ( this.window.TabSplitterPos * 127d );

		this.record.Write(data, 0, data.Length);
		// Called once, after the full 227 bytes are in the record.
		this.record.FinishOffModifyingAndSet();
	}

	#endregion

}//class WindowSectionWriter
