/*
 * Builds vector path geometry for an XPS document and gathers several small, largely independent
 * helpers. PathShapeBuilder turns rectangles, ellipses, regular polygons, arcs, pies and image
 * fills into path objects, all created against the one document it was given. TokenGroupRule sorts
 * parsed declaration tokens into three named groups by looking their text up in symbol tables that
 * it fetches from the parse context by kind number. WellKnownTypeMatcher holds one such table.
 * SymbolReference is a linked node that writes itself out as selector-like text. SubscriptionList
 * keeps and filters subscriber entries, and FontResolver4 picks or creates a cached font face and
 * records which characters it has to draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Aspose.Page.XPS.XpsModel;

/// <summary>
/// Provides methods and properties used to draw shapes through <see cref="T:Aspose.Page.XPS.XpsModel.XpsGraphicsBuilder" /> builder.
/// </summary>
internal sealed class PathShapeBuilder
{
	/// <summary>
	/// Keeps the document so that every path and segment this builder creates belongs to that same
	/// document.
	/// </summary>
	internal PathShapeBuilder(DocumentContext4 xpsDocument)
	{
		this.document = xpsDocument;
	}

	/// <summary>
	/// Draw rectangle
	/// </summary>
	/// <param name="rectangle">Rectangle coordinates and dimensions.</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildRectangle(RectangleF rectangle)
	{
		// Adding the move segment to the path returns the figure, and each later segment in the
		// chain is added to that figure.
		ClipElement xpsGeometryPath = new ClipElement(this.document);
		// The figure starts at the top-left corner and the polyline goes through top-right,
		// bottom-right and bottom-left. The closing edge back to the top-left corner is not given
		// as a point.
		xpsGeometryPath.frvx(new MoveSegment(this.document, new PointF(rectangle.Left, rectangle.Top), true)).frvx(new PolyLineSegment(this.document, new PointF[]
		{
			new PointF(rectangle.Right, rectangle.Top),
			new PointF(rectangle.Right, rectangle.Bottom),
			new PointF(rectangle.Left, rectangle.Bottom)
		}, true));
		return xpsGeometryPath;
	}

	/// <summary>
	/// Draw ellipse
	/// </summary>
	/// <param name="center">Center of ellipse</param>
	///  <param name="radiusX">Radius X</param>
	/// <param name="radiusY">Radius Y</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildEllipse(PointF center, float radiusX, float radiusY)
	{
		// The ellipse is one figure made of two half arcs that start at the leftmost point of the
		// ellipse.
		ClipElement xpsGeometryPath = new ClipElement(this.document);
		MoveSegment figure = xpsGeometryPath.frvx(new MoveSegment(this.document, new PointF(center.X - radiusX, center.Y), true));
		// The first arc runs clockwise from the left end of the horizontal axis to the right end,
		// spanning half the ellipse.
		figure.frvx(new ArcSegment(this.document, new PointF(center.X + radiusX, center.Y), new SizeF(radiusX, radiusY), 0f, true, XpsSweepDirection.Clockwise, true));
		// The second arc returns clockwise from the right end to the starting point, completing
		// the outline. Both arcs use radiusX and radiusY with no rotation.
		figure.frvx(new ArcSegment(this.document, new PointF(center.X - radiusX, center.Y), new SizeF(radiusX, radiusY), 0f, true, XpsSweepDirection.Clockwise, true));
		return xpsGeometryPath;
	}

	/// <summary>
	/// Draw circle
	/// </summary>
	/// <param name="center">Center of circle</param>
	/// <param name="radius">Circle radius</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildCircle(PointF center, float radius)
	{
		// A circle is an ellipse with equal radii, so this delegates with the one radius used for
		// both axes.
		return this.BuildEllipse(center, radius, radius);
	}

	/// <summary>
	/// Regular polygon
	/// </summary>
	/// <param name="vertexCount">Vertex count</param>
	/// <param name="center">Center</param>
	///  <param name="radius">Radius</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildPolygon(int vertexCount, PointF center, float radius)
	{
		// Two is accepted here. With vertexCount 2 the path is only the top point plus one point
		// straight below the center, so it forms a line rather than an area.
		if (vertexCount < 2)
		{
			throw new ArgumentException(StringTable5.Lookup(-844224097));
		}
		List<PointF> vertices = new List<PointF>();
		// dCoeff is the angle step between vertices. For example, 4 vertices give 2π/4 = π/2.
		double dCoeff = 6.283185307179586 / (double)vertexCount;
		// The loop starts at n = 1 because vertex 0, the top point (center.X, center.Y - radius),
		// becomes the move segment below. The polyline therefore gets vertexCount - 1 points.
		for (int n = 1; n < vertexCount; n++)
		{
			// Angles are measured from -π/2, so vertex 0 sits straight above the center when y
			// grows downward. Trace for 4 vertices, center (0,0), radius 10: n=1 gives (10,0), n=2
			// gives (0,10) and n=3 gives (-10,0).
			double angle = -1.5707963267948966 + dCoeff * (double)n;
			vertices.Add(new PointF(center.X + (float)((double)radius * Math.Cos(angle)), center.Y + (float)((double)radius * Math.Sin(angle))));
		}
		ClipElement xpsGeometryPath = new ClipElement(this.document);
		xpsGeometryPath.frvx(new MoveSegment(this.document, new PointF(center.X, center.Y - radius), true)).frvx(new PolyLineSegment(this.document, vertices.ToArray(), true));
		return xpsGeometryPath;
	}

	/// <summary>
	/// Regular polygon drawn around a circle of the given radius
	/// </summary>
	/// <param name="vertexCount">Vertex count</param>
	/// <param name="center">Center</param>
	/// <param name="radius">Radius</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildRegularPolygon(int vertexCount, PointF center, float radius)
	{
		// Fewer than three vertices cannot enclose a circle, so those counts throw before
		// BuildPolygon is reached.
		if (vertexCount >= 3)
		{
			// Dividing by cos(π/n) turns the given radius into the distance from the center to
			// each corner, so the middle of every edge lies at the given radius. For example, n=4
			// and radius 10 give 10 / cos(45°) ≈ 14.14.
			return this.BuildPolygon(vertexCount, center, (float)((double)radius / Math.Cos(3.141592653589793 / (double)vertexCount)));
		}
		throw new ArgumentException(StringTable5.Lookup(-844223923));
	}

	/// <summary>
	/// Draw a pie
	/// </summary>
	/// <param name="center">Center</param>
	/// <param name="radius">Radius</param>
	/// <param name="startAngle">Start angle</param>
	/// <param name="endAngle">End angle</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildPie(PointF center, float radius, float startAngle, float endAngle)
	{
		// Reuses BuildArc, so the pie's start, end, sweep and large-arc choice follow the arc
		// rules exactly.
		ClipElement xpsGeometryPath = this.BuildArc(center, radius, startAngle, endAngle);
		// Adds a polyline to the center onto the arc's first figure, which turns the arc into a
		// wedge. This depends on BuildArc producing its single figure at index 0 of the list that
		// febq returns.
		xpsGeometryPath.febq()[0].frvx(new PolyLineSegment(this.document, new PointF[]
		{
			center
		}, true));
		return xpsGeometryPath;
	}

	/// <summary>
	/// Draw an arc
	/// </summary>
	/// <param name="center">Center</param>
	/// <param name="radius">Radius</param>
	/// <param name="startAngle">Start angle</param>
	/// <param name="endAngle">End angle</param>
	/// <returns>New geometry path.</returns>
	public ClipElement BuildArc(PointF center, float radius, float startAngle, float endAngle)
	{
		ClipElement xpsGeometryPath = new ClipElement(this.document);
		// Angles come in degrees and are negated before conversion, so positive angles go upward
		// on a y-down surface. For example, startAngle 90 becomes -π/2 radians after the division
		// by 180, which gives the point (center.X, center.Y - radius).
		double dStart = -3.141592653589793 * (double)startAngle;
		MoveSegment figure = xpsGeometryPath.frvx(new MoveSegment(this.document, new PointF(center.X + (float)((double)radius * Math.Cos(dStart / 180.0)), center.Y + (float)((double)radius * Math.Sin(dStart / 180.0))), true));
		double dEnd = -3.141592653589793 * (double)endAngle;
		DocumentContext4 xpsDocument = this.document;
		// The end point is computed the same way as the start point, with the same negation and
		// degree conversion.
		PointF point = new PointF(center.X + (float)((double)radius * Math.Cos(dEnd / 180.0)), center.Y + (float)((double)radius * Math.Sin(dEnd / 180.0)));
		SizeF size = new SizeF(radius, radius);
		float rotationAngle = 0f;
		// The large-arc flag is set when the span exceeds 180 degrees. For example, 0 to 270 gives
		// 270 > 180, so the arc takes the long way, while 0 to 90 uses the short arc.
		bool isLargeArc = Math.Abs(endAngle - startAngle) > 180f;
		// A growing angle sweeps counterclockwise, which matches the negated angles above. Equal
		// start and end angles fall to Clockwise and give a zero-length arc.
		XpsSweepDirection sweepDirection = (endAngle > startAngle) ? XpsSweepDirection.Counterclockwise : XpsSweepDirection.Clockwise;
		figure.frvx(new ArcSegment(xpsDocument, point, size, rotationAngle, isLargeArc, sweepDirection, true));
		return xpsGeometryPath;
	}

	/// <summary>
	/// Draw an image
	/// </summary>
	/// <param name="path">Image path.</param>
	/// <param name="rectangle">Image coordinates and dimensions.</param>
	/// <param name="scaleMode">Image scale mode.</param>
	/// <returns>New XpsPath.</returns>
	public BrushedShape BuildImageFill(string path, RectangleF rectangle, ScaleFlags scaleMode)
	{
		// Throws only when both width and height are zero or negative.
		if (rectangle.Width <= 0f && rectangle.Height <= 0f)
		{
			throw new ArgumentException(StringTable5.Lookup(-844223877));
		}
		// The image is loaded once here to read its pixel size and resolution. The same resource
		// is later handed to the brush element as its image source.
		AssemblySource resource = AssemblySource.fwuy(this.document, path);
		// Resolution defaults to 72 per inch on both axes and is replaced by the image's own
		// values only when bit 4096 is set in its flags.
		float horizontalResolution = 72f;
		float verticalResolution = 72f;
		SizeF sourceRectangleSize = SizeF.Empty;
		// The Image is disposed at the end of the using block, so only the copied size and
		// resolution values are used after it.
		using (Image newPic = Image.FromStream(resource.cikj()))
		{
			if ((newPic.Flags & 4096) == 4096)
			{
				horizontalResolution = newPic.HorizontalResolution;
				verticalResolution = newPic.VerticalResolution;
			}
			sourceRectangleSize = newPic.Size;
		}
		// A 0×0 size means no usable pixels, and the message is formatted with the path that was
		// requested.
		if (sourceRectangleSize == SizeF.Empty)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844223941), path));
		}
		// Each flag decides whether that axis keeps the rectangle's value. Without the flag, the
		// axis is derived from the other axis so the picture's aspect ratio is kept.
		bool wInsensure = (scaleMode & ScaleFlags.WidthInsensitive) == ScaleFlags.WidthInsensitive;
		bool hInsensure = (scaleMode & ScaleFlags.HeightInsensitive) == ScaleFlags.HeightInsensitive;
		// For example, with a 200×100 image, a rectangle 50 high and no WidthInsensitive flag, the
		// width is 200 * 50 / 100 = 100.
		float width = wInsensure ? rectangle.Width : (sourceRectangleSize.Width * rectangle.Height / sourceRectangleSize.Height);
		// A zero rectangle width with HeightInsensitive unset gives a height of 0 here.
		float height = hInsensure ? rectangle.Height : (sourceRectangleSize.Height * rectangle.Width / sourceRectangleSize.Width);
		BrushedShape xpsPath = new BrushedShape(this.document, this.BuildRectangle(rectangle));
		// The first rectangle is the source area in 96-per-inch units. For example, 300 pixels at
		// 72 per inch become 300 * 96 / 72 = 400. The second rectangle places one tile at the
		// rectangle's top-left corner with the computed size.
		ElementNodeA backside = new ElementNodeA(this.document, resource, new RectangleF(0f, 0f, sourceRectangleSize.Width * 96f / horizontalResolution, sourceRectangleSize.Height * 96f / verticalResolution), new RectangleF(rectangle.Left, rectangle.Top, width, height));
		// With Tile mode the image repeats across the filled rectangle whenever the computed tile
		// is smaller than it.
		backside.cjia(XpsTileMode.Tile);
		xpsPath.cpwv(backside);
		return xpsPath;
	}

	/// <summary>
	/// The document shared by every element this builder creates.
	/// </summary>
	private readonly DocumentContext4 document;
}

/// <summary>
/// A rule of kind 335 that splits a declaration list into three named groups. The group names
/// returned by GetGroupNames are the same keys, in the same order, as the dictionary returned by
/// ClassifyTokens.
/// </summary>
internal sealed class TokenGroupRule : ArgumentListBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetRuleName()
	{
		return StringTable5.Lookup(-845013281);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 GetRuleKind()
	{
		return (ValueKind3)335;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsHidden()
	{
		return false;
	}

	protected override Dictionary<string, IList<Token4>> ClassifyTokens(ParseContext optimizerContext, Token4 declarations)
	{
		// The three symbol tables come from the matchers registered in the parse context under
		// kinds 334, 333 and 332. The cast assumes each of those matchers derives from
		// ColorKeywordBase.
		Registry2<CssValue> phColors = ((ColorKeywordBase)optimizerContext.eafu((ValueKind3)334)).GetSymbolTable();
		Registry2<CssValue> vColors = ((ColorKeywordBase)optimizerContext.eafu((ValueKind3)333)).GetSymbolTable();
		Registry2<CssValue> bColors = ((ColorKeywordBase)optimizerContext.eafu((ValueKind3)332)).GetSymbolTable();
		List<Token4> phDeclarations = new List<Token4>();
		List<Token4> vDeclarations = new List<Token4>();
		List<Token4> bDeclarations = new List<Token4>();
		foreach (Token4 declaration in ExpressionParser3.expr(declarations))
		{
			string propValueLow;
			// Only tokens of kind 35 and kind 36 are kept. Every other kind is skipped without
			// being recorded.
			switch (declaration.__n8122039cc8f56f8135d1af73())
			{
			case 35:
				// The token text is lowercased with the invariant culture, so table entries have
				// to be stored in lowercase to match.
				propValueLow = declaration.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant();
				// The three checks are independent. A token found in more than one table goes into
				// each matching group, and a token found in none is dropped.
				if (phColors.guzd(propValueLow) != null)
				{
					phDeclarations.Add(declaration);
				}
				if (vColors.guzd(propValueLow) != null)
				{
					vDeclarations.Add(declaration);
				}
				if (bColors.guzd(propValueLow) != null)
				{
					bDeclarations.Add(declaration);
				}
				continue;
			case 36:
				// Kind 36 tokens go only into the first group, without any table lookup.
				phDeclarations.Add(declaration);
				continue;
			default:
				continue;
			}
		}
		// All three keys are always present, even when a group's list is empty.
		return new Dictionary<string, IList<Token4>>
		{
			{
				StringTable5.Lookup(-844952171),
				phDeclarations
			},
			{
				StringTable5.Lookup(-844952157),
				vDeclarations
			},
			{
				StringTable5.Lookup(-844952142),
				bDeclarations
			}
		};
	}

	public override List<string> GetGroupNames()
	{
		return new List<string>
		{
			StringTable5.Lookup(-844952171),
			StringTable5.Lookup(-844952157),
			StringTable5.Lookup(-844952142)
		};
	}
}

/// <summary>
/// A matcher of kind 182 that is built in. Its symbol table is shared by all instances because it
/// is static.
/// </summary>
internal sealed class WellKnownTypeMatcher : ColorKeywordBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetMatcherName()
	{
		return StringTable5.Lookup(-844736650);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 GetMatcherKind()
	{
		return (ValueKind3)182;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsBuiltIn()
	{
		return true;
	}

	public override CssValue GetDefaultSymbol()
	{
		// The default symbol is the same value that the first table entry maps to.
		return Registry6.Defaults.enex;
	}

	public override Registry2<CssValue> GetSymbolTable()
	{
		return WellKnownTypeMatcher.symbols;
	}

	/// <summary>
	/// Static field initializers run before this constructor body, so symbols already exists when
	/// the 15 entries are added here.
	/// </summary>
	static WellKnownTypeMatcher()
	{
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988881), Registry6.Defaults.enex);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844863555), Registry6.Defaults.eney);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844990735), Registry6.Defaults.enez);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-845016507), Registry6.Defaults.enfa);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988876), Registry6.Defaults.enfb);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-845016461), Registry6.Defaults.enfc);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-845016575), Registry6.Defaults.enfd);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988727), Registry6.Defaults.enfe);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988697), Registry6.Defaults.enff);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988683), Registry6.Defaults.enfg);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988797), Registry6.Defaults.enfh);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844988780), Registry6.Defaults.enfi);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-845016489), Registry6.Defaults.enfj);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-845016475), Registry6.Defaults.enfk);
		WellKnownTypeMatcher.symbols.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
	}

	private static Registry2<CssValue> symbols = new Registry2<CssValue>();
}

/// <summary>
/// A node in a doubly linked chain that holds one selector part and can write that part out as
/// text. The detail field is shared by three enum views, so it must be read back with the getter
/// that matches the setter last used.
/// </summary>
internal sealed class SymbolReference
{
	public void Link(SymbolReference pred, NodeFlag comb)
	{
		// Link sets both directions of the connection and stores the combining flag on this node,
		// not on pred. Any earlier next node of pred is overwritten.
		pred.next = this;
		this.previous = pred;
		this.flag = comb;
	}

	public void SetHandle(ElementContext2 val)
	{
		this.handle = val;
	}

	public void SetLabel(AttributeKey3 key)
	{
		this.label = key;
	}

	public void SetArgument(Argument ival)
	{
		this.argument = ival;
	}

	public void SetKind(NodeKind3 type)
	{
		this.kind = type;
	}

	public void SetDetail(DetailKind pseudo)
	{
		// This overload and the two that follow all write the same integer field, so the last call
		// wins.
		this.detail = (int)pseudo;
	}

	public DetailKind GetDetailKind()
	{
		return (DetailKind)this.detail;
	}

	public void SetDetail(DataType2 pseudo)
	{
		this.detail = (int)pseudo;
	}

	public DataType2 GetRangeKind()
	{
		return (DataType2)this.detail;
	}

	public void SetDetail(IDomKey pclass)
	{
		this.detail = (int)pclass;
	}

	public IDomKey GetReferenceKind()
	{
		return (IDomKey)this.detail;
	}

	public void SetPayload(ValuePayload arg)
	{
		this.payload = arg;
	}

	public void SetArguments(Argument[] args)
	{
		this.arguments = args;
	}

	public void SetFormatter(RuleList2 lang)
	{
		this.formatter = lang;
	}

	public bool IsBracketed()
	{
		// True for kinds 4 through 10, which are exactly the kinds that AppendTo writes inside
		// square brackets.
		return this.kind == (NodeKind3)5 || this.kind == (NodeKind3)4 || this.kind == (NodeKind3)6 || (this.kind >= (NodeKind3)7 && this.kind <= (NodeKind3)10);
	}

	public bool IsPlainText()
	{
		return this.kind == (NodeKind3)14;
	}

	public bool IsOptional()
	{
		// True for any flag other than 0 and 1.
		return this.flag != (NodeFlag)1 && this.flag != (NodeFlag)0;
	}

	public string ToText()
	{
		// The builder comes from StringBuilderPool and is passed to StringBuilderPool.func only
		// after ToString has copied its text, so the result does not depend on the builder
		// afterwards.
		StringBuilder b = StringBuilderPool.funb();
		this.AppendTo(b);
		string result = b.ToString();
		StringBuilderPool.func(b);
		return result;
	}

	public void AppendTo(StringBuilder to)
	{
		// Kind 1 writes the resolved name, with the prefix and a '|' only when the prefix is not
		// empty according to AttributeKey3.cobl.
		if (this.kind == (NodeKind3)1)
		{
			ResolvedName qname = AttributeAccessor.cudy(this.handle);
			if (!AttributeKey3.cobl(qname.fexy))
			{
				to.Append(qname.fexy.coau());
				to.Append('|');
			}
			to.Append(qname.fexz.coau());
			return;
		}
		if (this.kind == (NodeKind3)2)
		{
			to.Append('#');
			to.Append(this.label.coau());
			return;
		}
		if (this.kind == (NodeKind3)3)
		{
			to.Append('.');
			to.Append(this.label.coau());
			return;
		}
		if (this.kind == (NodeKind3)14)
		{
			to.Append(this.label.coau());
			return;
		}
		// Kind 11 writes ':' followed by a fixed name chosen by the detail value. A detail value
		// with no case appends nothing.
		if (this.kind == (NodeKind3)11)
		{
			switch (this.GetDetailKind())
			{
			case (DetailKind)2:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950280));
				return;
			case (DetailKind)3:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950378));
				return;
			case (DetailKind)4:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950363));
				return;
			case (DetailKind)5:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950348));
				return;
			case (DetailKind)6:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950200));
				return;
			case (DetailKind)7:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950163));
				return;
			case (DetailKind)8:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950151));
				return;
			case (DetailKind)9:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950250));
				return;
			case (DetailKind)10:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844714505));
				return;
			case (DetailKind)1:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844716087));
				return;
			case (DetailKind)11:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950237));
				return;
			case (DetailKind)12:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845002871));
				return;
			case (DetailKind)13:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844764277));
				return;
			case (DetailKind)24:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950219));
				return;
			case (DetailKind)16:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950079));
				return;
			case (DetailKind)17:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845014425));
				return;
			case (DetailKind)18:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950059));
				return;
			case (DetailKind)19:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950042));
				return;
			case (DetailKind)20:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950025));
				return;
			case (DetailKind)21:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950024));
				return;
			case (DetailKind)22:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950123));
				return;
			case (DetailKind)23:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950107));
				return;
			case (DetailKind)14:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950092));
				return;
			case (DetailKind)15:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844844627));
				return;
			case (DetailKind)25:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845013281));
				return;
			case (DetailKind)26:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950088));
				return;
			case (DetailKind)27:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845014445));
				return;
			// Cases 28 to 34 also write an argument in parentheses, taken from formatter and
			// label, payload or the arguments array.
			case (DetailKind)28:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844875826));
				to.Append('(');
				this.formatter.AppendTo(to);
				to.Append(this.label);
				to.Append(')');
				return;
			case (DetailKind)30:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949940));
				to.Append('(');
				to.Append(this.payload.gqts());
				to.Append(')');
				return;
			case (DetailKind)31:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949924));
				to.Append('(');
				to.Append(this.payload.gqts());
				to.Append(')');
				return;
			case (DetailKind)32:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949897));
				to.Append('(');
				to.Append(this.payload.gqts());
				to.Append(')');
				return;
			case (DetailKind)33:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844950011));
				to.Append('(');
				to.Append(this.payload.gqts());
				to.Append(')');
				return;
			case (DetailKind)34:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844722838));
				to.Append('(');
				// Arguments are joined with a fixed separator that is written before every
				// argument except the first. An empty array gives "()".
				for (int i = 0; i < this.arguments.Length; i++)
				{
					if (i != 0)
					{
						to.Append(StringTable5.Lookup(-844758424));
					}
					to.Append(this.arguments[i].aucz());
				}
				to.Append(')');
				return;
			case (DetailKind)29:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844750737));
				to.Append('(');
				to.Append(this.label);
				to.Append(')');
				return;
			case (DetailKind)35:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845013281));
				return;
			case (DetailKind)36:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949986));
				return;
			case (DetailKind)37:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845007713));
				return;
			case (DetailKind)38:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949982));
				return;
			case (DetailKind)39:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949965));
				return;
			case (DetailKind)40:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949819));
				return;
			case (DetailKind)41:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949804));
				return;
			case (DetailKind)42:
				to.Append(':');
				to.Append(StringTable5.Lookup(-845015173));
				return;
			case (DetailKind)43:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844991597));
				return;
			case (DetailKind)44:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949792));
				return;
			case (DetailKind)45:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949771));
				return;
			case (DetailKind)46:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844791050));
				return;
			case (DetailKind)47:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949768));
				return;
			case (DetailKind)48:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949867));
				return;
			case (DetailKind)49:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949855));
				return;
			case (DetailKind)50:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844754321));
				return;
			case (DetailKind)51:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949831));
				return;
			case (DetailKind)52:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949674));
				return;
			case (DetailKind)53:
				to.Append(':');
				to.Append(StringTable5.Lookup(-844949672));
				return;
			}
		}
		else
		{
			if (this.kind == (NodeKind3)13)
			{
				// Values 1, 2 and 4 are matched directly. Any other value falls to the inner
				// switch, which handles 8 and 16, and every remaining value writes nothing.
				switch (this.GetReferenceKind())
				{
				case (IDomKey)1:
					to.Append(':');
					to.Append(StringTable5.Lookup(-844736165));
					return;
				case (IDomKey)2:
					to.Append(':');
					to.Append(StringTable5.Lookup(-844736838));
					return;
				default:
					switch (this.GetReferenceKind())
					{
					case (IDomKey)8:
						to.Append(':');
						to.Append(StringTable5.Lookup(-844844627));
						return;
					case (IDomKey)16:
						to.Append(':');
						to.Append(StringTable5.Lookup(-844949643));
						to.Append('(');
						to.Append(this.payload.gqts());
						to.Append(')');
						return;
					default:
						return;
					}
				case (IDomKey)4:
					to.Append(':');
					to.Append(StringTable5.Lookup(-844726658));
					return;
				}
			}
			// Kind 12 always writes the same prefix first, then either a fixed name for each known
			// DataType2 member or, for any other value, the label.
			if (this.kind == (NodeKind3)12)
			{
				switch (this.GetRangeKind())
				{
				case DataType2.FirstLine:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844985316));
					return;
				case DataType2.FirstLetter:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844985329));
					return;
				case DataType2.Selection:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844985301));
					return;
				case DataType2.Before:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844722508));
					return;
				case DataType2.After:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844729775));
					return;
				case DataType2.TargetText:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844949758));
					return;
				case DataType2.SpellingError:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844949744));
					return;
				case DataType2.GrammarError:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844949717));
					return;
				case DataType2.Placeholder:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844949561));
					return;
				case DataType2.Marker:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844714582));
					return;
				case DataType2.FileSelectorButton:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(StringTable5.Lookup(-844949547));
					return;
				default:
					to.Append(StringTable5.Lookup(-844949637));
					to.Append(this.label.coau());
					return;
				}
			}
			// Bracketed kinds write the resolved name, then for kinds 4 and 6 to 10 an operator
			// and the argument text. Kind 5 writes only the name between the brackets.
			if (this.IsBracketed())
			{
				to.Append('[');
				ResolvedName qname = AttributeAccessor.cudy(this.handle);
				if (!AttributeKey3.cobl(qname.fexy))
				{
					to.Append(qname.fexy.coau());
					to.Append('|');
				}
				to.Append(qname.fexz.coau());
				switch (this.kind)
				{
				case (NodeKind3)4:
					to.Append('=');
					to.Append(this.argument.aucz());
					break;
				case (NodeKind3)6:
					to.Append(StringTable5.Lookup(-844949526));
					to.Append(this.argument.aucz());
					break;
				case (NodeKind3)7:
					to.Append(StringTable5.Lookup(-844949519));
					to.Append(this.argument.aucz());
					break;
				case (NodeKind3)9:
					to.Append(StringTable5.Lookup(-844949512));
					to.Append(this.argument.aucz());
					break;
				case (NodeKind3)10:
					to.Append(StringTable5.Lookup(-844949617));
					to.Append(this.argument.aucz());
					break;
				case (NodeKind3)8:
					to.Append(StringTable5.Lookup(-844949610));
					to.Append(this.argument.aucz());
					break;
				}
				to.Append(']');
			}
		}
	}

	public SymbolReference GetRoot()
	{
		SymbolReference result;
		// Follows next links to the last node of the chain and returns it, which is this node
		// itself when next is null.
		for (result = this; result.next != null; result = result.next)
		{
		}
		return result;
	}

	/// <summary>
	/// Holds a DetailKind, DataType2 or IDomKey value stored as an int, as set by whichever
	/// SetDetail overload was called last.
	/// </summary>
	private int detail;

	public NodeFlag flag;

	public NodeKind3 kind;

	public SymbolReference previous;

	public SymbolReference next;

	public ElementContext2 handle;

	public AttributeKey3 label;

	public Argument argument;

	public ValuePayload payload;

	public Argument[] arguments;

	public RuleList2 formatter;
}

internal sealed partial class SubscriptionList : IEnumerable<SubscriptionList.Subscription>, IEnumerable, IDisposable
{
	public void Subscribe(Subscriber curr, ParameterDictionary owner)
	{
		// Plain entries are added in call order and duplicates are kept.
		this.subscriptions.Add(new SubscriptionList.Subscription(curr, owner));
	}

	public void Subscribe(Subscriber curr, ParameterDictionary owner, SubscriptionList.Subscription first)
	{
		// Wrapped entries carry type 2 and remember first, which RemoveChained later matches
		// against.
		this.subscriptions.Add(new SubscriptionList.WrappedSubscription(curr, owner, first));
	}

	internal int GetCount()
	{
		return this.subscriptions.Count;
	}

	public IEnumerator<SubscriptionList.Subscription> GetEnumerator()
	{
		// This returns the list's own enumerator, so calling Subscribe or any Remove method while
		// enumerating makes the next step throw InvalidOperationException.
		return this.subscriptions.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public void RemoveChained(SubscriptionList.Subscription curr)
	{
		for (int i = 0; i < this.subscriptions.Count; i++)
		{
			SubscriptionList.Subscription payload = this.subscriptions[i];
			// Only type 2 entries are cast to WrappedSubscription. Entries with any other type are
			// skipped before the cast.
			if (payload.type == 2 && ((SubscriptionList.WrappedSubscription)payload).first == curr)
			{
				this.subscriptions.RemoveAt(i);
				// Stepping the index back after RemoveAt makes the loop re-check the entry that
				// moved into this slot, so adjacent matches are not skipped.
				i--;
			}
		}
	}

	public void RemoveSubscriptions(Subscriber curr)
	{
		for (int i = 0; i < this.subscriptions.Count; i++)
		{
			SubscriptionList.Subscription payload = this.subscriptions[i];
			// Unlike RemoveAllFor, this removes only wrapped (type 2) entries for the subscriber
			// and keeps that subscriber's plain entries.
			if (payload.type == 2 && payload.subscriber == curr)
			{
				this.subscriptions.RemoveAt(i);
				i--;
			}
		}
	}

	public void RemoveAllFor(Subscriber curr)
	{
		for (int i = 0; i < this.subscriptions.Count; i++)
		{
			SubscriptionList.Subscription payload = this.subscriptions[i];
			// Removes every entry for the subscriber, whatever its type.
			if (payload.subscriber == curr)
			{
				this.subscriptions.RemoveAt(i);
				i--;
			}
		}
	}

	public void Dispose()
	{
		// Dispose only empties the list, and the object can still be used afterwards.
		this.subscriptions.Clear();
	}

	private List<SubscriptionList.Subscription> subscriptions = new List<SubscriptionList.Subscription>();

	private sealed class WrappedSubscription : SubscriptionList.Subscription
	{
		public WrappedSubscription(Subscriber curr, ParameterDictionary owner, SubscriptionList.Subscription first) : base(curr, owner, 2)
		{
			this.first = first;
		}

		public SubscriptionList.Subscription first;
	}

	internal partial class Subscription
	{
		protected Subscription(Subscriber curr, ParameterDictionary owner, byte type)
		{
			this.owner = owner;
			this.subscriber = curr;
			this.type = type;
		}

		public Subscriber subscriber;

		public ParameterDictionary owner;

		/// <summary>
		/// Value 2 marks a WrappedSubscription, and the Remove methods rely on it before casting.
		/// </summary>
		public byte type;
	}
}

internal sealed class FontResolver4
{
	/// <summary>
	/// Resolves a font for the family and style, reuses or creates a cached FontFace keyed by size,
	/// style and the entry's gnst value, and then records the characters of text on the font entry.
	/// Usage is recorded even when the face comes from the cache.
	/// </summary>
	internal static StyledFont ResolveFont(FontCache manager, string family, float sizeInPoints, FontStyle style, string text)
	{
		FontEntry4 fontSVG = manager.FindFont(family, style);
		if (fontSVG != null)
		{
			// When a font is found, style is reduced to the requested bits that the found font
			// lacks. For example, asking for Bold|Italic when gnsr reports Bold leaves only
			// Italic.
			FontStyle newStyle = FontStyle.Regular;
			if ((fontSVG.gnsr() & FontStyle.Bold) != (style & FontStyle.Bold))
			{
				if ((style & FontStyle.Bold) != FontStyle.Regular)
				{
					newStyle |= FontStyle.Bold;
				}
			}
			if ((fontSVG.gnsr() & FontStyle.Italic) != (style & FontStyle.Italic) && (style & FontStyle.Italic) != FontStyle.Regular)
			{
				newStyle |= FontStyle.Italic;
			}
			if ((fontSVG.gnsr() & FontStyle.Underline) != (style & FontStyle.Underline) && (style & FontStyle.Underline) != FontStyle.Regular)
			{
				newStyle |= FontStyle.Underline;
			}
			if ((fontSVG.gnsr() & FontStyle.Strikeout) != (style & FontStyle.Strikeout) && (style & FontStyle.Strikeout) != FontStyle.Regular)
			{
				newStyle |= FontStyle.Strikeout;
			}
			style = newStyle;
		}
		else
		{
			// When no font is found, a new entry is created from the default factory's Regular
			// font for the family, and the requested style is kept whole.
			fontSVG = manager.CreateFont(new StyledFont(sizeInPoints, style, FontFactory.GetDefault().ResolveFont(family, FontStyle.Regular, StringTable5.Lookup(-844734844))), family);
		}
		FontCache.FontKey key = new FontCache.FontKey(sizeInPoints, style, fontSVG.gnst());
		FontFace result;
		// The key uses the adjusted style, so requests that differ only in bits the font already
		// has share one FontFace.
		if (!manager.fontsByKey.TryGetValue(key, out result))
		{
			result = new FontFace(sizeInPoints, style, fontSVG.gnsp(), fontSVG);
			manager.fontsByKey[key] = result;
		}
		// A null text makes this loop throw NullReferenceException after the face has already been
		// cached.
		foreach (char chr in text)
		{
			if (chr < '\u0080')
			{
				// Characters below 0x80 are counted in the array returned by gnsw, indexed by
				// character code.
				fontSVG.gnsw()[(int)chr]++;
			}
			else if (!fontSVG.gnsv().ContainsKey(chr))
			{
				// Other characters are only registered with value 0 the first time they are seen.
				// Repeated occurrences do not change the stored value.
				fontSVG.gnsv()[chr] = 0;
			}
		}
		return result;
	}
}
