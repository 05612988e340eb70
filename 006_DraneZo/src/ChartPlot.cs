/*
 * Gathers the parts of a plot and builds them into one string in BuildPathString. Markers and
 * segments go into one ordered Elements collection. Labels and annotation records go into their
 * own lists. AddMarker and AddSegment stamp each element with NextIndex and pass it with Elements
 * to RuntimeHelper.crdg. AssignIndices later sorts Elements into Points and Segments and stamps
 * each item again with its position. The overrides keyed by numeric tag give outside callers read,
 * write and call access to these fields and methods.
 */
using System;

internal sealed class ChartPlot : ModelBase, IGraphicsContext3
{
	public double Width;
	public double Height;
	public object Payload;
	public ItemList<object> Labels;
	public ItemList<object> Annotations;
	public StyleSet Style;
	/// <summary>
	/// Stamp given to the next marker or accepted segment. It advances only inside AddMarker and
	/// AddSegment.
	/// </summary>
	public int NextIndex;
	public ItemList<object> Points;
	public ItemList<object> Segments;
	/// <summary>
	/// Ordered mix of MarkerElement and SegmentElement items. Both BuildPathString and
	/// AssignIndices walk it by index.
	/// </summary>
	public IIndexedCollection2 Elements;
	/// <summary>
	/// Marker most recently given to AddMarker or set through tag 1570438939. It is null after
	/// Initialize, and GetTransform returns it.
	/// </summary>
	public MarkerElement LastPoint;
	/// <summary>
	/// Sequence number written into each AddRangeRecord entry and then advanced.
	/// </summary>
	public int RecordCount;

	public ChartPlot(Dimension<double> width, Dimension<double> height)
	{
		Initialize(this, width, height);
	}

	/// <summary>
	/// Resets all state. Every list is made new, the counters start at zero, LastPoint is cleared,
	/// and Width and Height come from each Dimension's gidu. The constructor calls it before any
	/// list is used.
	/// </summary>
	protected static void Initialize(ChartPlot _this, Dimension<double> width, Dimension<double> height)
	{
		_this.RecordCount = 0;
		_this.Segments = new ItemList<object>();
		_this.Annotations = new ItemList<object>();
		_this.Points = new ItemList<object>();
		_this.Labels = new ItemList<object>();
		_this.Elements = new ItemList<object>();
		_this.Width = width.gidu;
		_this.Height = height.gidu;
		_this.NextIndex = 0;
		_this.LastPoint = null;
	}

	public MarkerElement GetTransform()
	{
		MarkerElement result = LastPoint;
		return result;
	}

	/// <summary>
	/// Stamps each MarkerElement in Elements with its position and passes it to Points.dkzx, and
	/// does the same for each SegmentElement with Segments. Items of any other type are skipped but
	/// still use up a position. Example: for [marker, segment, other, marker] the markers get 0 and
	/// 3 and the segment gets 1.
	/// </summary>
	public void AssignIndices()
	{
		// Once Points or Segments reports a dkzm above zero, the method returns at once. Elements
		// added after that are then not sorted into either list.
		if (Points.dkzm > 0 || Segments.dkzm > 0)
		{
			return;
		}

		int i = 0;
		IIndexedCollection2 elements = Elements;

		while (i < (int)RuntimeHelper.crdd(elements, StringTable.gqox(-1695758731), 520590566, true))
		{
			object element = elements[i];

			// The position is taken before the increment, so the first item gets 0.
			int num2 = i;
			i++;

			object obj = element;

			if (obj is MarkerElement)
			{
				((MarkerElement)obj).dhqv = num2;
				Points.dkzx(obj);

				continue;
			}

			if (obj is SegmentElement)
			{
				((SegmentElement)obj).amcv = num2;
				Segments.dkzx(obj);
			}
		}
	}

	/// <summary>
	/// The marker from settings.GetFont() goes through AddMarker, so it gets a stamp and becomes
	/// LastPoint.
	/// </summary>
	public void AddShape(IStyleSettings settings)
	{
		AddMarker(settings.GetFont());
	}

	/// <summary>
	/// Runs AssignIndices first, so Points is filled from Elements before it is returned.
	/// </summary>
	public ItemList<object> GetPoints()
	{
		AssignIndices();
		ItemList<object> result = Points;
		return result;
	}

	public StyleSet GetStyle()
	{
		StyleSet result = Style;
		return result;
	}

	public ChartPlot GetFontInfo()
	{
		return this;
	}

	/// <summary>
	/// The segment built by the border goes through AddSegment, which may drop it.
	/// </summary>
	public void AddBorder(IBorderStyle border)
	{
		AddSegment(border.__nd7a5a2644eeda93c17965043());
	}

	/// <summary>
	/// Stamps the marker with NextIndex, makes it LastPoint, passes Elements and the marker to
	/// RuntimeHelper.crdg, then advances NextIndex.
	/// </summary>
	public void AddMarker(MarkerElement marker)
	{
		marker.dhqv = NextIndex;
		LastPoint = marker;
		RuntimeHelper.crdl(RuntimeHelper.crdg(Elements, StringTable.gqox(-1696569011), 1247875546, new object[]
		{
			marker
		}));
		NextIndex++;
	}

	public void AddSegment(SegmentElement segment)
	{
		// Segments whose __nab0518d1dd97153d65e953c5 value is 1.0 or less are ignored. They get no
		// stamp and NextIndex does not move.
		if (segment.__nab0518d1dd97153d65e953c5() > 1.0)
		{
			segment.amcv = NextIndex;
			RuntimeHelper.crdl(RuntimeHelper.crdg(Elements, StringTable.gqox(-1696569011), 1247875546, new object[]
			{
				segment
			}));
			NextIndex++;
		}
	}

	public void AddAnnotation(object annotation)
	{
		Annotations.dkzx(annotation);
	}

	/// <summary>
	/// Normalizes the two corners before storing them. Example: X1 5, Y1 2, X2 1, Y2 8 gives min x
	/// 1, min y 2, max x 5, max y 8.
	/// </summary>
	public void AddRangeRecord(double X1, double Y1, double X2, double Y2, string strText, int nPageNum)
	{
		double val = Math.Min(X1, X2);
		double val2 = Math.Min(Y1, Y2);
		double val3 = Math.Max(X1, X2);
		double val4 = Math.Max(Y1, Y2);
		// The doubles go in the order max y, min y, min x, RecordCount, page number, max x, next
		// to the id array before them. The record takes RecordCount before it is advanced.
		AddAnnotation(new DataRecord(new int[]
		{
			764073791,
			1247572323
		}, new object[]
		{
			false,
			strText
		}, new int[]
		{
			4202101,
			437082891,
			847852583,
			1041537810,
			1717616342,
			2089909180
		}, new double[]
		{
			val4,
			val2,
			val,
			RecordCount,
			nPageNum,
			val3
		}));
		RecordCount++;
	}

	/// <summary>
	/// The label's y bounds span dist_y and dist_y + width, and its x bounds span dist_x and dist_x
	/// + height. amcn and amcl always get the larger end, and glfe and glfd keep the signs.
	/// </summary>
	public void DrawText(Axis axis, double dist_x, double dist_y, string text, double height, double width)
	{
		BoundedLabel item = new BoundedLabel(axis, text, false, (LabelStyle)null);

		// Example: dist_y 10 with width -4 sets amco 6 and amcn 10. With width 4 it sets amco 10
		// and amcn 14.
		if (width >= 0.0)
		{
			item.amcn = dist_y + width;
			item.amco = dist_y;
		}
		else
		{
			item.amco = dist_y + width;
			item.amcn = dist_y;
		}

		if (height >= 0.0)
		{
			item.amcl = dist_x + height;
			item.amcm = dist_x;
		}
		else
		{
			item.amcm = dist_x + height;
			item.amcl = dist_x;
		}

		item.glfd = height;
		item.glfe = width;
		Labels.dkzx(item);
	}

	/// <summary>
	/// Calls GetSegments, so Segments is filled, then passes one DefaultFormatter to segments.dlaa.
	/// The formatter is made on first use and kept in the static DefaultFormatter.flis, so every
	/// plot shares it.
	/// </summary>
	public void ApplyDefaultFormatter()
	{
		ItemList<object> segments = GetSegments();
		DefaultFormatter formatter = DefaultFormatter.flis;

		if (formatter == null)
		{
			formatter = new DefaultFormatter();
			DefaultFormatter.flis = formatter;
		}

		segments.dlaa(formatter);
	}

	public ItemList<object> GetSegments()
	{
		AssignIndices();

		return Segments;
	}

	public ItemList<object> GetAnnotations()
	{
		ItemList<object> result = Annotations;
		return result;
	}

	/// <summary>
	/// Builds its text with RuntimeHelper.creb in this order: a header with Width and Height run
	/// through RuntimeHelper.crdx, then each marker's and segment's __n0778624f1459ba6911951dfb in
	/// Elements order, then two fixed pieces, then one entry per label, then a closing piece.
	/// </summary>
	public string BuildPathString()
	{
		string text = string.Empty;
		text = RuntimeHelper.creb(text,
			RuntimeHelper.creb(
				RuntimeHelper.creb(
					RuntimeHelper.creb(
						RuntimeHelper.creb(
							RuntimeHelper.creb(StringTable.gqox(-1694510140), RuntimeHelper.crdx(Width)),
							StringTable.gqox(-1694510287)),
						RuntimeHelper.crdx(Height)),
					StringTable.gqox(-1694510302)),
				StringTable.gqox(-1694510326)));

		IIndexedCollection2 elements = Elements;
		int num = 0;

		while (num < (int)RuntimeHelper.crdd(elements, StringTable.gqox(-1695758731), 520590566, true))
		{
			object obj = elements[num];
			num++;

			if (obj is MarkerElement)
			{
				text = RuntimeHelper.creb(text, ((MarkerElement)obj).__n0778624f1459ba6911951dfb());
				continue;
			}

			if (obj is SegmentElement)
			{
				text = RuntimeHelper.creb(text, ((SegmentElement)obj).__n0778624f1459ba6911951dfb());
			}
		}

		text = RuntimeHelper.creb(text,
			StringTable.gqox(-1694510246));

		text = RuntimeHelper.creb(text,
			StringTable.gqox(-1694510266));

		int i = 0;
		ItemList<object> labels = Labels;

		while (i < labels.dkzm)
		{
			BoundedLabel label = (BoundedLabel)labels[i];
			i++;
			double num2 = 0.0;
			double num3 = 0.0;

			// The sign of glfe picks the bound equal to the original dist_y. For dist_y 10, width
			// -4 gives amcn 10 and width 4 gives amco 10. The x choice below does the same with
			// glfd and dist_x.
			if (label.glfe >= 0.0)
			{
				num3 = label.amco;
			}
			else
			{
				num3 = label.amcn;
			}

			if (label.glfd >= 0.0)
			{
				num2 = label.amcm;
			}
			else
			{
				num2 = label.amcl;
			}

			// Each label entry holds x, y, glfb, glfd and glfe in that order, with the same table
			// piece between each pair.
			text = RuntimeHelper.creb(text,
				RuntimeHelper.creb(
					RuntimeHelper.creb(
						RuntimeHelper.creb(
							RuntimeHelper.creb(
								RuntimeHelper.creb(
									RuntimeHelper.creb(
										RuntimeHelper.creb(
											RuntimeHelper.creb(
												RuntimeHelper.creb(
													RuntimeHelper.creb(StringTable.gqox(-1694510927), RuntimeHelper.crdx(num2)),
													StringTable.gqox(-1695621425)),
												RuntimeHelper.crdx(num3)),
											StringTable.gqox(-1695621425)),
										label.glfb),
									StringTable.gqox(-1695621425)),
								RuntimeHelper.crdx(label.glfd)),
							StringTable.gqox(-1695621425)),
						RuntimeHelper.crdx(label.glfe)),
					StringTable.gqox(-1694510942)));
		}

		text = RuntimeHelper.creb(text,
			StringTable.gqox(-1694510957));

		return text;
	}

	/// <summary>
	/// For the integer fields the int cast truncates, so 3.9 stores 3. Payload keeps the boxed
	/// double. Every handled tag returns Value unchanged, and unknown tags go to the base class.
	/// </summary>
	public override double SetNumericProperty(string PropName, int Tag, double Value, bool bUnknownParam)
	{
		switch (Tag)
		{
			case 1205640014:
				RecordCount = (int)Value;
				return Value;
			case 1327123599:
				NextIndex = (int)Value;
				return Value;
			case 773907251:
				Payload = Value;
				return Value;
			case 920681479:
				Height = Value;
				return Value;
			case 1569727974:
				Width = Value;
				return Value;
			default:
				return base.SetNumericProperty(PropName, Tag, Value, bUnknownParam);
		}
	}

	/// <summary>
	/// List tags store the result of ItemList.dkzp on the given collection, but tag 63190583 stores
	/// the collection itself as Elements. Setting a Points or Segments list that reports dkzm above
	/// zero stops AssignIndices from filling either list.
	/// </summary>
	public override object SetObjectProperty(string PropName, int Tag, object Value, bool bUnknownParam)
	{
		switch (Tag)
		{
			case 1205640014:
				RecordCount = RuntimeHelper.crdl(Value);
				return Value;
			case 1570438939:
				LastPoint = (MarkerElement)Value;
				return Value;
			case 63190583:
				Elements = (IIndexedCollection2)Value;
				return Value;
			case 2060351139:
				Segments = ItemList<object>.dkzp<object>((IIndexedCollection2)Value);
				return Value;
			case 1029114670:
				Points = ItemList<object>.dkzp<object>((IIndexedCollection2)Value);
				return Value;
			case 1327123599:
				NextIndex = RuntimeHelper.crdl(Value);
				return Value;
			case 1679795645:
				Style = (StyleSet)Value;
				return Value;
			case 868013412:
				Annotations = ItemList<object>.dkzp<object>((IIndexedCollection2)Value);
				return Value;
			case 858178776:
				Labels = ItemList<object>.dkzp<object>((IIndexedCollection2)Value);
				return Value;
			case 773907251:
				Payload = Value;
				return Value;
			case 920681479:
				Height = RuntimeHelper.crdk(Value);
				return Value;
			case 1569727974:
				Width = RuntimeHelper.crdk(Value);
				return Value;
			default:
				return base.SetObjectProperty(PropName, Tag, Value, bUnknownParam);
		}
	}

	/// <summary>
	/// Field tags return the field. Tags 480335491 and 1350859534 go through GetSegments and
	/// GetPoints and so run AssignIndices, while 2060351139 and 1029114670 return the lists as they
	/// stand. Every other tag here returns a MemberProxy bound to this object, under an id that
	/// InvokeMethod also handles.
	/// </summary>
	public override object GetObjectProperty(string strName, int nMemeberID, bool bUnknownParam, bool bIsCreatable, bool bDeclOnly)
	{
		switch (nMemeberID)
		{
			case 23944:
				return new MemberProxy(this, StringTable.gqox(-1694511040), 23944);
			case 59687377:
				return new MemberProxy(this, StringTable.gqox(-1694510620), 59687377);
			case 63190583:
				return Elements;
			case 110045286:
				return new MemberProxy(this, StringTable.gqox(-1696008487), 110045286);
			case 337445660:
				return new MemberProxy(this, StringTable.gqox(-1694507603), 337445660);
			case 338548581:
				return new MemberProxy(this, StringTable.gqox(-1694510691), 338548581);
			case 416347598:
				return new MemberProxy(this, StringTable.gqox(-1694511067), 416347598);
			case 480335491:
				return GetSegments();
			case 543384013:
				return new MemberProxy(this, StringTable.gqox(-1694510863), 543384013);
			case 773907251:
				return Payload;
			case 850958123:
				return new MemberProxy(this, StringTable.gqox(-1694511088), 850958123);
			case 858178776:
				return Labels;
			case 868013412:
				return Annotations;
			case 881044603:
				return new MemberProxy(this, StringTable.gqox(-1694511007), 881044603);
			case 918963578:
				return new MemberProxy(this, StringTable.gqox(-1694511050), 918963578);
			case 920681479:
				return Height;
			case 989229556:
				return new MemberProxy(this, StringTable.gqox(-1694510675), 989229556);
			case 1029114670:
				return Points;
			case 1205640014:
				return RecordCount;
			case 1223912842:
				return new MemberProxy(this, StringTable.gqox(-1694510600), 1223912842);
			case 1327123599:
				return NextIndex;
			case 1350859534:
				return GetPoints();
			case 1569727974:
				return Width;
			case 1570438939:
				return LastPoint;
			case 1577396826:
				return new MemberProxy(this, StringTable.gqox(-1694510882), 1577396826);
			case 1679795645:
				return Style;
			case 1756383582:
				return new MemberProxy(this, StringTable.gqox(-1694510981), 1756383582);
			case 1968883651:
				return new MemberProxy(this, StringTable.gqox(-1694510707), 1968883651);
			case 2001540509:
				return GetStyle();
			case 2028229477:
				return new MemberProxy(this, StringTable.gqox(-1694510902), 2028229477);
			case 2060351139:
				return Segments;
			default:
				return base.GetObjectProperty(strName, nMemeberID, bUnknownParam, bIsCreatable, bDeclOnly);
		}
	}

	/// <summary>
	/// Reads back the same five tags SetNumericProperty writes, with Payload run through
	/// RuntimeHelper.crdk. A tag the switch misses falls through to the base call.
	/// </summary>
	public override double __n8ea3cabf7c2f3137ed85646a(string strName, int nMemeberID, bool bUnknownParam, bool bSetting)
	{
		if (nMemeberID != 773907251)
		{
			switch (nMemeberID)
			{
				case 920681479:
					return Height;
				case 1205640014:
					return RecordCount;
				case 1327123599:
					return NextIndex;
				case 1569727974:
					return Width;
			}
		}
		else
		{
			return RuntimeHelper.crdk(Payload);
		}
		return base.__n8ea3cabf7c2f3137ed85646a(strName, nMemeberID, bUnknownParam, bSetting);
	}

	/// <summary>
	/// Converts the positional Args with RuntimeHelper.crdk, crdx and crdl, or by casts, then calls
	/// the matching method. Methods with no result return null, and unknown ids go to the base
	/// class.
	/// </summary>
	public override object InvokeMethod(string strName, int nMemeberID, object[] Args)
	{
		switch (nMemeberID)
		{
			case 23944:
				return GetFontInfo();
			case 59687377:
				return GetTransform();
			case 110045286:
				AddMarker((MarkerElement)Args[0]);
				return null;
			case 337445660:
				return BuildPathString();
			case 338548581:
				return GetPoints();
			case 416347598:
				AddRangeRecord(RuntimeHelper.crdk(Args[0]), RuntimeHelper.crdk(Args[1]), RuntimeHelper.crdk(Args[2]), RuntimeHelper.crdk(Args[3]), RuntimeHelper.crdx(Args[4]), RuntimeHelper.crdl(Args[5]));
				return null;
			case 543384013:
				return GetAnnotations();
			case 850958123:
				AddAnnotation(Args[0]);
				return null;
			case 881044603:
				AddBorder((IBorderStyle)Args[0]);
				return null;
			case 918963578:
				DrawText((Axis)Args[0], RuntimeHelper.crdk(Args[1]), RuntimeHelper.crdk(Args[2]), RuntimeHelper.crdx(Args[3]), RuntimeHelper.crdk(Args[4]), RuntimeHelper.crdk(Args[5]));
				return null;
			case 989229556:
				return GetStyle();
			case 1223912842:
				AssignIndices();
				return null;
			case 1577396826:
				return GetSegments();
			case 1756383582:
				AddSegment((SegmentElement)Args[0]);
				return null;
			case 1968883651:
				AddShape((IStyleSettings)Args[0]);
				return null;
			case 2028229477:
				ApplyDefaultFormatter();
				return null;
			default:
				return base.InvokeMethod(strName, nMemeberID, Args);
		}
	}

	/// <summary>
	/// Adds fifteen names from the string table, then lets the base class add its own.
	/// </summary>
	public override void ListPropertyNames(ItemList<string> ArrUnknownPropAndMethNames)
	{
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510634));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510650));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1696015522));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510795));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510811));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510823));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1695995699));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510845));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510740));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510751));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510767));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1694510779));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1695864252));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1695754759));
		ArrUnknownPropAndMethNames.dkzx(StringTable.gqox(-1695757607));
		base.ListPropertyNames(ArrUnknownPropAndMethNames);
	}
}
