/*
 * Abstract base for text items. The constructor keeps the parts, the style, the item's key as Text
 * and the item's owner as origin. Subclasses call Initialize, which loads glyph metrics and then
 * runs their Build. CreateElement packages the glyph, two boxes from the parts factory, the
 * offset, the label, a size and the font size into an eux.
 */
using System.Drawing;

internal abstract class TextElement : aaby, IPoint
{
	protected eij Glyph;
	protected string Text;
	protected double Scale2;
	private double x;
	private double depth;
	private double y;
	private bcs style;
	private IDocumentParts parts;
	private tpl origin;
	private double offset;

	protected TextElement(IDocumentParts parts, bcs style, IPendingItem item)
	{
		this.parts = parts;
		this.style = style;
		this.Text = item.GetKey();
		this.origin = item.GetOwner();
	}

	public override string ToString()
	{
		return this.GetLabel();
	}

	public eux CreateElement()
	{
		// Width comes from Scale() and height from GetX(). Both are 0 until Scale2 is set and
		// metrics are loaded.
		SizeF size = new SizeF((float)this.Scale(), (float)this.GetX());
		// The font size goes through the same qw.afqk conversion as the glyph metrics.
		double fontSize = qw.afqk(this.GetContext().ewwb().ehsf());
		PointF position = new PointF((float)this.Offset(), 0f);
		IBoxFactory factory = this.parts.GetPartSix();
		dbf first = factory.__na12d73771e227150d89d9d71(this.GetContext());
		dbf second = factory.__n7596e1807840ecec8834a18f(this.GetContext());
		return new eux(this.Glyph, first, second, position, this.GetLabel(), size, (float)fontSize);
	}

	public double GetX()
	{
		return this.x;
	}

	public double Scale()
	{
		return this.Scale2;
	}

	public double GetDepth()
	{
		return this.depth;
	}

	public double GetY()
	{
		return this.y;
	}

	public bcs GetStyle()
	{
		return this.style;
	}

	public void SetStyle(bcs value)
	{
		this.style = value;
	}

	/// <summary>
	/// Adds x and depth, e.g. 8.5 + 2.0 = 10.5. The result is 0 if no glyph was ever found.
	/// </summary>
	public double GetHeight()
	{
		return this.x + this.depth;
	}

	public tpl Origin()
	{
		return this.origin;
	}

	/// <summary>
	/// The context is derived from the style on every call, so SetStyle changes the context used by
	/// later LoadMetrics and CreateElement calls.
	/// </summary>
	protected ryn GetContext()
	{
		return this.style.__n6c84392df22e788425fc077a();
	}

	protected abstract string GetLabel();

	/// <summary>
	/// LoadMetrics must come first so that Build sees the glyph and its metrics.
	/// </summary>
	protected void Initialize()
	{
		this.LoadMetrics();
		this.Build();
	}

	private void LoadMetrics()
	{
		this.Glyph = this.parts.__n146bacefd0b526a9d2903b10().__n05ae6356c465cfa4782c3f73(this.GetContext());
		// If the lookup returns null, y, x and depth keep their previous values (0 on the first
		// run), and CreateElement later passes the null glyph on.
		if (this.Glyph == null)
		{
			return;
		}
		this.y = qw.afqk((double)this.Glyph.boju());
		this.x = qw.afqk((double)this.Glyph.bojl());
		this.depth = qw.afqk((double)this.Glyph.bojm());
	}

	protected abstract void Build();

	public void SetOffset(double value)
	{
		this.offset = value;
	}

	public double Offset()
	{
		return this.offset;
	}
}
