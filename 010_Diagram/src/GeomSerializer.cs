/*
 * Reads a Geom section from a text sheet. OnProcess takes the IX and Del attributes, then OnEnd
 * walks child tokens and sends row elements to ReadRowType and the five flag cells (NoFill,
 * NoLine, NoShow, NoSnap, NoQuickDrag) to ApplyValue. ReadRowType takes the row-type attribute,
 * and ReadRow maps it through a lazily built table to one of fifteen geometry row kinds. Each row
 * method builds the matching row object, has a dedicated reader fill it from the same source, and
 * appends it to Geom.CoordinateCol. Despite their names, the Write methods read into the model,
 * and rows pile up in the order they appear.
 */
using System.Collections.Generic;
using Aspose.Diagram;
internal sealed class GeomSerializer : TextSheetWriter
{
    private Geom geom;
    public GeomSerializer(Geom element, DisposableBase owner) : base(element.GetParent(), owner)
    {
        geom = element;
    }

    protected override void OnEnd()
    {
        // The reader starts with an empty name. Names not listed below, and null names, are
        // skipped, and the loop runs until ReadNext returns false for the terminator name it is
        // given.
        TokenReader reader = new TokenReader();
        reader.SetName(string.Empty);
        while (source.ReadNext(reader, StringTable.GetString2(-231419257)))
        {
            string name;
            if ((name = reader.GetName()) != null)
            {
                // The row element name here is the same entry EllipseShapeWriter uses to open a
                // row.
                if (name == StringTable.GetString2(-231419251))
                {
                    ReadRowType();
                }
                else if (name == StringTable.GetString2(-231466215))
                {
                    WriteNoFill();
                }
                else if (name == StringTable.GetString2(-231466002))
                {
                    WriteNoLine();
                }
                else if (name == StringTable.GetString2(-231466013))
                {
                    WriteNoShow();
                }
                else if (name == StringTable.GetString2(-231466000))
                {
                    WriteNoSnap();
                }
                else if (name == StringTable.GetString2(-231466043))
                {
                    WriteNoQuickDrag();
                }
            }
        }
    }

    /// <summary>
    /// For each of the six child names OnEnd tests, registers one MethodInvoker bound to this
    /// instance along with a method name taken from the string table.
    /// </summary>
    protected void RegisterHandlers()
    {
        GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231466025)) });
        GetOptions().Register(StringTable.GetString2(-231466215), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231466077)) });
        GetOptions().Register(StringTable.GetString2(-231466002), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231466100)) });
        GetOptions().Register(StringTable.GetString2(-231466013), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231466083)) });
        GetOptions().Register(StringTable.GetString2(-231466000), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231466386)) });
        GetOptions().Register(StringTable.GetString2(-231466043), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231466369)) });
    }

    /// <summary>
    /// Current values serve as defaults, so missing IX or Del attributes keep what the Geom already
    /// holds.
    /// </summary>
    protected override void OnProcess()
    {
        geom.IX = GetSource().ReadAttribute(StringTable.GetString2(-231419198), geom.IX);
        geom.Del = GetSource().ReadAttribute(StringTable.GetString2(-231419205), geom.Del);
    }

    /// <summary>
    /// Passes the Geom's existing NoFill cell to the base ApplyValue; the four flag handlers below
    /// do the same for their own cells.
    /// </summary>
    public void WriteNoFill()
    {
        ApplyValue(geom.NoFill);
    }

    public void WriteNoLine()
    {
        ApplyValue(geom.NoLine);
    }

    public void WriteNoShow()
    {
        ApplyValue(geom.NoShow);
    }

    public void WriteNoSnap()
    {
        ApplyValue(geom.NoSnap);
    }

    public void WriteNoQuickDrag()
    {
        ApplyValue(geom.NoQuickDrag);
    }

    public void ReadRowType()
    {
        // Defaults to empty, so a missing attribute and an empty one are treated alike: both throw
        // a localized error naming the parent's display name.
        string rowType = GetSource().ReadAttribute(StringTable.GetString2(-231466427), string.Empty);
        if (rowType.Length == 0)
        {
            DiagramErrors.Throw(LocalizedStrings.Format(StringTable.GetString2(-231466403), new string[] { geom.GetParent().GetDisplayName() }));
        }

        // Only a non-empty type reaches the lookup.
        ReadRow(rowType);
    }

    private void ReadRow(string rowType)
    {
        int index;
        if (rowType != null)
        {
            // The type-to-case table is built on the first call and kept in the shared static
            // LookupTables slot, so later rows skip the sixteen Add calls.
            if (LookupTables.LookupTable059 == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(16);
                dictionary.Add(StringTable.GetString2(-231412993), 0);
                dictionary.Add(StringTable.GetString2(-231466413), 1);
                dictionary.Add(StringTable.GetString2(-231466464), 2);
                dictionary.Add(StringTable.GetString2(-231466448), 3);
                dictionary.Add(StringTable.GetString2(-231466491), 4);
                dictionary.Add(StringTable.GetString2(-231420747), 5);
                dictionary.Add(StringTable.GetString2(-231466475), 6);
                dictionary.Add(StringTable.GetString2(-231451098), 7);
                dictionary.Add(StringTable.GetString2(-231450932), 8);
                dictionary.Add(StringTable.GetString2(-231466272), 9);
                dictionary.Add(StringTable.GetString2(-231466295), 10);
                dictionary.Add(StringTable.GetString2(-231466277), 11);
                dictionary.Add(StringTable.GetString2(-231466332), 12);
                dictionary.Add(StringTable.GetString2(-231466315), 13);
                dictionary.Add(StringTable.GetString2(-231466357), 14);
                dictionary.Add(StringTable.GetString2(-231466347), 15);
                LookupTables.LookupTable059 = dictionary;
            }

            // Case values follow the Add order above. Key 7, for instance, is the same row-type
            // entry EllipseShapeWriter writes, so those rows reach WriteEllipse.
            if (LookupTables.LookupTable059.TryGetValue(rowType, out index))
            {
                switch (index)
                {
                    // The first key is accepted but produces neither a row nor an error.
                    case 0:
                        return;
                    case 1:
                        WriteMoveTo();
                        return;
                    case 2:
                        WriteRelMove();
                        return;
                    case 3:
                        WriteLineTo();
                        return;
                    case 4:
                        WriteRelLine();
                        return;
                    case 5:
                        WriteArcTo();
                        return;
                    case 6:
                        WriteInfiniteLine();
                        return;
                    case 7:
                        WriteEllipse();
                        return;
                    case 8:
                        WriteEllipticalArc();
                        return;
                    case 9:
                        WriteRelEllipticalArc();
                        return;
                    case 10:
                        WriteSplineStart();
                        return;
                    case 11:
                        WriteSplineKnot();
                        return;
                    case 12:
                        WritePolylineTo();
                        return;
                    case 13:
                        WriteNurbsTo();
                        return;
                    case 14:
                        WriteRelCubicBezier();
                        return;
                    case 15:
                        WriteRelQuadBezier();
                        return;
                }
            }
        }

        // Reached for a null type or a type not in the table; the message includes the type, so an
        // unrecognized value shows up in the error text.
        DiagramErrors.Throw(LocalizedStrings.Format(StringTable.GetString2(-231466656), new string[] { rowType }));
    }

    public void WriteRelQuadBezier()
    {
        // Each row method follows the same three steps: create the row under the Geom's parent,
        // run its reader over the shared source, then append. If the reader throws, the append
        // never happens and CoordinateCol is unchanged.
        RelQuadBezTo relQuadBezTo = new RelQuadBezTo(geom.GetParent());
        new QuadBezierMapper(relQuadBezTo, GetSource()).Run();
        geom.CoordinateCol.Add(relQuadBezTo);
    }

    public void WriteRelEllipticalArc()
    {
        RelEllipticalArcTo relEllipticalArcTo = new RelEllipticalArcTo(geom.GetParent());
        new EllipticalArcGeometry(relEllipticalArcTo, GetSource()).Run();
        geom.CoordinateCol.Add(relEllipticalArcTo);
    }

    public void WriteRelLine()
    {
        RelLineTo relLineTo = new RelLineTo(geom.GetParent());
        new RelLineToWriter(relLineTo, GetSource()).Run();
        geom.CoordinateCol.Add(relLineTo);
    }

    public void WriteRelMove()
    {
        RelMoveTo relMoveTo = new RelMoveTo(geom.GetParent());
        new MoveToHandler(relMoveTo, GetSource()).Run();
        geom.CoordinateCol.Add(relMoveTo);
    }

    public void WriteRelCubicBezier()
    {
        RelCubBezTo relCubBezTo = new RelCubBezTo(geom.GetParent());
        new CubicBezierRecord(relCubBezTo, GetSource()).Run();
        geom.CoordinateCol.Add(relCubBezTo);
    }

    /// <summary>
    /// This row's key is also the terminator MoveToSerializer reads up to.
    /// </summary>
    public void WriteMoveTo()
    {
        MoveTo moveTo = new MoveTo(geom.GetParent());
        new MoveToWriter(moveTo, GetSource()).Run();
        geom.CoordinateCol.Add(moveTo);
    }

    public void WriteLineTo()
    {
        LineTo lineTo = new LineTo(geom.GetParent());
        new LineCommand(lineTo, GetSource()).Run();
        geom.CoordinateCol.Add(lineTo);
    }

    public void WriteArcTo()
    {
        ArcTo arcTo = new ArcTo(geom.GetParent());
        new ArcToElement(arcTo, GetSource()).Run();
        geom.CoordinateCol.Add(arcTo);
    }

    public void WriteInfiniteLine()
    {
        InfiniteLine infiniteLine = new InfiniteLine(geom.GetParent());
        new InfiniteLineSerializer(infiniteLine, GetSource()).Run();
        geom.CoordinateCol.Add(infiniteLine);
    }

    public void WriteEllipse()
    {
        // These Ellipse objects carry the X, Y, A, B, C and D cells that EllipseShapeWriter emits.
        Ellipse ellipse = new Ellipse(geom.GetParent());
        new EllipseGeomWriter(ellipse, GetSource()).Run();
        geom.CoordinateCol.Add(ellipse);
    }

    public void WriteEllipticalArc()
    {
        EllipticalArcTo ellipticalArcTo = new EllipticalArcTo(geom.GetParent());
        new EllipticalArcAdapter(ellipticalArcTo, GetSource()).Run();
        geom.CoordinateCol.Add(ellipticalArcTo);
    }

    public void WriteSplineStart()
    {
        SplineStart splineStart = new SplineStart(geom.GetParent());
        new SplineStartWriter2(splineStart, GetSource()).Run();
        geom.CoordinateCol.Add(splineStart);
    }

    public void WriteSplineKnot()
    {
        SplineKnot splineKnot = new SplineKnot(geom.GetParent());
        new SplineKnotNode(splineKnot, GetSource()).Run();
        geom.CoordinateCol.Add(splineKnot);
    }

    public void WritePolylineTo()
    {
        PolylineTo polylineTo = new PolylineTo(geom.GetParent());
        new PolylineHandler(polylineTo, GetSource()).Run();
        geom.CoordinateCol.Add(polylineTo);
    }

    public void WriteNurbsTo()
    {
        NURBSTo nurbsTo = new NURBSTo(geom.GetParent());
        new NurbsStyleBinding(nurbsTo, GetSource()).Run();
        geom.CoordinateCol.Add(nurbsTo);
    }
}
