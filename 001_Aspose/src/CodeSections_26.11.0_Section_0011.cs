/*
 * Walks the positions of a TreeNode through the cursor that the node creates, and reads the record
 * at a position only when asked for it. MoveNext clears the cached record and takes the next
 * position; GetDefaultStyle, also reached through CurrentObject, reads the record on first use. In
 * streaming mode, MoveNext first passes the cursor the row of the record read at the previous
 * position through SetRange.
 */
using Aspose.Cells;

internal sealed class CellCursor : LayoutMetricsBase
{
	public CellCursor(TreeNode node) : this(node, -1, -1, false, 7, false, false)
	{
	}

	public CellCursor(TreeNode node, int start, int end, bool useTemplate, int readFlags, bool streaming, bool includeAll)
	{
		this.node = node;
		this.readFlags = readFlags;
		this.cursor = this.node.CreateCursor(start, end, includeAll);
		if (this.cursor == null)
		{
			this.streaming = false;
			this.useTemplate = false;
			this.template = null;
			return;
		}
		// When the node is full, reads pass a null template; otherwise useTemplate chooses between
		// one shared CellRecord4 for every read and a new one per read.
		if (!node.IsFull())
		{
			if (useTemplate)
			{
				this.useTemplate = true;
				this.template = new CellRecord4();
			}
			else
			{
				this.useTemplate = false;
				this.template = null;
			}
		}
		else
		{
			this.useTemplate = true;
			this.template = null;
		}
		this.streaming = streaming;
	}

	internal bool IsStreamingMode()
	{
		return this.streaming;
	}

	public override bool MoveNext()
	{
		if (!this.streaming)
		{
			// The constructor turns streaming off when there is no cursor, so this check alone
			// guards a null cursor.
			if (this.cursor == null)
			{
				return false;
			}
		}
		else if (this.current != null)
		{
			this.cursor.SetRange((int)this.current.RowIndex, this.position);
		}
		this.current = null;
		this.position = this.cursor.Position();
		// A position of -1 or below means no positions remain.
		return this.position > -1;
	}

	public override object CurrentObject()
	{
		return this.GetDefaultStyle();
	}

	public override void Rewind()
	{
		if (this.cursor != null)
		{
			this.cursor.Rewind();
		}
	}

	public override int GetFirstMetric()
	{
		return this.node.GetDepth();
	}

	public override int GetSecondMetric()
	{
		return this.position;
	}

	public override CellRecord4 GetDefaultStyle()
	{
		if (this.current == null)
		{
			if (this.useTemplate)
			{
				this.current = this.node.ReadValueAt(this.position, this.template, this.readFlags);
			}
			else
			{
				this.current = this.node.ReadValueAt(this.position, new CellRecord4(), this.readFlags);
			}
		}
		return this.current;
	}

	private readonly int readFlags;

	[FieldFlag]
	private readonly TreeNode node;

	private readonly IPositionCursor cursor;

	private readonly bool streaming;

	private readonly bool useTemplate;

	private readonly CellRecord4 template;

	private CellRecord4 current;

	private int position = -1;
}
