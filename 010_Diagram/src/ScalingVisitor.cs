/// <summary>
/// Rescales a visited drawing tree by two factors taken from the page setup. Visiting a PageSetup,
/// or a Drawing2 owned by one, records that drawing, sets xFactor from its document's ymn() and
/// yFactor from the negated ymq(), and gives it a new matrix; nodes visited before that use factors
/// of 1. Points are multiplied by the factors, text locations and Bezier points after first being
/// multiplied by 72; matrices keep their first four entries and scale only the last two.
/// Visit(Drawing2) leaves the recorded page drawing alone when Equals matches it.
/// </summary>
internal sealed class ScalingVisitor : NodeVisitor
{
	private Drawing2 mPageProps;
	private float xFactor = 1;
	private float yFactor = 1;

	public ScalingVisitor()
	{
	}

	public override void Visit(PageSetup v)
	{
		doPageProps(v, v[0] as Drawing2);
	}

	public override void Visit(Drawing2 v)
	{
		if (!v.Equals(mPageProps))
		{
			var pageSheet = v.GetOwner() as PageSetup;
			if (pageSheet != null)
			{
				doPageProps(pageSheet, v);
				return;
			}

			v.acoq(transform(v.GetDocument()));
				
		}
	}

	public override void Visit(ShapeGeometry v)
	{
		if (v.GetGeometryTarget() != null)
		{
			var geomShape = v.GetGeometryTarget() as GradientBrush;
			if (geomShape != null)
			{
				geomShape.jrx(new System.Drawing.RectangleF(geomShape.jrx().X, geomShape.jrx().Y, geomShape.jrx().Width * xFactor, geomShape.jrx().Height * yFactor));
				geomShape.acdc(transform(geomShape.acdc()));
			}
		}

		v.SetTransform(transform(v.GetDocument()));
	}

	public override void Visit(PointPath v)
	{
		for (int i = 0; i < v.GetPoints().Count; i++)
		{
			var point = (System.Drawing.PointF) v.GetPoints()[i];
			v.GetPoints()[i] = transform(point.X, point.Y);
		}
	}

	public override void Visit(TextShape v)
	{
		v.SetLocation(transform(v.GetLocation().X * 72, v.GetLocation().Y * 72));
		v.SetBrush(transform(v.GetDocument()));

		if (v.GetTextStyle().yeq() < 1)
		{
			v.GetTextStyle().yef((v.GetTextStyle().yeq() * xFactor * 72));
		}
	}

	public override void Visit(BezierSegment2 v)
	{
		var top = new BezierSegment();
		top.SetStartPoint(transform(v.gmr().GetStartPoint().X * 72, v.gmr().GetStartPoint().Y * 72));
		top.SetControl1(transform(v.gmr().GetControl1().X * 72, v.gmr().GetControl1().Y * 72));
		top.SetControl2(transform(v.gmr().GetControl2().X * 72, v.gmr().GetControl2().Y * 72));
		top.SetEndPoint(transform(v.gmr().GetEndPoint().X * 72, v.gmr().GetEndPoint().Y * 72));
		v.gmr(top);
	}

	public override void Visit(EmbeddedImage v)
	{
		v.SetLocation(transform(v.GetLocation().X, v.GetLocation().Y));
		v.SetSize(new System.Drawing.SizeF(v.GetSize().Width * xFactor, v.GetSize().Height * yFactor));
	}

	private void doPageProps(PageSetup v, Drawing2 p)
	{
		mPageProps = p;
		xFactor = mPageProps.GetDocument().ymn();
		yFactor = -mPageProps.GetDocument().ymq();
		mPageProps.acoq(new TransformMatrix(1, mPageProps.GetDocument().ymo(), mPageProps.GetDocument().ymp(), -1, mPageProps.GetDocument().ymr(), mPageProps.GetDocument().yms()));
	}

	private System.Drawing.PointF transform(float x, float y)
	{
		return new System.Drawing.PointF(x * xFactor, y * yFactor);
	}

	private TransformMatrix transform(TransformMatrix m)
	{
		if (m != null)
		{
			var newMatrix = new TransformMatrix(m.ymn(), m.ymo(), m.ymp(), m.ymq(), m.ymr() * xFactor, m.yms() * yFactor);
			return newMatrix;
		}

		return null;
	}
}
