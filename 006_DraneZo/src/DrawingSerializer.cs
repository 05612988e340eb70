using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

/// <summary>
/// Write and End calls must nest exactly like the elements they produce, because scopes is pushed
/// and popped in step with them.
/// </summary>
internal sealed class DrawingSerializer
{
    private readonly Document5 document;
    /// <summary>
    /// Built once from the document's output text writer; every element and attribute passes
    /// through it or the inner writer it exposes.
    /// </summary>
    private readonly AttributeWriter writer;
    /// <summary>
    /// One list per open scope, holding attribute names written from node data. Stack.Peek throws
    /// when the stack is empty, so any method that records a name needs a BeginScope before it.
    /// </summary>
    private readonly Stack<List<string>> scopes = new Stack<List<string>>();

    internal DrawingSerializer(Document5 dict)
    {
        this.document = dict;
        this.writer = new AttributeWriter(dict.GetOutput().GetTextWriter(), true);
    }

    #region DEM New_Format_Tree
    /// <summary>
    /// Starts the output document and writes two fixed attribute pairs. No scope is pushed, so
    /// nothing here is recorded for CheckReference.
    /// </summary>
    internal void WriteHeader(ConfigEntry2 sdeState)
    {
        writer.StartDocument(StringDecoder2.GetString(1580238715));
        WriteAttribute(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580251880), false);
        WriteAttribute(StringDecoder2.GetString(1580238603), StringDecoder2.GetString(1580238617), false);
    }

    /// <summary>
    /// Closes the document opened by WriteHeader, so it must follow every other call.
    /// </summary>
    internal void WriteFooter(ConfigEntry2 sdeState)
    {
        writer.EndDocument();
    }

    /// <summary>
    /// Pushes a scope but opens no element, so its attributes land on whatever element is current;
    /// EndLayer only pops the scope.
    /// </summary>
    internal void WriteLayer(SizedElement tpage)
    {
        BeginScope(tpage);

        WriteAttribute(StringDecoder2.GetString(1580670569), tpage.GetCulture(), false);
        WriteAttribute(StringDecoder2.GetString(1580725513), ValueConverter5.FormatFloatClamped(tpage.GetHeight()), false);
        WriteAttribute(StringDecoder2.GetString(1580722793), ValueConverter5.FormatFloatClamped(tpage.GetWidth()), false);
        if (!string.IsNullOrEmpty(tpage.name))
        {
            // ResolveName may return null, in which case the raw name is written unchanged.
            WriteAttribute(StringDecoder2.GetString(1580722739), document.ResolveName(tpage.name) ?? tpage.name, false);
        }

        // When a custom tag is set, it is emitted as a comment after the attributes, formatted
        // into a decoded template.
        if (!string.IsNullOrEmpty(document.GetOptions().GetCustomTag()))
        {
            writer.GetWriter().WriteComment(string.Format(StringDecoder2.GetString(1580238841), document.GetOptions().GetCustomTag()));
        }
    }

    internal void EndLayer(SizedElement tpage)
    {
        EndScope();
    }

    internal void WriteGroup(ConstraintCarrier tsec)
    {
        // StartElement must come before BeginScope, because BeginScope may already write
        // attributes onto this element.
        writer.StartElement(StringDecoder2.GetString(1580238726));
        BeginScope(tsec);

        // Scale is written only below 1: 0.5 is emitted, while 1 or more is omitted.
        if (tsec.GetScale() < 1f)
        {
            WriteAttribute(StringDecoder2.GetString(1581224696), ValueConverter5.FormatFloatRound(tsec.GetScale()), false);
        }

        if (!string.IsNullOrEmpty(tsec.name))
        {
            WriteAttribute(StringDecoder2.GetString(1580722739), document.ResolveName(tsec.name) ?? tsec.name, false);
        }

        // The source id is looked up only for a target that is not a NamedExpression, or one the
        // document has registered; an empty id writes nothing.
        if (tsec.GetTarget() != null && (!(tsec.GetTarget() is NamedExpression) ||
                                    document.IsRegistered((NamedExpression) tsec.GetTarget())))
        {
            var id = document.GetSourceId(tsec.GetTarget());
            if (!string.IsNullOrEmpty(id))
            {
                WriteAttribute(StringDecoder2.GetString(1580237250), id, false);
            }
        }

        // The default None is left out; any other constraint is written by its enum member name.
        if (tsec.GetConstraint() != ConstraintInfo.None)
        {
            WriteAttribute(StringDecoder2.GetString(1581224590), Enum.GetName(typeof(ConstraintInfo), tsec.GetConstraint()), false);
        }
    }

    internal void EndGroup(ConstraintCarrier tsec)
    {
        // EndScope runs before EndElement, mirroring the opening order.
        EndScope();
        writer.EndElement();
    }

    internal void WriteStyledShape(ShapeLayer2 te)
    {
        writer.StartElement(StringDecoder2.GetString(1580238528));
        BeginScope(te);

        string sId;
        // Fractions go through WriteFractionAttribute, which writes only ObjectHandles whose value
        // is at least 1.
        if (te.GetPrimaryFraction() != null)
        {
            WriteFractionAttribute(te.GetPrimaryFraction(), StringDecoder2.GetString(1580238492));
        }

        // A named path is written raw and recorded in the scope. Otherwise WritePathData builds
        // the geometry, and it may write nothing: for a root path with a matrix, or for a hidden
        // or disabled segment.
        if (te.GetPathName() != null)
        {
            scopes.Peek().Add(StringDecoder2.GetString(1580474588));
            WriteRawAttribute(StringDecoder2.GetString(1580474588), te.GetPathName());
        }
        else if (te.GetPath() != null)
        {
            WritePathData(te.GetPath(), StringDecoder2.GetString(1580474588), true);
        }

        if (te.GetScale() < 1f)
        {
            WriteAttribute(StringDecoder2.GetString(1581224696), ValueConverter5.FormatFloatRound(te.GetScale()), false);
        }

        if (te.GetSecondaryFraction() != null)
        {
            WriteFractionAttribute(te.GetSecondaryFraction(), StringDecoder2.GetString(1581224621));
        }

        if (te.DashPattern() != null)
        {
            WriteAttribute(StringDecoder2.GetString(1580236851), SvgParser.FormatFloats(te.DashPattern()), false);
        }

        // Default values (Butt, None, Miter) are omitted; any other value is written by its enum
        // member name.
        if (te.Transform() != LineCapStyle2.Butt)
        {
            WriteAttribute(StringDecoder2.GetString(1580236839), Enum.GetName(typeof(LineCapStyle2), te.Transform()), false);
        }

        // Opacity is written only when it is not within 0.000005 of zero: 0.3 is written, 0.000001
        // is not.
        if (te.Opacity() >= 0.000005 || te.Opacity() <= -0.000005)
        {
            WriteAttribute(StringDecoder2.GetString(1580236830), ValueConverter5.FormatFloatRound(te.Opacity()), false);
        }

        if (te.InnerPaint() != LineEnding2.None)
        {
            WriteAttribute(StringDecoder2.GetString(1580236910), Enum.GetName(typeof(LineEnding2), te.InnerPaint()), false);
        }

        if (te.OuterPaint() != LineEnding2.None)
        {
            WriteAttribute(StringDecoder2.GetString(1580236913), Enum.GetName(typeof(LineEnding2), te.OuterPaint()), false);
        }

        if (te.ClipSettings() != LineJoinStyle.Miter)
        {
            WriteAttribute(StringDecoder2.GetString(1580237242), Enum.GetName(typeof(LineJoinStyle), te.ClipSettings()), false);
        }

        // Miter limit is compared against 10: a value of 10 is omitted, while 4 gives -6 and is
        // written.
        if (te.MiterLimit() - 10f >= 0.000005 || te.MiterLimit() - 10f <= -0.000005)
        {
            WriteAttribute(StringDecoder2.GetString(1580236865), ValueConverter5.FormatFloatRound(te.MiterLimit()), false);
        }

        // Line width is compared against 1: 1.25 leaves 0.25 and is written, while exactly 1 is
        // omitted.
        if (te.LineWidth() - 1f >= 0.0000005 || te.LineWidth() - 1f <= -0.000005)
        {
            WriteAttribute(StringDecoder2.GetString(1580237228), ValueConverter5.FormatFloatRound(te.LineWidth()), false);
        }

        if (!string.IsNullOrEmpty(te.name))
        {
            WriteAttribute(StringDecoder2.GetString(1580722739), document.ResolveName(te.name) ?? te.name, false);
        }

        if (te.GetTarget() != null && (!(te.GetTarget() is NamedExpression) ||
                                  document.IsRegistered((NamedExpression) te.GetTarget())))
        {
            sId = document.GetSourceId(te.GetTarget());
            if (!string.IsNullOrEmpty(sId))
            {
                WriteAttribute(StringDecoder2.GetString(1580237250), sId, false);
            }
        }
    }

    internal void EndStyledShape(ShapeLayer2 te)
    {
        EndScope();
        writer.EndElement();
    }

    internal void WriteTextBlock(PositionedItem tf)
    {
        writer.StartElement(StringDecoder2.GetString(1580238565));
        BeginScope(tf);

        // Any odd index writes the fixed flag. C# keeps the sign of the remainder, so -3 % 2 is -1
        // and also qualifies.
        if (tf.GetIndex() % 2 != 0)
        {
            WriteAttribute(StringDecoder2.GetString(1581224608), StringDecoder2.GetString(1580726572), false);
        }

        if (tf.GetFraction() != null)
        {
            WriteFractionAttribute(tf.GetFraction(), StringDecoder2.GetString(1580238492));
        }

        // Both offsets and the label are written every time, with no default check.
        WriteAttribute(StringDecoder2.GetString(1580238481), ValueConverter5.FormatFloatRound(tf.GetOffsetX()), false);
        WriteAttribute(StringDecoder2.GetString(1580238523), tf.GetLabel(), false);
        WriteAttribute(StringDecoder2.GetString(1580238584), ValueConverter5.FormatFloatRound(tf.GetOffsetY()), false);
        WriteAttribute(StringDecoder2.GetString(1580238478), ValueConverter5.FormatFloatRound(tf.GetOffsetZ()), false);

        if (tf.IsVisible())
        {
            WriteAttribute(StringDecoder2.GetString(1581224624), StringDecoder2.GetString(1580669102), false);
        }

        {
            // Pre-serialized entries take priority and are written raw. Only when they are empty
            // is SerializeEntries called, and its result goes through WriteAttribute instead.
            var sLabel = tf.GetSerializedEntries();
            if (!string.IsNullOrEmpty(sLabel))
            {
                WriteRawAttribute(StringDecoder2.GetString(1580237159), sLabel);
            }
            else
            {
                sLabel = tf.SerializeEntries();
                if (!string.IsNullOrEmpty(sLabel))
                {
                    WriteAttribute(StringDecoder2.GetString(1580237159), sLabel, false);
                }
            }
        }

        // Written directly on AttributeWriter rather than through the helpers, so it is
        // unconditional and is not recorded in the scope.
        writer.WriteAttributeRaw(StringDecoder2.GetString(1581227331), tf.GetName());

        if (tf.GetTag() != FontSimulation.None)
        {
            WriteAttribute(StringDecoder2.GetString(1580237129), Enum.GetName(typeof(FontSimulation), tf.GetTag()), false);
        }

        if (tf.GetScale() < 1f)
        {
            WriteAttribute(StringDecoder2.GetString(1581224696), ValueConverter5.FormatFloatRound(tf.GetScale()), false);
        }

        if (!string.IsNullOrEmpty(tf.name))
        {
            WriteAttribute(StringDecoder2.GetString(1580722739), document.ResolveName(tf.name) ?? tf.name, false);
        }

        if (tf.GetTarget() != null && (!(tf.GetTarget() is NamedExpression) ||
                                  document.IsRegistered((NamedExpression) tf.GetTarget())))
        {
            var sId = document.GetSourceId(tf.GetTarget());
            if (!string.IsNullOrEmpty(sId))
            {
                WriteAttribute(StringDecoder2.GetString(1580237250), sId, false);
            }
        }
    }

    internal void EndTextBlock(PositionedItem tf)
    {
        EndScope();
        writer.EndElement();
    }

    internal void WritePath(PathElement2 tp)
    {
        writer.StartElement(StringDecoder2.GetString(1580238406));
        BeginScope(tp);

        if (tp.GetFillRule() != FillRule4.NonZero)
        {
            WriteAttribute(StringDecoder2.GetString(1580238419), Enum.GetName(typeof(FillRule4), tp.GetFillRule()), false);
        }

        // isRoot is false here, so the data is written even when the path carries a matrix.
        WritePathData(tp, StringDecoder2.GetString(1580238454), false);
    }

    internal void EndPath(PathElement2 tp)
    {
        EndScope();
        writer.EndElement();
    }

    internal void WritePathSegment(ShapeGroup vp)
    {
        writer.StartElement(StringDecoder2.GetString(1581227375));
        BeginScope(vp);

        if (vp.IsCollapsed())
        {
            WriteAttribute(StringDecoder2.GetString(1581227390), StringDecoder2.GetString(1580669102), false);
        }

        StringBuilder sbCoords = new StringBuilder();
        // The anchor point becomes a single "X,Y" attribute value.
        sbCoords.Append(ValueConverter5.FormatDoubleNoNaN(vp.GetAnchorPoint().X)).Append(',').Append(ValueConverter5.FormatDoubleNoNaN(vp.GetAnchorPoint().Y));
        WriteAttribute(StringDecoder2.GetString(1580252807), sbCoords.ToString(), false);

        if (!vp.IsVisible())
        {
            WriteAttribute(StringDecoder2.GetString(1581227279), StringDecoder2.GetString(1580717535), false);
        }
    }

    internal void EndPathSegment(ShapeGroup vp)
    {
        EndScope();
        writer.EndElement();
    }

    /// <summary>
    /// Opens and closes its own element and pushes no scope, so nothing it writes is visible to
    /// IsInScope.
    /// </summary>
    internal void WriteArc(RotatedStamp m)
    {
        writer.StartElement(StringDecoder2.GetString(1581227292));

        StringBuilder sbCoords = new StringBuilder();
        sbCoords.Append(ValueConverter5.FormatDoubleNoNaN(m.GetPosition().X)).Append(',').Append(ValueConverter5.FormatDoubleNoNaN(m.GetPosition().Y));
        WriteAttribute(StringDecoder2.GetString(1581227311), sbCoords.ToString(), false);

        // Setting Length to zero reuses the builder for the size pair.
        sbCoords.Length = 0;
        sbCoords.Append(ValueConverter5.FormatDoubleNoNaN(m.GetSize().Width)).Append(',').Append(ValueConverter5.FormatDoubleNoNaN(m.GetSize().Height));
        WriteAttribute(StringDecoder2.GetString(1580722842), sbCoords.ToString(), false);

        WriteAttribute(StringDecoder2.GetString(1581227299), ValueConverter5.FormatFloatRound(m.GetRotation()), false);

        if (m.GetVisible())
        {
            WriteAttribute(StringDecoder2.GetString(1581227471), StringDecoder2.GetString(1580669102), false);
        }

        WriteAttribute(StringDecoder2.GetString(1581227486), Enum.GetName(typeof(TextDirection), m.GetDirection()), false);

        WriteEnabledFlag(m);

        writer.EndElement();
    }

    /// <summary>
    /// WritePolyline, WritePolygon and WriteLines differ only in the element name; all three share
    /// WritePoints.
    /// </summary>
    internal void WritePolyline(ExpressionNode tj)
    {
        writer.StartElement(StringDecoder2.GetString(1581227493));

        WritePoints(tj);

        writer.EndElement();
    }

    internal void WritePolygon(ExpressionNode6 bh)
    {
        writer.StartElement(StringDecoder2.GetString(1581227507));

        WritePoints(bh);

        writer.EndElement();
    }

    internal void WriteLines(LeafHandle cp)
    {
        writer.StartElement(StringDecoder2.GetString(1581227419));

        WritePoints(cp);

        writer.EndElement();
    }

    private void WritePoints(ShapeWithPoints p)
    {
        // A null or empty point array throws ArgumentException with a formatted message, instead
        // of producing an empty attribute.
        if (p.GetPoints() == null ||
            p.GetPoints().Length == 0)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), StringDecoder2.GetString(1581227092), StringDecoder2.GetString(1581227375)));
        }

        StringBuilder sbCoords = new StringBuilder();
        int i = 0;
        foreach (PointF pnt in p.GetPoints())
        {
            sbCoords.Append(ValueConverter5.FormatDoubleNoNaN(pnt.X)).Append(',').Append(ValueConverter5.FormatDoubleNoNaN(pnt.Y));
            // The pre-increment puts a space between pairs but not after the last one, so
            // (1,2),(3,4) gives "1,2 3,4".
            if (++i < p.GetPoints().Length)
            {
                sbCoords.Append(' ');
            }
        }

        if (sbCoords.Length > 0)
        {
            WriteAttribute(StringDecoder2.GetString(1581227092), sbCoords.ToString(), false);
        }

        WriteEnabledFlag(p);
    }

    /// <summary>
    /// Only a disabled item writes the fixed flag; enabled items leave it out.
    /// </summary>
    private void WriteEnabledFlag(ColorTransformBase a)
    {
        if (!a.GetEnabled())
        {
            WriteAttribute(StringDecoder2.GetString(1581227115), StringDecoder2.GetString(1580717535), false);
        }
    }
    #endregion

    #region production of attribites
    internal void WritePaintAttribute(MatrixWrapper value, string name)
    {
        WriteAttribute(name, value.ToString(), false);
    }

    internal void WriteLinkElement(ObjectHandle tfe)
    {
        writer.StartElement(StringDecoder2.GetString(1580252869));

        WriteAttribute(StringDecoder2.GetString(1580723133), tfe.GetValue2().ToText(), false);
        WriteTransparency(tfe);

        writer.EndElement();
    }

    /// <summary>
    /// The scope is pushed and popped within this call, so the element is complete on return and
    /// takes no children. WriteFrame's attributes are written onto this element.
    /// </summary>
    internal void WriteTextNode(ImageFileElement tw)
    {
        writer.StartElement(StringDecoder2.GetString(1580253118));

        BeginScope(tw);

        WriteAttribute(StringDecoder2.GetString(1580252745), tw.GetFileName(), false);
        WriteFrame(tw);
        EndScope();

        writer.EndElement();
    }

    /// <summary>
    /// Leaves both the element and its scope open for children; EndContainer closes them.
    /// </summary>
    internal void WriteContainer(EmbeddedImage a)
    {
        writer.StartElement(StringDecoder2.GetString(1580238383));

        BeginScope(a);
        WriteFrame(a);
    }

    internal void EndContainer(EmbeddedImage a)
    {
        EndScope();
        writer.EndElement();
    }

    /// <summary>
    /// Bounds and clip bounds each become four comma-joined numbers in X,Y,Width,Height order, for
    /// example "0,5,10,20" for a 10 by 20 box at (0,5).
    /// </summary>
    internal void WriteFrame(LayoutElement2 attrs)
    {
        StringBuilder sbCoords = new StringBuilder();
        sbCoords.Append(ValueConverter5.FormatFloatRound(attrs.GetBounds().X))
                .Append(',')
                .Append(ValueConverter5.FormatFloatRound(attrs.GetBounds().Y))
                .Append(',')
                .Append(ValueConverter5.FormatFloatRound(attrs.GetBounds().Width))
                .Append(',')
                .Append(ValueConverter5.FormatFloatRound(attrs.GetBounds().Height));
        WriteAttribute(StringDecoder2.GetString(1580252763), sbCoords.ToString(), false);

        sbCoords.Length = 0;
        sbCoords.Append(ValueConverter5.FormatFloatRound(attrs.GetClipBounds().X))
                .Append(',')
                .Append(ValueConverter5.FormatFloatRound(attrs.GetClipBounds().Y))
                .Append(',')
                .Append(ValueConverter5.FormatFloatRound(attrs.GetClipBounds().Width))
                .Append(',')
                .Append(ValueConverter5.FormatFloatRound(attrs.GetClipBounds().Height));
        WriteAttribute(StringDecoder2.GetString(1580252777), sbCoords.ToString(), false);


        if (attrs.GetOwner() != CapMode.None)
        {
            WriteAttribute(StringDecoder2.GetString(1580252724), Enum.GetName(typeof(CapMode), attrs.GetOwner()), false);
        }

        // Label and title are written unconditionally, after the optional owner mode.
        WriteAttribute(StringDecoder2.GetString(1580252798), attrs.GetLabel(), false);
        WriteAttribute(StringDecoder2.GetString(1580252696), attrs.GetTitle(), false);

        WriteTransparency(attrs);
    }

    internal void WriteCurve(ConnectorShape lp)
    {
        writer.StartElement(StringDecoder2.GetString(1580252883));
        BeginScope(lp);

        StringBuilder sbCoords = new StringBuilder();
        // Start and end points each become an "X,Y" pair, with the builder reset between them;
        // WriteStyle then adds the shared style attributes.
        sbCoords.Append(ValueConverter5.FormatFloatRound(lp.GetStartPoint().X)).Append(',').Append(ValueConverter5.FormatFloatRound(lp.GetStartPoint().Y));
        WriteAttribute(StringDecoder2.GetString(1580252807), sbCoords.ToString(), false);

        sbCoords.Length = 0;
        sbCoords.Append(ValueConverter5.FormatFloatRound(lp.GetEndPoint().X)).Append(',').Append(ValueConverter5.FormatFloatRound(lp.GetEndPoint().Y));
        WriteAttribute(StringDecoder2.GetString(1580252822), sbCoords.ToString(), false);

        WriteStyle(lp);
    }

    internal void EndCurve(ConnectorShape lp)
    {
        EndScope();
        writer.EndElement();
    }

    internal void WriteCubicCurve(SpanElement2 o)
    {
        writer.StartElement(StringDecoder2.GetString(1581227131));

        BeginScope(o);

        StringBuilder sbCoords = new StringBuilder();
        sbCoords.Append(ValueConverter5.FormatFloatRound(o.GetOrigin().X)).Append(',').Append(ValueConverter5.FormatFloatRound(o.GetOrigin().Y));
        WriteAttribute(StringDecoder2.GetString(1581227037), sbCoords.ToString(), false);

        sbCoords.Length = 0;
        sbCoords.Append(ValueConverter5.FormatFloatRound(o.GetTarget().X)).Append(',').Append(ValueConverter5.FormatFloatRound(o.GetTarget().Y));
        WriteAttribute(StringDecoder2.GetString(1581227024), sbCoords.ToString(), false);

        WriteAttribute(StringDecoder2.GetString(1581227071), ValueConverter5.FormatFloatRound(o.GetWidth()), false);

        WriteAttribute(StringDecoder2.GetString(1581227213), ValueConverter5.FormatFloatRound(o.GetHeight()), false);

        WriteStyle(o);
    }

    internal void EndCubicCurve(SpanElement2 o)
    {
        EndScope();
        writer.EndElement();
    }

    /// <summary>
    /// The element name is value plus a decoded suffix. No scope is pushed, so EndSuffixedAttribute
    /// only closes the element.
    /// </summary>
    internal void WriteSuffixedAttribute(XmlGroupNode tp, string value)
    {
        writer.StartElement(value + StringDecoder2.GetString(1581227203));
    }

    internal void EndSuffixedAttribute(XmlGroupNode tp, string value)
    {
        writer.EndElement();
    }

    /// <summary>
    /// Writes the enum attributes, skipping None, then the label, then transparency, all onto the
    /// element the caller opened.
    /// </summary>
    internal void WriteStyle(XmlGroupNode mixedState)
    {
        if (mixedState.GetPrimaryBinding() != InterpolationSpace.None)
        {
            WriteAttribute(StringDecoder2.GetString(1581227246), Enum.GetName(typeof(InterpolationSpace), mixedState.GetPrimaryBinding()), false);
        }

        if (mixedState.GetSecondaryBinding() != ExtendMode2.None)
        {
            WriteAttribute(StringDecoder2.GetString(1580252839), Enum.GetName(typeof(ExtendMode2), mixedState.GetSecondaryBinding()), false);
        }

        WriteAttribute(StringDecoder2.GetString(1580252917), mixedState.GetLabel(), false);

        WriteTransparency(mixedState);
    }

    /// <summary>
    /// Writes the value only below 1, under the same decoded name as the scale attributes
    /// elsewhere; values of 1 or more are left out.
    /// </summary>
    internal void WriteTransparency(Fraction styledState)
    {
        if (styledState.GetValue() < 1f)
        {
            WriteAttribute(StringDecoder2.GetString(1581224696), ValueConverter5.FormatFloatRound(styledState.GetValue()), false);
        }
    }

    internal void WriteImageLink(GradientStop vs)
    {
        writer.StartElement(StringDecoder2.GetString(1580251405));

        WriteAttribute(StringDecoder2.GetString(1580723133), vs.GetColor().ToText(), false);
        WriteAttribute(StringDecoder2.GetString(1580251422), ValueConverter5.FormatFloatRound(vs.GetOffset()), false);

        writer.EndElement();
    }

    /// <summary>
    /// Pushes a fresh list first, so every name recorded afterwards belongs to the element just
    /// opened. A PaintedNode with a matrix writes its paint attribute; otherwise a ScaledElement
    /// writes its display name or path, and then its transform.
    /// </summary>
    private void BeginScope(TreeNode4 a)
    {
        scopes.Push(new List<string>());

        if (a is PaintedNode cr &&
            cr.GetMatrix() != null)
        {
            scopes.Peek().Add(StringDecoder2.GetString(1580252708));
            WritePaintAttribute(cr.GetMatrix(), StringDecoder2.GetString(1580252708));
        }
        else if (a is ScaledElement asp)
        {
            // A display name is written raw. Only when there is none is the path serialized, and
            // WritePathData records the name itself if it writes anything.
            if (asp.GetDisplayName() != null)
            {
                scopes.Peek().Add(StringDecoder2.GetString(1580238755));
                WriteRawAttribute(StringDecoder2.GetString(1580238755), asp.GetDisplayName());
            }
            else if (asp.GetPath() != null)
            {
                WritePathData(asp.GetPath(), StringDecoder2.GetString(1580238755), true);
            }

            if (asp.GetTransformMatrix() != null)
            {
                scopes.Peek().Add(StringDecoder2.GetString(1580238741));
                WritePaintAttribute(asp.GetTransformMatrix(), StringDecoder2.GetString(1580238741));
            }
        }
    }

    /// <summary>
    /// Drops the current attribute list. A call without a matching BeginScope makes Stack.Pop throw
    /// on an empty stack.
    /// </summary>
    private void EndScope()
    {
        scopes.Pop();
    }

    #endregion

    /// <summary>
    /// Returns true, and opens a child element, only when the current scope has no attribute with
    /// the property's display name. The caller must call EndReference only after a true result, or
    /// the wrong element gets closed.
    /// </summary>
    internal bool CheckReference(IDisplayNamed tproperty)
    {
        var res = !IsInScope(tproperty.GetDisplayName());
        if (res)
        {
            // The child element is named from the top of the writer's element stack, followed by a
            // decoded separator and the display name.
            writer.StartElement(writer.GetElementStack()
                          .Peek() + StringDecoder2.GetString(1580704052) + tproperty.GetDisplayName());
        }

        return res;
    }

    internal void EndReference(IDisplayNamed tproperty)
    {
        writer.EndElement();
    }

    /// <summary>
    /// Joins each visible ShapeGroup's formatted segment into one attribute value and records the
    /// attribute name in the current scope.
    /// </summary>
    private void WritePathData(PathElement2 np, string attribute, bool isRoot)
    {
        // An empty path gets one ShapeGroup at the origin added to the path itself, so serializing
        // changes the node.
        if (np.ItemCount() == 0)
        {
            np.AddItem(new ShapeGroup(null, PointF.Empty, false));
        }

        // A root path carrying a matrix writes nothing here.
        if (isRoot && np.GetMatrix() != null)
        {
            return;
        }

        PointF prev = PointF.Empty;
        StringBuilder sbPath = new StringBuilder();
        foreach (ShapeGroup vp in np.GetPathList())
        {
            // A hidden segment or a failed TryFormatSegment returns before anything is recorded or
            // written, so the whole attribute is dropped, not just that segment.
            if (!vp.IsVisible())
            {
                return;
            }

            string coords;
            if (!TryFormatSegment(vp, out coords, ref prev))
            {
                return;
            }

            sbPath.Append(coords).Append(' ');
        }

        // A decoded prefix is added only when the path has no matrix and its fill rule is not
        // NonZero.
        var prefix = np.GetMatrix() == null && np.GetFillRule() != FillRule4.NonZero ? StringDecoder2.GetString(1581227149) : string.Empty;

        // The name is recorded before the value is written, so IsInScope sees it afterwards.
        scopes.Peek().Add(attribute);
        // TrimEnd removes the space appended after the last segment.
        WriteAttribute(attribute, prefix + sbPath.ToString().TrimEnd(' '), false);
    }

    /// <summary>
    /// Formats one ShapeGroup as a prefix, its anchor and each item's text, ending with Z when
    /// collapsed. It returns false, with relative left null, if any item is disabled.
    /// </summary>
    private bool TryFormatSegment(ShapeGroup vp, out string relative, ref PointF lastPoint)
    {
        relative = null;
        StringBuilder sb = new StringBuilder();
        var prefix = vp.IsLocked() ? StringDecoder2.GetString(1580711584) : StringDecoder2.GetString(1580565970);
        var valpnt = vp.GetAnchorPoint();
        // A locked segment is written relative to the previous point: with lastPoint at (10,10)
        // and anchor (15,12) it gives 5,2, while an unlocked one gives 15,12.
        var currpnt = new PointF(valpnt.X - (vp.IsLocked() ? lastPoint.X : 0f), valpnt.Y - (vp.IsLocked() ? lastPoint.Y : 0f));
        sb.Append(prefix).Append(ValueConverter5.FormatDoubleNoNaN(currpnt.X)).Append(',').Append(ValueConverter5.FormatDoubleNoNaN(currpnt.Y)).Append(' ');
        // lastPoint tracks the absolute anchor, not the relative offset that was written.
        lastPoint = vp.GetAnchorPoint();
        foreach (ColorTransformBase opd in vp.GetItems2())
        {
            if (!opd.GetEnabled())
            {
                return false;
            }

            var zeroLenModifiedPrefix = GetSegmentInstruction(opd, prefix, lastPoint);

            // ApplyText takes lastPoint by ref and advances it, so each following item is measured
            // from where this one ended.
            sb.Append(opd.ApplyText(zeroLenModifiedPrefix, ref lastPoint)).Append(' ');
        }

        if (vp.IsCollapsed())
        {
            // A collapsed group resets lastPoint to its anchor before appending Z.
            lastPoint = vp.GetAnchorPoint();
            sb.Append('Z');
        }

        relative = sb.ToString();

        return true;
    }

    /// <summary>
    /// Picks an instruction string from the item's runtime type and its flag; any other type leaves
    /// it empty.
    /// </summary>
    private string GetSegmentInstruction(ColorTransformBase opd, string prefix, PointF lastPoint)
    {
        string instructor = string.Empty;
        if (opd is ExpressionNode tplv)
        {
            if (tplv.GetPoints().Length == 1)
            {
                var controlPoint = tplv.GetPoints()[0];
                if (controlPoint.X.Equals(lastPoint.X))
                {
                    instructor = opd.GetFlag() ? StringDecoder2.GetString(1580719636) : StringDecoder2.GetString(1580565810);
                }

                if (controlPoint.Y.Equals(lastPoint.Y))
                {
                    instructor = opd.GetFlag() ? StringDecoder2.GetString(1580717684) : StringDecoder2.GetString(1580565914);
                }
            }

            instructor = opd.GetFlag() ? StringDecoder2.GetString(1580665441) : StringDecoder2.GetString(1580565978);
        }
        else if (opd is ExpressionNode6)
        {
            instructor = opd.GetFlag() ? StringDecoder2.GetString(1580665465) : StringDecoder2.GetString(1580565778);
        }
        else if (opd is LeafHandle)
        {
            instructor = opd.GetFlag() ? StringDecoder2.GetString(1580565555) : StringDecoder2.GetString(1580566010);
        }
        else if (opd is RotatedStamp)
        {
            instructor = opd.GetFlag() ? StringDecoder2.GetString(1580565531) : StringDecoder2.GetString(1580727373);
        }

        // When the chosen instruction equals the segment's prefix, an empty string is returned, so
        // nothing extra is written before that item.
        if (instructor == prefix)
        {
            instructor = string.Empty;
        }

        return instructor;
    }

    /// <summary>
    /// Values below 1 return at once. Otherwise only an ObjectHandle is written, and its attribute
    /// name is recorded in the current scope.
    /// </summary>
    private void WriteFractionAttribute(Fraction smoothState, string what)
    {
        if (smoothState.GetValue() < 1f)
        {
            return;
        }

        ObjectHandle tfe;
        if ((tfe = smoothState as ObjectHandle) != null)
        {
            scopes.Peek().Add(what);
            WriteAttribute(what, tfe.GetValue2().ToText(), false);
        }
    }

    #region helpers

    /// <summary>
    /// Only the innermost scope is checked; names written by an enclosing element do not count.
    /// </summary>
    internal bool IsInScope(string value)
    {
        var res = scopes.Peek().Contains(value);
        return res;
    }

    /// <summary>
    /// With escape true, the value passes through AttributeWriter.EscapeText first; every call in
    /// this class passes false.
    /// </summary>
    private void WriteAttribute(string name, string value, bool escape)
    {
        var wtxt = writer.GetWriter();
        wtxt.WriteAttributeString(name, !escape
                                          ? value
                                          : writer.EscapeText(value));
    }

    /// <summary>
    /// Writes the value unchanged with WriteRaw between the start and end of the attribute, so it
    /// must already be valid attribute text.
    /// </summary>
    private void WriteRawAttribute(string name, string value)
    {
        var wtxt = writer.GetWriter();
        wtxt.WriteStartAttribute(name);
        writer.GetWriter()
            .WriteRaw(value);
        writer.GetWriter()
            .WriteEndAttribute();
    }

    #endregion
}
