/*
 * Builds a grid of ChannelBase2 cells while an element visitor walks the document. VisitCell
 * places a GridLayout2 and the channels it spans into a buffer of pending rows. CompleteFrame or
 * Emit then finishes the current row: it fills gaps with EmptySource, applies the rules and
 * advances rowIndex. When the last pending row finishes, every buffered row goes to a new section
 * and the buffer is reset. EmitAt flags the next finished row as SlotFirst. Reset throws if rows
 * are still pending, and otherwise marks the last finished row as SlotSecond.
 */
using System.Collections.Generic;

internal sealed class GridCellRecorder : ElementVisitor
{
	private int columnCount;

	private ProfileComponent currentFrame;

	private int rowIndex;

	private List<List<ChannelBase2>> rows;

	private List<ChannelBase2> lastRow;

	private IRuleCollection rules;

	private bool pendingFirst = true;

	internal GridCellRecorder(AssignNode doc)
		: base(doc)
	{
		columnCount = doc.GetColumnCount();
		// When rule checks are disabled, an EmptyVisitor stands in, so later rule calls need no
		// null checks.
		if (doc.IsRuleCheckDisabled())
		{
			rules = new EmptyVisitor();
		}
		else
		{
			rules = new GridLinker(doc);
		}
		ResetRows();
	}

	private void ResetRows()
	{
		rows = new List<List<ChannelBase2>>();
		rowIndex = 0;
	}

	internal override void VisitCell(ImageXObjectInfo coordinates)
	{
		// Adds rows until the cell's row span, counted from rowIndex, fits. Each new row is
		// pre-filled with columnCount nulls so that indexed assignment works.
		for (int i = rows.Count; i < rowIndex + coordinates.GetRowCount(); i++)
		{
			List<ChannelBase2> list = new List<ChannelBase2>(columnCount);
			for (int j = 0; j < columnCount; j++)
			{
				list.Add(null);
			}
			rows.Add(list);
		}
		// GetWidth() - 1 is used as the zero-based column where the cell starts.
		int num = coordinates.GetWidth() - 1;
		GridLayout2 layout = new GridLayout2(coordinates, num);
		List<ChannelBase2> list2 = rows[rowIndex];
		if (list2.Count > num)
		{
			list2[num] = layout;
		}
		// Clamps the strip count so the span stays within the row: with 5 columns, start 3 and 4
		// strips, the count becomes 2.
		if (coordinates.GetStripCount() + num > list2.Count)
		{
			coordinates.SetStripCount(list2.Count - num);
		}
		ChannelBase2[] array = new ChannelBase2[coordinates.GetStripCount()];
		array[0] = layout;
		for (int k = 1; k < coordinates.GetStripCount(); k++)
		{
			ChannelBase2 channel = new ChannelBase2(layout, k, 0);
			list2[num + k] = channel;
			array[k] = channel;
		}
		layout.AddRow(array);
		// Rows after the first contain only ChannelBase2 entries, strip 0 included, each tagged
		// with its strip and row offset.
		for (int l = 1; l < coordinates.GetRowCount(); l++)
		{
			list2 = rows[rowIndex + l];
			array = new ChannelBase2[coordinates.GetStripCount()];
			for (int m = 0; m < coordinates.GetStripCount(); m++)
			{
				ChannelBase2 channel = new ChannelBase2(layout, m, l);
				list2[num + m] = channel;
				array[m] = channel;
			}
			layout.AddRow(array);
		}
	}

	private static void MarkRow(int boundaryCondition, List<ChannelBase2> points)
	{
		IQueue<ChannelBase2> cursor = new ListCursor3<ChannelBase2>(points);
		while (cursor.MoveNext())
		{
			cursor.Next().SetFlag(boundaryCondition);
		}
	}

	internal override void VisitFrame(ProfileComponent conf)
	{
		currentFrame = conf;
	}

	internal override void CompleteFrame()
	{
		// Calls the owner's edge handler with true when a row lies above, and with false when
		// buffered rows remain below, unless the frame's columns or rows value is 9.
		if (rowIndex > 0 && currentFrame.GetColumns() != 9)
		{
			ObjectCaster.CastTo(currentFrame.GetOwner().GetHandler()).HandleEdge(this, currentFrame.GetPosition(), true, currentFrame.GetContext());
		}
		if (rowIndex < rows.Count - 1 && currentFrame.GetRows() != 9)
		{
			ObjectCaster.CastTo(currentFrame.GetOwner().GetHandler()).HandleEdge(this, currentFrame.GetPosition(), false, currentFrame.GetContext());
		}
		if (rows.Count == 0)
		{
			return;
		}
		ICursor2<ChannelBase2> cursor = new ListCursor3<ChannelBase2>(rows[rowIndex]);
		while (cursor.MoveNext())
		{
			ChannelBase2 channel = cursor.Next();
			if (channel != null)
			{
				channel.SetLabelInfo(currentFrame);
			}
		}
		FinishRow(currentFrame);
	}

	internal override void Emit(LinkTarget newPoint)
	{
		FinishRow(newPoint);
	}

	private void FinishRow(SheetBase lastPoint)
	{
		// lastRow keeps this row so that Reset can mark it later, even after the buffer is
		// cleared.
		List<ChannelBase2> list = (lastRow = rows[rowIndex]);
		for (int i = 0; i < columnCount; i++)
		{
			if (list[i] == null)
			{
				list[i] = new EmptySource(context, currentFrame, i);
			}
		}
		rules.ApplyRules(list, lastPoint);
		if (pendingFirst)
		{
			MarkRow(ChannelBase2.SlotFirst, list);
			pendingFirst = false;
		}
		// Finishing the final buffered row hands all rows to a new section and starts a fresh
		// buffer.
		if (rowIndex == rows.Count - 1)
		{
			lastPoint.CreateSection().AddRows(rows);
			ResetRows();
		}
		else
		{
			rowIndex++;
		}
		currentFrame = null;
	}

	internal override void EmitAt(LinkTarget currentPoint)
	{
		pendingFirst = true;
		rules.AddRule(currentPoint);
	}

	internal override void Reset()
	{
		if (rows.Count > 0)
		{
			// Rows still buffered here mean a multi-row cell never received all of its rows.
			throw new MalformedContentException("The Patch mesh is truncated, some points are lacking.");
		}
		MarkRow(ChannelBase2.SlotSecond, lastRow);
		rules.Clear();
	}

	internal override void Finish()
	{
		rules.Validate();
	}
}
