/// <summary>
/// Holds one positioned text run: font, color, label, offset point, bounds, and an optional
/// override bounds that GetActiveBounds prefers when set, so width, height and ComputeBounds follow
/// it. ComputeLeft and ComputeRight add the font ascent or descent to offset.Y, with the signs
/// reversed when the alignment differs from its default value. SetState stores start and end flags
/// plus one amount, and each set flag widens the horizontal extent by that amount. With both flags
/// and amount 2, GetTotalWidth adds 4, while ApplyDelta returns 4 and also moves offset.X right by
/// 2, so each call shifts it again.
/// </summary>
internal class BoxLayout : ParseResult, IFontResources, ElementInfo2
{
	public BoxLayout(FontSpec font, RgbaColor color, FloatPoint2 offset, string label, BoundsRect bounds, TextAlignment2 alignment = default(TextAlignment2))
	{
		this.font = font;
		this.color = color;
		this.offset = offset;
		this.label = label;
		this.bounds = bounds;
		this.color = color;
		this.alignment = alignment;
	}

	public void SetState(PendingFlags flags, float amount)
	{
		this.pendingFlags = flags;
		this.amount = amount;
	}

	public FontSpec GetFrame()
	{
		return this.font;
	}

	public RgbaColor GetAnchor()
	{
		return this.color;
	}

	public FloatPoint2 GetOffset()
	{
		return this.offset;
	}

	public void SetOffset(FloatPoint2 offset)
	{
		this.offset = offset;
	}

	public BoundsRect ComputeBounds()
	{
		float x = this.GetPivotX();
		float y = this.ComputeLeft();
		return new BoundsRect(x, y, this.GetActiveBounds().GetWidth(), this.GetActiveBounds().GetHeight());
	}

	public string GetLabel()
	{
		return this.label;
	}

	public BoundsRect GetActiveBounds()
	{
		if (this.overrideBounds != null)
		{
			return this.overrideBounds;
		}
		return this.bounds;
	}

	public float ComputeLeft()
	{
		if (default(TextAlignment2) != this.alignment)
		{
			return this.offset.Y + -this.font.GetAscent();
		}
		return this.offset.Y + this.font.GetAscent();
	}

	public float ComputeRight()
	{
		if (default(TextAlignment2) != this.alignment)
		{
			return this.offset.Y + this.font.GetDescent();
		}
		return this.offset.Y + -this.font.GetDescent();
	}

	public float GetPivotX()
	{
		return this.offset.X;
	}

	public float ComputeInnerX()
	{
		return this.offset.X - ((!this.HasStartFlag()) ? 0f : this.amount);
	}

	public float ComputeOuterX()
	{
		return this.offset.X + this.GetActiveBounds().GetWidth() + ((!this.HasEndFlag()) ? 0f : this.amount);
	}

	public PdfElement GetLayoutInfo()
	{
		return this.font.GetElement();
	}

	public TransformMatrix4 Matrix()
	{
		return this.matrix;
	}

	public void SetCallback(TransformMatrix4 matrix)
	{
		this.matrix = matrix;
	}

	public ItemListener GetListener()
	{
		return this.listener;
	}

	public void SetListener(ItemListener listener)
	{
		this.listener = listener;
	}

	public bool HasStartFlag()
	{
		return 0 != (this.pendingFlags & PendingFlags.Start);
	}

	public bool HasEndFlag()
	{
		return 0 != (this.pendingFlags & PendingFlags.End);
	}

	internal float GetAmount()
	{
		return this.amount;
	}

	public float GetX()
	{
		return this.offset.X;
	}

	public void SetX(float x)
	{
		this.offset.X = x;
	}

	public float GetY()
	{
		return this.offset.Y;
	}

	public void SetY(float y)
	{
		this.offset.Y = y;
	}

	public float GetWidth()
	{
		return this.GetActiveBounds().GetWidth();
	}

	public float GetTotalWidth()
	{
		return this.GetActiveBounds().GetWidth() + this.GetPadding();
	}

	public float GetHeight()
	{
		return this.GetActiveBounds().GetHeight();
	}

	internal BoundsRect GetOverrideBounds()
	{
		return this.overrideBounds;
	}

	internal void SetOverrideBounds(BoundsRect bounds)
	{
		this.overrideBounds = bounds;
	}

	public override void Accept(Context4 context)
	{
		context.Visit(this);
	}

	public override string ToString()
	{
		return string.Concat(new string[]
		{
			StringDecoder2.GetString(1579550461),
			(this.offset == null) ? null : this.offset.ToString(),
			StringDecoder2.GetString(1579550343),
			this.label,
			StringDecoder2.GetString(1580709332)
		});
	}

	public float ApplyDelta()
	{
		if (this.pendingFlags == 0)
		{
			return 0f;
		}
		float delta = 0f;
		if (this.HasStartFlag())
		{
			this.offset.X += this.amount;
			delta += this.amount;
		}
		if (this.HasEndFlag())
		{
			delta += this.amount;
		}
		return delta;
	}

	public void ApplyEndDelta(FloatPoint2 point)
	{
		if (this.HasEndFlag())
		{
			point.X += this.amount;
		}
	}

	private float GetPadding()
	{
		if (this.pendingFlags == 0)
		{
			return 0f;
		}
		float padding = 0f;
		if (this.HasStartFlag())
		{
			padding += this.amount;
		}
		if (this.HasEndFlag())
		{
			padding += this.amount;
		}
		return padding;
	}

	private readonly FontSpec font;

	private readonly RgbaColor color;

	private FloatPoint2 offset;

	private BoundsRect bounds;

	private readonly TextAlignment2 alignment;

	private readonly string label;

	private TransformMatrix4 matrix;

	private ItemListener listener;

	private PendingFlags pendingFlags;

	private float amount;

	private BoundsRect overrideBounds;
}
