internal sealed partial class Connector : ohm
{
	internal Connector(PageContext root, System.Collections.Generic.List<Stroke> strokes, System.Drawing.PointF start, System.Drawing.PointF end)
		: base(root, strokes)
	{
		startPoint = start;
		endPoint = end;
	}

	internal Connector(PageContext root, System.Drawing.PointF start, System.Drawing.PointF end)
		: base(root, new System.Collections.Generic.List<Stroke>())
	{
		startPoint = start;
		endPoint = end;
	}

	/// <summary>
	/// Both end points are read from attributes of the element before base.ReadXml reads the rest
	/// of the same element.
	/// </summary>
	internal override void ReadXml(System.Xml.XmlElement element)
	{
		startPoint = ElementFactory.ebeh(element, StringTable.foup(619313673), true);
		endPoint = ElementFactory.ebeh(element, StringTable.foup(619313690), true);
		base.ReadXml(element);
	}

	internal override void Accept(ShapeVisitor builder)
	{
		builder.__n0bd6cb63285d4b10c8f85484(this);
	}

	public System.Drawing.PointF GetStartPoint()
	{
		return startPoint;
	}

	public void SetStartPoint(System.Drawing.PointF value)
	{
		startPoint = value;
	}

	public System.Drawing.PointF GetEndPoint()
	{
		return endPoint;
	}

	public void SetEndPoint(System.Drawing.PointF value)
	{
		endPoint = value;
	}

	internal override void CheckChild()
	{
		base.CheckChild();
	}

	public Connector CloneNode()
	{
		// The cast expects the copy routine to hand back a Connector; any other type throws
		// InvalidCastException.
		Connector newLine = (Connector)__n8a01598f886420f771a285e5(true, emmu);
		return newLine;
	}

	internal override AnchorBase Clone(bool CloneContents, PageContext newRoot)
	{
		emne();
		// The new connector starts with an empty stroke list and no end points of its own; the
		// step chosen by CloneContents runs first, then CopyFrom supplies the end points, so they
		// are copied whichever branch ran.
		Connector ret = new Connector(newRoot, new System.Collections.Generic.List<Stroke>());
		if (CloneContents)
		{
			ret.__n0925045f618cdd3facfdf94d(this);
		}
		else
		{
			ret.__ndb20a957e22aa9809b962a9e(this);
		}

		ret.CopyFrom(this);
		return ret;
	}

	internal override void CopyFrom(AnchorBase sample)
	{
		// A sample that is not a Connector throws InvalidCastException here. PointF is a struct,
		// so the two points are copied by value and later SetStartPoint or SetEndPoint calls on
		// either connector do not affect the other.
		Connector sampleLine = (Connector)sample;
		startPoint = sampleLine.startPoint;
		endPoint = sampleLine.endPoint;
		base.CopyFrom(sampleLine);
	}
}
