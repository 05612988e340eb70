/*
 * Builds the binary chunk list for one Shape, each chunk tagged with an index and a lvl value, and
 * either writes it out or hands it to a caller. The constructor first gathers string formulas,
 * NURBS data and polyline data into three lists on the shape (afmw, afmx, afmy). It stores on each
 * source object that entry's position across all three lists, so it must run before any chunk is
 * built. BuildChunks then emits the shape record, its property sections and its child lists in a
 * fixed order. GetGeometryIds, CountChildChunks and CountPropertySections each predict part of
 * that order, so all four must change together. BuildShapeListChunks instead walks the segments of
 * an existing ShapeList4, keeping their header values and rebuilding each segment from the shape's
 * current data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Aspose.Diagram;

/// <summary>
/// Holds one shape and produces its chunks; an instance is meant for that shape only, since the
/// constructor writes index fields into the shape's cells and coordinates.
/// </summary>
internal sealed class ShapeChunkWriter
{
    /// <summary>
    /// The shape being written; the constructor replaces its afmw, afmx and afmy lists and sets
    /// index fields on its cells, coordinates and hyperlink parts.
    /// </summary>
    private Shape shape;
    /// <summary>
    /// Passed unchanged to every record builder that takes a parser argument; this class never
    /// calls it directly.
    /// </summary>
    private FormulaParser parser;
    /// <summary>
    /// Receives the bytes of every chunk in WriteAll; BuildChunks and BuildShapeListChunks only
    /// return lists and do not touch it.
    /// </summary>
    private RecordWriter2 writer;
    internal RecordNode buffer;
    /// <summary>
    /// Geometry sections taken from shape.afpg(); the first is written right after the property
    /// sections and the rest after the chars list, an order GetGeometryIds relies on.
    /// </summary>
    private GeomCollection geoms;
    /// <summary>
    /// Stays null unless the shape has at least one field; CollectStringRefs and the field chunks
    /// in both build methods read this collection rather than shape.Fields.
    /// </summary>
    private FieldCollection shapeFields;
    /// <summary>
    /// Only asked UsesThemeStyles; when that is true the line and fill records are written even if
    /// those sections are at their defaults.
    /// </summary>
    private ShapeView view;

    /// <summary>
    /// Sets up the shared state in a fixed order: geometry and field collections first, then the
    /// three data lists, whose global indices depend on the sizes of the lists built before them.
    /// </summary>
    public ShapeChunkWriter(Shape shape, RecordWriter2 writter, FormulaParser info)
    {

        this.shape = shape;
        writer = writter;
        parser = info;
        // Read once here; every later method uses this same collection, so geometry changes made
        // after construction are not seen by the counts or ids.
        geoms = shape.afpg();

        // shapeFields must be assigned before CollectStringRefs runs, because that method reads
        // shapeFields and skips field formulas while it is still null.
        if (this.shape.Fields != null)
        {
            if (this.shape.Fields.Count > 0)
            {
                shapeFields = shape.afow();
            }
        }

        // Built once and reused by BuildChunks and CountPropertySections, so both ask the same
        // object about theme styles.
        view = new ShapeView(shape, shape.Page, false);
        // String references take indices 0 to afmw.Count - 1 and must be collected first, since
        // the next two calls offset their indices by afmw.Count.
        CollectStringRefs();
        // NURBS blobs are numbered after the strings; with 3 strings the first NURBS entry gets
        // index 3.
        CollectNurbsData(this.shape.afmw.Count);
        // Polyline blobs follow both other lists; with 3 strings and 2 NURBS blobs the first
        // polyline entry gets index 5, matching the combined index array BuildChunks writes.
        CollectPolylineData(this.shape.afmw.Count + this.shape.afmx.Count);
      
    }

    /// <summary>
    /// Collects the parsed A value of every PolylineTo in every geometry into shape.afmy and
    /// records on each its index across all three data lists; num is the count of entries already
    /// in afmw and afmx.
    /// </summary>
    void CollectPolylineData(int num)
    {
        // The list is replaced on every call, so any earlier contents and indices from a previous
        // run are dropped.
        shape.afmy = new ArrayList();

        if (geoms != null)
        {

            if (geoms.Count > 0)
            {
                foreach (Geom geom in geoms)
                {
                    foreach (Coordinate coord in geom.CoordinateCol)
                    {

                        if (coord is PolylineTo)
                        {
                            PolylineTo pline = (PolylineTo)coord;

                            // Polylines whose A cell has no value add nothing and keep their aeuo
                            // unchanged.
                            if (pline.A.Value != null)

                            {

                                // A null result from ParseCustomTypeLiteral also adds nothing, so
                                // only parsed data takes an index.
                                byte[] data = DiagramRecordBuilder.ParseCustomTypeLiteral(pline.A.Value);

                                if (data != null)

                                {

                                    // ArrayList.Add returns the new item's position; with num = 5
                                    // the first stored polyline gets aeuo 5, the second 6.
                                    pline.aeuo = num + shape.afmy.Add(data);
                                }

                            }

                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Collects the parsed E value of every NURBSTo in every geometry into shape.afmx and stores
    /// each entry's global index in aelz; num is the count of string references already gathered.
    /// </summary>
    void CollectNurbsData(int num)
    {
        // Replaced on each call; the constructor reads its Count right after this method to offset
        // the polyline indices.
        shape.afmx = new ArrayList();

        if (geoms != null)
        {

            if (geoms.Count > 0)
            {
                foreach (Geom geom in geoms)
                {
                    foreach (Coordinate coord in geom.CoordinateCol)
                    {

                        if (coord is NURBSTo)
                        {
                            NURBSTo nurbs = (NURBSTo)coord;

                            if (nurbs.E.Value != null)
                            {
                                // ParseGuidLiteral is applied to the E value; a null result leaves
                                // the coordinate without an entry and its aelz unchanged.
                                byte[] data = DiagramRecordBuilder.ParseGuidLiteral(nurbs.E.Value);

                                if (data != null)
                                {
                                    // With num = 3 the first stored blob gets aelz 3, so string
                                    // and NURBS indices never overlap.
                                    nurbs.aelz = num + shape.afmx.Add(data);
                                }

                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Gathers every cell value that HasStringFormula accepts into shape.afmw, visiting users, then
    /// fields, then scratch rows, then hyperlinks. It writes each value's position back into that
    /// cell, so the order of visits fixes the indices.
    /// </summary>
    void CollectStringRefs()
    {
        // Starts from an empty list, so the first accepted value always gets index 0.
        shape.afmw = new ArrayList();
        
        if (shape.Users != null)
        {
            
            // The check is made on shape.Users, but the loop walks the collection returned by
            // afpc().
            if (this.shape.Users.Count > 0)
            {
                foreach (User user in shape.afpc())
                {

                    // Only values accepted by HasStringFormula get an index; other cells keep
                    // whatever agdx they already had.
                    if (DiagramRecordBuilder.HasStringFormula(user.Value))
                    {
                        // ArrayList.Add returns the position of the added value; for example, if
                        // two users qualify they get agdx 0 and 1.
                        user.Value.agdx = shape.afmw.Add(user.Value.Val);
                    }


                }
            }
            
        }
        // Depends on shapeFields having been set by the constructor; when the shape has no fields
        // this block is skipped.
        if (shapeFields != null)
        {
            
            if (shapeFields.Count > 0)
            {

                foreach (Field field in shapeFields)
                {
                    // Format is tested before Value, so for a field where both qualify Format gets
                    // the lower index.
                    if (DiagramRecordBuilder.HasStringFormula(field.Format))
                    {
                        field.Format.agdx = shape.afmw.Add(field.Format.Val);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(field.Value))
                    {
                        field.Value.agdx = shape.afmw.Add(field.Value.Val);
                    }


                }
                
            }
            
        }

        // Scratch rows follow the fields; each row tests cells A, B, C and D in that order and
        // numbers the accepted ones one after another.
        if (shape.Scratchs != null)
        {
            
            if (shape.Scratchs.Count > 0)
            {
                foreach (Scratch scratch in shape.Scratchs)
                {
                    if (DiagramRecordBuilder.HasStringFormula(scratch.A))
                    {
                        scratch.A.agdx = shape.afmw.Add(scratch.A.Val);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(scratch.B))
                    {
                        scratch.B.agdx = shape.afmw.Add(scratch.B.Val);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(scratch.C))
                    {
                        scratch.C.agdx = shape.afmw.Add(scratch.C.Val);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(scratch.D))
                    {
                        scratch.D.agdx = shape.afmw.Add(scratch.D.Val);

                    }

                }
            }
        }

        // Hyperlink parts store their index in afts rather than agdx and add Value rather than
        // Val.
        if (shape.Hyperlinks != null)
        {
            
            if (shape.Hyperlinks.Count > 0)
            {
                foreach (Hyperlink hyper in shape.Hyperlinks)
                {
                    // The six parts are checked in a fixed order, Description first and SortKey
                    // last, so within one hyperlink the indices follow that order.
                    if (DiagramRecordBuilder.HasStringFormula(hyper.Description))
                    {
                        hyper.Description.afts = shape.afmw.Add(hyper.Description.Value);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(hyper.Address))
                    {
                        hyper.Address.afts = shape.afmw.Add(hyper.Address.Value);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(hyper.SubAddress))
                    {
                        hyper.SubAddress.afts = shape.afmw.Add(hyper.SubAddress.Value);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(hyper.ExtraInfo))
                    {
                        hyper.ExtraInfo.afts = shape.afmw.Add(hyper.ExtraInfo.Value);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(hyper.Frame))
                    {
                        hyper.Frame.afts = shape.afmw.Add(hyper.Frame.Value);

                    }
                    if (DiagramRecordBuilder.HasStringFormula(hyper.SortKey))
                    {
                        hyper.SortKey.afts = shape.afmw.Add(hyper.SortKey.Value);

                    }


                }
                
            }
            
        }
        
    }
    
    /// <summary>
    /// Builds the full chunk list for this shape and feeds each chunk to the writer, then calls yup
    /// once at the end.
    /// </summary>
    internal void WriteAll()
    {
        // The arguments -1 and 0 become num and lvl in BuildChunks, so the shape record itself
        // sits at lvl 0 and its lists at lvl 1.
        List<BinaryChunk2> list = this.BuildChunks(- 1, 0);
        
        foreach (BinaryChunk2 et in list)
        {
            // Each chunk is passed as acls() with offset 0 and length aclr().
            this.writer.yun(et.acls(), 0, et.aclr());
        }
        
        // Called once after every chunk has been passed to yun, not once per chunk.
        this.writer.yup();
    }

    /// <summary>
    /// Predicts the child index each geometry list will get in BuildChunks, by counting the chunks
    /// BuildChunks emits before it. Example: 3 geometries, controls, a master with no parent, text
    /// and paragraphs give list[0] = 2 and j starting at 3. Adding master, text and paragraphs
    /// makes j 6, so the result is [2, 6, 7].
    /// </summary>
    int[] GetGeometryIds()
    {
        // An empty geometry collection gives an empty array and skips every step below.
        int[] list = new int[geoms.Count];
        
        if (geoms.Count > 0)
        {
            // Index 0 is the property section list, so the first geometry is at least index 1.
            list[0] = 1;
            
            if (shape.Controls != null)
            {
                if (shape.Controls.Count > 0)
                {
                    // The control sequence record takes index 1 when controls exist, pushing the
                    // first geometry to 2.
                    list[0]++;
                }
            }
            
            if (geoms.Count > 1)
            {
                // The next free index after the first geometry; each optional chunk that
                // BuildChunks writes between the first and the remaining geometries adds one.
                int j = list[0] + 1;
                
                // Mirrors BuildChunks, which writes a CreateShapeChunk record only for a shape
                // with a master and no parent.
                if (shape.MasterShape != null)
                {
                    if (shape.ParentShape == null)
                    {
                        j++;
                    }
                }
                // Mirrors the text chunk BuildChunks writes when afop() is true.
                if (shape.afop())
                {
                    j++;
                }
                
                // The paragraph, tabs and chars lists come in this order in BuildChunks, each
                // taking one index when not empty.
                if (shape.Paras != null)
                {
                    if (shape.Paras.Count > 0)
                    {
                        j++;
                    }
                }
                
                if (shape.TabsCollection != null)
                {
                    if (shape.TabsCollection.Count > 0)
                    {
                        j++;
                    }
                }
                
                if (shape.Chars != null)
                {
                    if (shape.Chars.Count > 0)
                    {
                        j++;
                    }
                }
                
                // Remaining geometries take consecutive indices, just as BuildChunks writes them
                // one after another after the chars list.
                for (int i = 1; i < geoms.Count; i++)
                {
                    list[i] = j++;
                }
            }
            
        }
        
        return list;
    }
    
    /// <summary>
    /// Writes one geometry as an indexed list record at lvl + 1 followed by its rows at lvl + 2.
    /// The Geom row comes first at index 0 and each coordinate follows at 1, 2 and so on, the
    /// layout that BuildShapeListChunks reverses with vba() - 1.
    /// </summary>
    void AddGeometryChunks(Geom geml, List<BinaryChunk2> lst, int id, short lvl)
    {
        int i;
        // One slot more than the coordinates, for the Geom row; with 3 coordinates the list is [0,
        // 1, 2, 3].
        int[] data = new int[geml.CoordinateCol.Count + 1];
        
        for (i = 0; i < geml.CoordinateCol.Count + 1; i++)
        {
            data[i] = i;
        }
        
        // The list record uses code 108 and the caller's id, which GetGeometryIds predicts for
        // this geometry.
        lst.Add(DiagramRecordBuilder.CreateIndexedListRecord(108, id, (short) (lvl + 1), data));
        i = 0;
        // The Geom row takes index 0 and leaves i at 1 for the first coordinate.
        lst.Add(DiagramRecordBuilder.BuildGeometryRecord(geml, i++, (short) (lvl + 2), parser));

        
        // Each coordinate kind goes to its own builder; i advances only when a record is added.
        foreach (Coordinate coord in geml.CoordinateCol)
        {
            object obj1 = coord;

            if (obj1 is MoveTo)
            {
                lst.Add(DiagramRecordBuilder.BuildMoveToRecord((MoveTo) obj1, i++, (short) (lvl + 2), parser));
            }
            else
            {
                
                object obj2 = coord;

                if (obj2 is RelMoveTo)
                {

                    // A relative move is turned into a MoveTo through ShapeGeometryHelper using
                    // shape.InheritXForm, so the record written here is a plain MoveTo.
                    MoveTo mv = ShapeGeometryHelper.ToScaledMoveTo((RelMoveTo) obj2, geml, shape.InheritXForm);
                    
                    lst.Add(DiagramRecordBuilder.BuildMoveToRecord(mv, i++, (short) (lvl + 2), parser));
                }
                else
                {
                    object obj3 = coord;

                    if (obj3 is LineTo)
                    {
                        lst.Add(DiagramRecordBuilder.BuildLineToRecord((LineTo) obj3, i++, (short) (lvl + 2), parser));
                    }
                    else
                    {
                        object obj4 = coord;

                        if (obj4 is RelLineTo)
                        {

                            // Relative lines are likewise converted to LineTo before writing,
                            // using the same InheritXForm.
                            LineTo lt = ShapeGeometryHelper.ToScaledLineTo((RelLineTo) obj4, geml, shape.InheritXForm);

                            lst.Add(DiagramRecordBuilder.BuildLineToRecord(lt, i++, (short)(lvl + 2), parser));
                        }
                        else
                        {
                            object obj5 = coord;

                            if (obj5 is ArcTo)
                            {
                                lst.Add(DiagramRecordBuilder.BuildArcToRecord((ArcTo) obj5, i++, (short) (lvl + 2), parser));
                            }
                            else
                            {
                                object obj6 = coord;

                                if (obj6 is InfiniteLine)
                                {
                                    lst.Add(DiagramRecordBuilder.BuildInfiniteLineRecord((InfiniteLine) obj6, i++, (short) (lvl + 2), parser));
                                }
                                else
                                {
                                    object obj7 = coord;

                                    if (obj7 is Ellipse)
                                    {
                                        lst.Add(DiagramRecordBuilder.BuildEllipseRecord((Ellipse) obj7, i++, (short) (lvl + 2), parser));
                                    }
                                    else
                                    {
                                        object obj8 = coord;

                                        if (obj8 is EllipticalArcTo)
                                        {
                                            lst.Add(DiagramRecordBuilder.BuildEllipticalArcToRecord((EllipticalArcTo) obj8, i++, (short) (lvl + 2), parser));
                                        }
                                        else
                                        {
                                            object obj9 = coord;

                                            if (obj9 is RelEllipticalArcTo)
                                            {

                                                // Relative elliptical arcs are converted to
                                                // EllipticalArcTo and written with the same builder
                                                // as absolute ones.
                                                EllipticalArcTo ala = ShapeGeometryHelper.ToScaledEllipticalArcTo((RelEllipticalArcTo) obj9, geml, shape.InheritXForm);

                                                lst.Add(DiagramRecordBuilder.BuildEllipticalArcToRecord(ala, i++, (short) (lvl + 2), parser));
                                            }
                                            else
                                            {
                                                object obj10 = coord;

                                                if (obj10 is SplineStart)
                                                {
                                                    lst.Add(DiagramRecordBuilder.BuildSplineStartRecord((SplineStart)obj10, i++, (short) (lvl + 2), parser));
                                                }
                                                else
                                                {

                                                    object obj = coord;

                                                    if (obj is SplineKnot)
                                                    {
                                                            lst.Add(DiagramRecordBuilder.BuildSplineKnotRecord((SplineKnot) obj, i++, (short) (lvl + 2), parser));
                                                    }
                                                    else
                                                    {
                                                        object obj11 = coord;

                                                        if (obj11 is PolylineTo)
                                                        {
                                                            // The PolylineTo carries the aeuo index set by
                                                            // CollectPolylineData, which is how its record can
                                                            // point into the combined data list.
                                                            lst.Add(DiagramRecordBuilder.BuildPolylineToRecord((PolylineTo) obj11, i++, (short) (lvl + 2), parser));
                                                        }
                                                        else
                                                        {
                                                            object nurbs = coord;

                                                            if (nurbs is NURBSTo)
                                                            {
                                                                // The NURBSTo carries the aelz index set by
                                                                // CollectNurbsData.
                                                                lst.Add(DiagramRecordBuilder.BuildNurbsToRecord((NURBSTo) nurbs, i++, (short) (lvl + 2), parser));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
    }
    
    /// <summary>
    /// Reads the child count stored at byte offset 20 of a list segment and limits it to the
    /// segments that actually follow that segment in the stream. For example, with 10 segments, the
    /// item at position 6 and a stored count of 5, only 3 follow, so 3 is returned.
    /// </summary>
    private static int ReadChildCount(ShapeList4 stream, BlockSegment item)
    {
        int count = BinaryConverter.ReadInt32(item.GetData(), 20);
        int available = stream.Count - stream.IndexOf(item) - 1;
        // A negative stored count, or an item IndexOf cannot find (available becomes negative),
        // gives 0 so callers build an empty list.
        if (count < 0 || available < 0)
        {
            return 0;
        }
        return count > available ? available : count;
    }

    /// <summary>
    /// Number of 8192-byte blocks needed for object foreign data, rounded up; 20000 bytes give 3
    /// blocks.
    /// </summary>
    int GetForeignDataBlockCount()
    {
        
        // Assumes ForeignData and its Value are non-null; BuildChunks calls this only after
        // checking both.
        int num = shape.ForeignData.Value.Length;
        
        return (int) Math.Ceiling((double) num / 8192.0);

    }
    
    /// <summary>
    /// Emits the complete chunk list for the shape in a fixed order: shape record, property section
    /// list, controls, first geometry, master chunk, text, paragraphs, tabs, chars, other
    /// geometries, foreign data, child shapes, member list, then users, props, acts, hyperlinks,
    /// scratches, connections, fields, the GUID and the data lists. i numbers children at lvl + 1
    /// and i2 numbers entries inside each list at lvl + 2.
    /// </summary>
    internal List<BinaryChunk2> BuildChunks(int num, short lvl)
    {
        int i;
        
        List<BinaryChunk2> list = new List<BinaryChunk2>();
        
        // Collects, for each child shape with afmu not -1, an RgbColor built from its ID, afmu and
        // afmv; if any exist they become one extra child record.
        ArrayList mems = new ArrayList();
        
        if (shape.Shapes != null)
        {
            
            foreach (Shape child in shape.Shapes)
            {
                // Children with afmu of -1 are left out of this list.
                if (child.afmu != - 1)
                {
                    mems.Add(new RgbColor((int) child.ID, child.afmu, child.afmv));
                }
            }
        }
        
        // Counts the optional children; it must agree with the records written below for the shape
        // record to be consistent.
        int size = CountChildChunks();
        

        if (mems.Count > 0)
        {
            // The member list is not counted by CountChildChunks, so it is added here.
            size = size + 1;
        }

        // The shape record comes first, with the geometry indices from GetGeometryIds, the child
        // count and the caller's num and lvl.
        list.Add(DiagramRecordBuilder.BuildShapeRecord(shape, GetGeometryIds(), size, num, lvl));
        
        // i counts children at lvl + 1; index 0 goes to the property section list just below.
        i = 0;
        
        // The same 14 conditions are tested below in a different order; CountPropertySections must
        // keep matching them or the list count will be off.
        int k = CountPropertySections();
        
        list.Add(DiagramRecordBuilder.CreateVertexListRecord(104, i++, (short) (lvl + 1), k));
        // i2 numbers the property sections inside the list, starting at 0.
        int i2 = 0;
        
        // Each property section is written only when present and not reported as default by its
        // own check, and each takes the next i2.
        if (shape.XForm != null)
        {
            if (!shape.XForm.agju())
            {
                list.Add(DiagramRecordBuilder.CreateXFormRecord(shape.afps(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.Event != null)
        {
            if (!shape.Event.adqs())
            {
                list.Add(DiagramRecordBuilder.BuildEventSection(shape, shape.afpr(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.XForm1D != null)
        {
            if (!shape.XForm1D.agkr())
            {
                list.Add(DiagramRecordBuilder.CreateXForm1DRecord(shape.afpq(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.LayerMem != null)
        {
            if (!shape.LayerMem.aeef())
            {
                list.Add(DiagramRecordBuilder.CreateLayerMemberRecord(shape.afpp(), i2++, (short) (lvl + 2)));
            }
        }
        
        // Line is written when it is not default or whenever the view uses theme styles, even if
        // shape.Line is null.
        if ((shape.Line != null && !shape.Line.IsDefault) || view.UsesThemeStyles())
        {
            list.Add(DiagramRecordBuilder.CreateLineRecord(shape.afpt(), i2++, (short) (lvl + 2), parser));
        }
        
        // Fill follows the same rule as Line.
        if ((shape.Fill != null && !shape.Fill.IsDefault) || view.UsesThemeStyles())
        {
            
            list.Add(DiagramRecordBuilder.CreateFillRecord(shape.afpu(), i2++, (short) (lvl + 2), parser));
        }
        
        // The Foreign record receives both the Foreign section and ForeignData; the data itself is
        // written later as its own children.
        if (shape.Foreign != null)
        {
            if (!shape.Foreign.adub())
            {
                list.Add(DiagramRecordBuilder.CreateForeignRecord(shape.Foreign, shape.ForeignData, i2++, (short) (lvl + 2)));
            }
        }
        
        if (shape.TextXForm != null)
        {
            if (!shape.TextXForm.afzo())
            {
                list.Add(DiagramRecordBuilder.CreateTextXFormRecord(shape.afpo(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.TextBlock != null)
        {
            if (!shape.TextBlock.afys())
            {
                list.Add(DiagramRecordBuilder.BuildTextBlockSection(shape.afpn(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.Group != null)
        {
            if (!shape.Group.adyq())
            {
                list.Add(DiagramRecordBuilder.BuildGroupSection(shape.afpm(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.Misc != null)
        {
            if (!shape.Misc.aelc())
            {
                list.Add(DiagramRecordBuilder.BuildMiscSection(shape, shape.afpl(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.Protection != null)
        {
            if (!shape.Protection.aeyu())
            {
                list.Add(DiagramRecordBuilder.CreateProtectionRecord(shape.afpk(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        if (shape.Help != null)
        {
            if (!shape.Help.aeai())
            {
                list.Add(DiagramRecordBuilder.BuildHelpSection(shape.afpj(), i2++, (short) (lvl + 2)));
            }
        }
        
        if (shape.Layout != null)
        {
            if (!shape.Layout.aeff())
            {
                list.Add(DiagramRecordBuilder.CreateLayoutRecord(shape.afpi(), i2++, (short) (lvl + 2), parser));
            }
        }
        
        // Controls produce a sequence record of their IDs at lvl + 1, an optional id list at index
        // 0 inside it, and one record per control.
        if (shape.Controls != null)
        {
            if (shape.Controls.Count > 0)
            {
                // IDs are read from afph(), the same collection whose controls are written below.
                ControlCollection cols = shape.afph();
                
                int[] data = new int[cols.Count];
                for (int j = 0; j < cols.Count; j++)
                {
                    data[j] = cols[j].ID;
                }
                
                // Takes index 1 at most, since only the property list precedes it; GetGeometryIds
                // counts this slot.
                list.Add(DiagramRecordBuilder.CreateSequenceRecord(i++, (short) (lvl + 1), data));
                // Restarts numbering inside the controls list; only the optional id list uses i2.
                i2 = 0;
                
                ArrayList list3 = new ArrayList();
                
                foreach(Control control in cols) 
                {
                    // Controls with addj of -1 are left out of the id list.
                    if (control.addj != -1)
                    {
                  
                        list3.Add(new RgbColor(control.ID, control.addj, control.addk));
                    }
                }
                
                
                if (list3.Count > 0)
                {
                    // The id list is written only when at least one control qualified, taking
                    // index 0 in the controls list.
                    list.Add(DiagramRecordBuilder.CreateIdListRecord(i2++, (short) (lvl + 2), list3));
                }
                
                foreach (Control control2 in cols)
                {
                    // Each control record uses the control's own ID as its index, not its
                    // position.
                    list.Add(DiagramRecordBuilder.CreateControlRecord(control2, control2.ID, (short) (lvl + 2), parser));
                }
                
            }
            
        }
        
        if (geoms != null)
        {
            
            if (geoms.Count > 0)
            {
                
                // The first geometry is written here, before the master and text chunks, at the
                // index GetGeometryIds gave it.
                AddGeometryChunks(geoms[0], list, i++, lvl);
            }
            
        }
        
        if (shape.MasterShape != null)
        {
            if (shape.ParentShape == null)
            {
                
                // Only a shape with a master and no parent gets this chunk; GetGeometryIds and
                // CountChildChunks test the same pair.
                list.Add(DiagramRecordBuilder.CreateShapeChunk(shape, i++, (short) (lvl + 1)));
            }
        }
        
        if (shape.afop())
        {
            
            // The text chunk holds shape.Text.Value.advn() and is written only when afop() is
            // true.
            list.Add(DiagramRecordBuilder.CreateStringChunk(shape.Text.Value.advn(), i++, (short) (lvl + 1)));
        }
        
        if (shape.Paras != null)
        {
            
            if (shape.Paras.Count > 0)
            {
                // Paragraphs are read from afpe(); the list record carries their count and each
                // paragraph takes its position as index.
                ParaCollection paras = shape.afpe();
                
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(106, i++, (short) (lvl + 1), paras.Count));
                
                i2 = 0;
                
                
                foreach (Para para in paras)
                {
                    list.Add(DiagramRecordBuilder.BuildParaRecord(para, i2, (short) (lvl + 2), parser));
                    i2++;
                }
            }
            
        }
        
        if (shape.TabsCollection != null)
        {

            if (shape.TabsCollection.Count > 0)
            {
                
                // The count comes from afpf() while the records are built from
                // shape.TabsCollection, so the two are expected to hold the same entries.
                TabsCollection tabsList = shape.afpf();
                
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(107, i++, (short) (lvl + 1), tabsList.Count));
                
                i2 = 0;
                
                
                foreach (TabCollection tabs in this.shape.TabsCollection)
                {
                    list.Add(DiagramRecordBuilder.BuildTabsRecord(tabs, i2, (short) (lvl + 2), parser));
                    i2++;
                }
            }
            
        }
        
        if (shape.Chars != null)
        {
            
            if (shape.Chars.Count > 0)
            {
                
                // When more than one char entry exists the collection from afpd() is cut down to
                // its first entry, so the list written always holds one entry.
                CharCollection chars = shape.afpd();
                
                if (chars.Count > 1)
                {
                    Aspose.Diagram.Char ch = chars[0];
                    chars.Clear();
                    chars.Add(ch);
                    
                }
                
                // The count passed here is read after the cut, so it is 1 whenever chars were
                // trimmed.
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(105, i++, (short) (lvl + 1), chars.Count));
                
                i2 = 0;
                
                foreach (Aspose.Diagram.Char ch in chars)
                {
                    list.Add(DiagramRecordBuilder.BuildCharRecord(ch, i2, (short) (lvl + 2), parser));
                    i2++;
                }
            }
            
        }
        
        // Remaining geometries follow the chars list, each at the next child index; this is the
        // order GetGeometryIds assumes for indices after the first.
        if (geoms.Count > 1)
        {
            
            for (int j = 1; j < geoms.Count; j++)
            {
                AddGeometryChunks(geoms[j], list, i++, lvl);
            }
        }
        
        // Bitmap, enhanced metafile and ink foreign data are written as one record; an empty or
        // null Value writes nothing.
        if (shape.ForeignData != null)
        {
            if (shape.ForeignData.ForeignType == ForeignType.Bitmap || shape.ForeignData.ForeignType == ForeignType.EnhMetafile || shape.ForeignData.ForeignType == ForeignType.Ink)
            {
                
                if (shape.ForeignData.Value != null)
                {
                    if (shape.ForeignData.Value.Length > 0)
                    {
                        
                        list.Add(DiagramRecordBuilder.CreateForeignDataRecord(shape.ForeignData, i++, (short) (lvl + 1)));
                    }
                }
            }
        }

        // Object foreign data is written as a header record at lvl + 1 followed by data records of
        // 8192 bytes each at lvl + 2.
        if (shape.ForeignData != null)
        {
            if (shape.ForeignData.ForeignType == ForeignType.Object)
            {

                if (shape.ForeignData.Value != null)
                {
                    if (shape.ForeignData.Value.Length > 0)
                    {

                        int num3 = this.GetForeignDataBlockCount();
                        
                        // The header carries the total length and the block count; for 20000 bytes
                        // that is 20000 and 3.
                        list.Add(DiagramRecordBuilder.CreateHeaderRecord(i++, (short) (lvl + 1), shape.ForeignData.Value.Length, num3));
                        
                        int num4 = shape.ForeignData.Value.Length;
                        
                        
                        int l = 0;

                        int num5 = 0;
                        
                        i2 = 0;
                        
                        // Each pass copies at most 8192 bytes; 20000 bytes give blocks of 8192,
                        // 8192 and 3616.
                        while (num4 > 0)
                        {
                            num5 = ((num4 > 8192) ? 8192 : num4);
                            
                            // A fresh full-size buffer is made every pass, so the last block is
                            // padded with zeros after the copied bytes.
                            byte[] data = new byte[8192];
                            
                            Array.Copy(shape.ForeignData.Value, l, data, 0, num5);
                            
                            // Each block record uses code 31 and takes the next i2, so blocks are
                            // numbered from 0.
                            list.Add(DiagramRecordBuilder.CreateDataRecord(31, i2++, data, (short) (lvl + 2)));
                            
                            num4 = num4 - num5;
                            l = l + num5;
                            
                        }
                        
                    }
                    
                }
            }
        }
        
        // Child shapes are listed with their count, and each gets one record at its position in
        // shape.Shapes.
        if (shape.Shapes != null)
        {
            
            if (shape.Shapes.Count > 0)
            {
                
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(101, i++, (short) (lvl + 1), shape.Shapes.Count));
                
                i2 = 0;
                
                foreach (Shape shape2 in shape.Shapes)
                {
                    list.Add(DiagramRecordBuilder.CreateShapeIdRecord(shape2, i2++, (short) (lvl + 2)));
                }
            }
            
        }
        
        if (mems.Count > 0)
        {
            
            // The member list built at the start comes right after the child shapes and takes the
            // next child index.
            list.Add(DiagramRecordBuilder.CreateIdListRecord(i++, (short) (lvl + 1), mems));
            
        }
        // Users produce an indexed list of their IDs, an optional id list and one record per user
        // indexed by user ID.
        if (shape.Users != null)
        {
            
            if (shape.Users.Count > 0)
            {
                UserCollection users = shape.afpc();
                
                int[] data = new int[users.Count];
                for (int j = 0; j < users.Count; j++)
                {
                    data[j] = users[j].ID;
                }
                
                list.Add(DiagramRecordBuilder.CreateIndexedListRecord(103, i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                ArrayList mems2 = new ArrayList();
                
                foreach(User user in users) 
                {
                    // Users with agcw of -1 are left out of the id list.
                    if (user.agcw != -1)
                    {
                  
                        mems2.Add(new RgbColor(user.ID, user.agcw, user.agcx));
                    }
                }
                
                
                if (mems2.Count > 0)
                {
                    list.Add(DiagramRecordBuilder.CreateIdListRecord(i2++, (short) (lvl + 2), mems2));
                }
                
                foreach (User user in users)
                {
                    // The user's ID, not its position, is the record index here.
                    list.Add(DiagramRecordBuilder.BuildUserRecord(user, user.ID, (short) (lvl + 2)));
                }
                
            }
            
        }
        
        // Props follow the same pattern as users but the list record comes from
        // CreateNextIdRecord.
        if (shape.Props != null)
        {
            
            if (shape.Props.Count > 0)
            {
                PropCollection msetcols = shape.afpb();
                
                int[] data = new int[msetcols.Count];
                for (int j = 0; j < msetcols.Count; j++)
                {
                    data[j] = msetcols[j].ID;
                }
                
                list.Add(DiagramRecordBuilder.CreateNextIdRecord(i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                ArrayList mems3 = new ArrayList();
                
                foreach(Prop mset in msetcols) 
                {
                    // Props with aewx of -1 are left out of the id list.
                    if (mset.aewx != -1)
                    {
                  
                        mems3.Add(new RgbColor(mset.ID, mset.aewx, mset.aewy));
                    }
                }
                
                
                if (mems3.Count > 0)
                {
                    list.Add(DiagramRecordBuilder.CreateIdListRecord(i2++, (short) (lvl + 2), mems3));
                }
                
                foreach (Prop mset in msetcols)
                {
                    list.Add(DiagramRecordBuilder.CreatePropRecord(mset, mset.ID, (short) (lvl + 2)));
                }
                
            }
            
        }
        
        // Acts follow the same pattern, with list code 110 and each act indexed by its ID.
        if (shape.Acts != null)
        {
            
            if (shape.Acts.Count > 0)
            {
                ActCollection acts = shape.afoz();
                
                int[] data = new int[acts.Count];
                for (int j = 0; j < acts.Count; j++)
                {
                    data[j] = acts[j].ID;
                }
                
                list.Add(DiagramRecordBuilder.CreateIndexedListRecord(110, i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                ArrayList mems4 = new ArrayList();
                
                foreach (Act actcol in acts) 
                {
                    if (actcol.acrt != -1)
                    {
                        mems4.Add(new RgbColor(actcol.ID, actcol.acrt, actcol.acru));
                    }
                }
                
                
                if (mems4.Count > 0)
                {
                    list.Add(DiagramRecordBuilder.CreateIdListRecord(i2++, (short) (lvl + 2), mems4));
                }
                
                foreach (Act actcol in acts)
                {
                    list.Add(DiagramRecordBuilder.CreateActChunk(actcol, actcol.ID, (short) (lvl + 2)));
                }
                
            }
            
        }
        
        // Hyperlinks follow the same pattern, with list code 115 and each hyperlink indexed by its
        // ID.
        if (shape.Hyperlinks != null)
        {
            
            if (shape.Hyperlinks.Count > 0)
            {
                HyperlinkCollection hypers = shape.afpa();
                
                int[] data = new int[hypers.Count];
                for (int j = 0; j < hypers.Count; j++)
                {
                    data[j] = hypers[j].ID;
                }
                
                list.Add(DiagramRecordBuilder.CreateIndexedListRecord(115, i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                ArrayList mems5 = new ArrayList();
                
                foreach(Hyperlink hyper in hypers) 
                {
                    if (hyper.aeay != -1)
                    {
                  
                        
                        mems5.Add(new RgbColor(hyper.ID, hyper.aeay, hyper.aeaz));
                    }
                }
                
                
                if (mems5.Count > 0)
                {
                    list.Add(DiagramRecordBuilder.CreateIdListRecord(i2++, (short) (lvl + 2), mems5));
                }
                
                foreach (Hyperlink hyper in hypers)
                {
                    list.Add(DiagramRecordBuilder.CreateHyperlinkChunk(hyper, hyper.ID, (short) (lvl + 2)));
                }
                
            }
            
        }
        
        // Scratch rows have no IDs here, so the list holds positions 0 to n - 1 and each row is
        // indexed by its position.
        if (shape.Scratchs != null)
        {
            
            if (shape.Scratchs.Count > 0)
            {
                ScratchCollection scrats = shape.afox();
                
                int[] data = new int[scrats.Count];
                for (int j = 0; j < scrats.Count; j++)
                {
                    data[j] = j;
                }
                
                list.Add(DiagramRecordBuilder.CreateIndexedListRecord(100, i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                foreach (Scratch scrat in scrats)
                {
                    list.Add(DiagramRecordBuilder.CreateScratchChunk(scrat, i2, (short) (lvl + 2), parser));
                    i2++;
                }
            }
            
        }
        
        // Connections are also indexed by position; each record is built from the connection's
        // adbe() result.
        if (shape.Connections != null)
        {
            
            if (shape.Connections.Count > 0)
            {
                ConnectionCollection cons = shape.afoy();
                
                int[] data = new int[cons.Count];
                for (int j = 0; j < cons.Count; j++)
                {
                    data[j] = j;
                }
                
                list.Add(DiagramRecordBuilder.CreateIndexedListRecord(113, i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                foreach (Connection con in cons)
                {
                    list.Add(DiagramRecordBuilder.CreateConnectionChunk(con.adbe(), i2, (short) (lvl + 2), parser));
                    i2++;
                }
                
            }
            
        }
        
        // The records are built from shapeFields, which the constructor set because Fields was
        // non-empty; fields are indexed by position.
        if (shape.Fields != null)
        {
            
            if (shape.Fields.Count > 0)
            {
                FieldCollection fields = shapeFields;
                
                int[] data = new int[fields.Count];
                for (int j = 0; j < fields.Count; j++)
                {
                    data[j] = j;
                }
                
                list.Add(DiagramRecordBuilder.CreateIndexedListRecord(102, i++, (short) (lvl + 1), data));
                
                i2 = 0;
                
                foreach (Field field2 in fields)
                {
                    list.Add(DiagramRecordBuilder.CreateFieldChunk(field2, i2, (short) (lvl + 2), parser));
                    i2++;
                }
                
            }
            
        }

        // A GUID chunk is written only when UniqueID is not Guid.Empty.
        if (shape.UniqueID != Guid.Empty)
        {
            list.Add(DiagramRecordBuilder.CreateGuidChunk(this.shape.UniqueID, i++, (short) (lvl + 1)));
        }

        // Written when any of the three data lists gathered by the constructor has entries.
        if ((this.shape.afmw != null && this.shape.afmw.Count > 0) || (this.shape.afmx != null && this.shape.afmx.Count > 0) || (this.shape.afmy != null && this.shape.afmy.Count > 0))
        {

            // The index array covers all three lists in one sequence; with 3 strings, 2 NURBS
            // blobs and 1 polyline blob it is [0, 1, 2, 3, 4, 5].
            int[] arr = new int[this.shape.afmw.Count + this.shape.afmx.Count + this.shape.afmy.Count];

            for (int j = 0; j < this.shape.afmw.Count; j++)
            {
                arr[j] = j;
            }

            for (int j = 0; j < this.shape.afmx.Count; j++)
            {
                arr[this.shape.afmw.Count + j] = this.shape.afmw.Count + j;
            }
            for (int j = 0; j < this.shape.afmy.Count; j++)
            {
                arr[this.shape.afmw.Count + this.shape.afmx.Count + j] = this.shape.afmw.Count + this.shape.afmx.Count + j;
            }
            
            list.Add(DiagramRecordBuilder.CreateIndexListChunk(i++, (short) (lvl + 1), arr));

            // i2 runs across all three loops without resetting, so each entry's index equals the
            // global index stored on its source cell or coordinate.
            i2 = 0;
            foreach (string piir in this.shape.afmw)
            {
                // Strings come first, in the order CollectStringRefs added them.
                list.Add(DiagramRecordBuilder.CreateUnicodeNameChunk(piir, i2++, (short) (lvl + 2)));
            }

            foreach (byte[] piir in this.shape.afmx)
            {
                // NURBS blobs follow, then polyline blobs, each with its own builder.
                list.Add(DiagramRecordBuilder.CreateBlobChunk(piir, i2++, (short) (lvl + 2)));
            }

            foreach (byte[] piir in this.shape.afmy)
            {
                list.Add(DiagramRecordBuilder.CreateAltBlobChunk(piir, i2++, (short) (lvl + 2)));
            }

        }

        
        return list;
        
    }
    
    /// <summary>
    /// Counts the child chunks BuildChunks writes under the shape record, apart from the member
    /// list and the per-control sequence, which it counts through Controls. It starts at 1 for the
    /// property section list and adds the geometry count plus one for each non-empty optional list
    /// or chunk.
    /// </summary>
    int CountChildChunks()
    {
        int co = 1;
        // Each geometry is one child, so 2 geometries and no other content give 3.
        co = co + geoms.Count;
        
        if (shape.Chars != null)
        {
            if (shape.Chars.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Paras != null)
        {
            if (shape.Paras.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.TabsCollection != null)
        {
            if (shape.TabsCollection.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Users != null)
        {
            if (shape.Users.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Shapes != null)
        {
            if (shape.Shapes.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Fields != null)
        {
            if (shape.Fields.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Props != null)
        {
            if (shape.Props.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Acts != null)
        {
            if (shape.Acts.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Hyperlinks != null)
        {
            if (shape.Hyperlinks.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Scratchs != null)
        {
            if (shape.Scratchs.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Controls != null)
        {
            if (shape.Controls.Count > 0)
            {
                co++;
            }
        }
        
        if (shape.Connections != null)
        {
            if (shape.Connections.Count > 0)
            {
                co++;
            }
        }
        
        // The two foreign data cases are counted separately, matching the two blocks in
        // BuildChunks; only one can apply for a given type.
        if (shape.ForeignData != null)
        {
            if (shape.ForeignData.ForeignType == ForeignType.Bitmap || shape.ForeignData.ForeignType == ForeignType.EnhMetafile || shape.ForeignData.ForeignType == ForeignType.Ink)
            {
                
                if (shape.ForeignData.Value != null)
                {
                    if (shape.ForeignData.Value.Length > 0)
                    {
                        co++;
                    }
                }
            }
        }

        if (shape.ForeignData != null)
        {
            if (shape.ForeignData.ForeignType == ForeignType.Object)
            {
                
                if (shape.ForeignData.Value != null)
                {
                    if (shape.ForeignData.Value.Length > 0)
                    {
                        co++;
                    }
                }
            }
        }
        
        if (shape.MasterShape != null)
        {
            if (shape.ParentShape == null)
            {
                co++;
            }
        }
        
        if (shape.afop())
        {
            co++;
        }
        
        if (shape.UniqueID != Guid.Empty)
        {
            co++;
        }

        // The three data lists together add one child, matching the single index list chunk
        // BuildChunks writes for them.
        if ((this.shape.afmw != null && this.shape.afmw.Count > 0) || (this.shape.afmx != null && this.shape.afmx.Count > 0) || (this.shape.afmy != null && this.shape.afmy.Count > 0))
        {
            co++;
        }

        return co;

    }
    
    /// <summary>
    /// Counts the property sections BuildChunks writes under the property list, using the same null
    /// and default checks; the result is the count stored in that list record.
    /// </summary>
    int CountPropertySections()
    {
        int num = 0;
        
        if (this.shape.XForm != null)
        {
            if (!this.shape.XForm.agju())
            {
                num++;
            }
        }
        
        if (this.shape.XForm1D != null)
        {
            if (!this.shape.XForm1D.agkr())
            {
                num++;
            }
        }
        
        if (this.shape.Foreign != null)
        {
            if (!this.shape.Foreign.adub())
            {
                num++;
            }
        }
        
        if (this.shape.TextXForm != null)
        {
            if (!this.shape.TextXForm.afzo())
            {
                num++;
            }
        }
        
        if (this.shape.TextBlock != null)
        {
            if (!this.shape.TextBlock.afys())
            {
                num++;
            }
        }
        
        // Line and Fill count whenever theme styles apply, even if the section is default or null,
        // just as in BuildChunks.
        if ((this.shape.Line != null && !this.shape.Line.IsDefault) || view.UsesThemeStyles())
        {
            num++;
        }
        
        if ((this.shape.Fill != null && !this.shape.Fill.IsDefault) || view.UsesThemeStyles())
        {
            
            num++;
        }
        
        if (this.shape.Group != null)
        {
            if (!this.shape.Group.adyq())
            {
                num++;
            }
        }
        
        if (this.shape.Misc != null)
        {
            if (!this.shape.Misc.aelc())
            {
                num++;
            }
        }
        
        if (this.shape.Protection != null)
        {
            if (!this.shape.Protection.aeyu())
            {
                num++;
            }
        }
        
        if (this.shape.Event != null)
        {
            if (!this.shape.Event.adqs())
            {
                num++;
            }
        }
        
        if (this.shape.LayerMem != null)
        {
            if (!this.shape.LayerMem.aeef())
            {
                num++;
            }
        }
        
        if (this.shape.Help != null)
        {
            if (!this.shape.Help.aeai())
            {
                num++;
            }
        }
        
        if (this.shape.Layout != null)
        {
            if (!this.shape.Layout.aeff())
            {
                num++;
            }
        }
        
        return num;
    }
    
    /// <summary>
    /// Rebuilds chunks following the segment layout of an existing ShapeList4 rather than the fixed
    /// order of BuildChunks. Each segment keeps its header values (vba() as index, vbd() as count)
    /// while its content is rebuilt from the shape. Segments it does not rebuild are handed to
    /// BinaryChunk2.aclm. A null stream gives an empty list.
    /// </summary>
    internal List<BinaryChunk2> BuildShapeListChunks(ShapeList4 stream, int num, short lvl)
    {
        List<BinaryChunk2> list = new List<BinaryChunk2>();
        
        if (stream != null)
        {
            
            // Cursors for the current geometry, char, paragraph, tabs, child shape and field; each
            // list segment resets its cursor to -1 and each entry segment advances it before use.
            int geml = -1;
            int charl = -1;
            int paral = -1;
            int tabsl = -1;
            int shapel = -1;
            int fieldl = -1;
            // Geometry indices read from the shape segment; GeomList segments are matched against
            // it, so the shape segment has to come first in the stream.
            int[] geoml1 = null;

            foreach (BlockSegment item in stream)
            {
                if (item.GetChunkObject() == VisioSectionType.ShapeGroup || item.GetChunkObject() == VisioSectionType.Shape)
                {
                    // The segment data and its extension bytes are joined into one buffer so the
                    // index table can be read across both.
                    byte[] buffer4 = new byte[(item.GetData().Length + item.GetExtension().kvd().Length)];
                    
                    Buffer.BlockCopy(item.GetData(), 0, buffer4, 0, item.GetData().Length);

                    Buffer.BlockCopy(item.GetExtension().kvd(), 0, buffer4, item.GetData().Length, item.GetExtension().kvd().Length);
                    // The number of geometry indices is read at offset 64 and the indices start at
                    // offset 76, four bytes each.
                    int buffer8 = BinaryConverter.ReadInt32(buffer4, 64);
                    // Limits the count to what the buffer holds; a 100-byte buffer holds (100 -
                    // 76) / 4 = 6 indices, and a buffer of 76 bytes or less holds none.
                    int availableIds = buffer4.Length > 76 ? (buffer4.Length - 76) / 4 : 0;
                    if (buffer8 < 0)
                    {
                        buffer8 = 0;
                    }
                    else if (buffer8 > availableIds)
                    {
                        buffer8 = availableIds;
                    }
                        
                    int[] arr3 = new int[buffer8];

                    int k = 76;
                    
                    for (int j = 0; j < buffer8; j++)
                    {
                        // Redundant once the count is limited, but it also stops the loop before
                        // reading past the buffer.
                        if (k + 4 > buffer4.Length)
                        {
                            break;

                        }
                        arr3[j] = BinaryConverter.ReadInt32(buffer4, k);

                        k += 4;


                        
                    }
                    
                    
                    geoml1 = arr3;
                    
                    // The child count comes from the segment header's vbd() instead of being
                    // recounted.
                    list.Add(DiagramRecordBuilder.BuildShapeRecord(this.shape, arr3, item.GetHeader().vbd(), num, lvl));
                    
                }
                else
                {
                    if (item.GetChunkObject() == VisioSectionType.VersionFour)
                    {
                        // The property section list is rebuilt from the header values of the
                        // segments that follow it, as many as ReadChildCount allows.
                        int buffer12 = ReadChildCount(stream, item);
                        
                        int index = stream.IndexOf(item);
                        
                        int[] arr5 = new int[buffer12];
                        
                        for (int l = 1; l <= buffer12; l++)
                        {
                            arr5[l - 1] = stream[index + l].GetHeader().vba();
                        }
                        
                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(104, item.GetHeader().vba(), (short) (lvl + 1), arr5));
                    }
                    else
                    {
                        if (item.GetChunkObject() == VisioSectionType.XForm)
                        {
                            // Property sections are rebuilt from the shape's current data but keep
                            // the segment's vba() as their index.
                            list.Add(DiagramRecordBuilder.CreateXFormRecord(shape.afps(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                        }
                        else
                        {
                            if (item.GetChunkObject() == VisioSectionType.XForm1D)
                            {
                                list.Add(DiagramRecordBuilder.CreateXForm1DRecord(shape.afpq(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                            }
                            else
                            {
                                if (item.GetChunkObject() == VisioSectionType.Line)
                                {
                                    list.Add(DiagramRecordBuilder.CreateLineRecord(shape.afpt(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                }
                                else
                                {
                                    if (item.GetChunkObject() == VisioSectionType.Fill)
                                    {
                                        list.Add(DiagramRecordBuilder.CreateFillRecord(shape.afpu(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                    }
                                    else
                                    {
                                        if (item.GetChunkObject() == VisioSectionType.Group)
                                        {
                                            list.Add(DiagramRecordBuilder.BuildGroupSection(shape.afpm(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                        }
                                        else
                                        {
                                            if (item.GetChunkObject() == VisioSectionType.Misc)
                                            {
                                                list.Add(DiagramRecordBuilder.BuildMiscSection(shape, shape.afpl(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                            }
                                            else
                                            {
                                                if (item.GetChunkObject() == VisioSectionType.Protection)
                                                {
                                                    list.Add(DiagramRecordBuilder.CreateProtectionRecord(shape.afpk(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                }
                                                else
                                                {
                                                    if (item.GetChunkObject() == VisioSectionType.Event)
                                                    {
                                                        list.Add(DiagramRecordBuilder.BuildEventSection(shape, shape.afpr(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                    }
                                                    else
                                                    {
                                                        if (item.GetChunkObject() == VisioSectionType.LayerMem)
                                                        {
                                                            list.Add(DiagramRecordBuilder.CreateLayerMemberRecord(shape.afpp(), item.GetHeader().vba(), (short) (lvl + 2)));
                                                        }
                                                        else
                                                        {
                                                            if (item.GetChunkObject() == VisioSectionType.Help)
                                                            {
                                                                list.Add(DiagramRecordBuilder.BuildHelpSection(shape.afpj(), item.GetHeader().vba(), (short) (lvl + 2)));
                                                            }
                                                            else
                                                            {
                                                                if (item.GetChunkObject() == VisioSectionType.TextXForm)
                                                                {
                                                                    list.Add(DiagramRecordBuilder.CreateTextXFormRecord(shape.afpo(), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.GeomList)
                                                                {
                                                                    // Only GeomList segments whose index appears in the
                                                                    // shape record's geometry list count as geometries
                                                                    // of this shape.
                                                                    bool xs = false;
                                                                    
                                                                    foreach (int fs in geoml1)
                                                                    {
                                                                        if (fs == item.GetHeader().vba())
                                                                        {
                                                                            xs = true;
                                                                        }
                                                                    }
                                                                    
                                                                    if (xs)
                                                                    {

                                                                        // Each matching GeomList moves to the next geometry;
                                                                        // the Geom and coordinate segments after it then
                                                                        // read geoms[geml].
                                                                        geml++;
                                                                        
                                                                        Geom geom = shape.Geoms[geml];
                                                                        
                                                                        int ws = ReadChildCount(stream, item);
                                                                        int index = stream.IndexOf(item);
                                                                        // The list is filled from the header values of the
                                                                        // segments that follow, not from the geometry's
                                                                        // coordinate count.
                                                                        int[] arr7 = new int[ws];
                                                                        
                                                                        for (int m = 1; m <= ws; m++)
                                                                        {
                                                                            arr7[m - 1] = stream[index + m].GetHeader().vba();
                                                                        }
                                                                        
                                                                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(108, item.GetHeader().vba(), (short) (lvl + 1), arr7));
                                                                    }
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Geom)
                                                                {
                                                                    // Uses the geometry selected by the last matching
                                                                    // GeomList; a Geom segment before any such list
                                                                    // would read index -1.
                                                                    Geom geom2 = geoms[geml];
                                                                    list.Add(DiagramRecordBuilder.BuildGeometryRecord(geom2, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.MoveTo)
                                                                {
                                                                    Geom geom3 = geoms[geml];
                                                                    // Row 0 of a geometry list is the Geom row, so
                                                                    // coordinate rows start at 1 and vba() - 1 is the
                                                                    // position in CoordinateCol; row 3 maps to the third
                                                                    // coordinate.
                                                                    MoveTo mem2 = (MoveTo) geom3.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildMoveToRecord(mem2, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.LineTo)
                                                                {
                                                                    Geom geom4 = geoms[geml];
                                                                    LineTo mem3 = (LineTo) geom4.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildLineToRecord(mem3, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ArcTo)
                                                                {
                                                                    Geom geom5 = geoms[geml];
                                                                    ArcTo mem4 = (ArcTo) geom5.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildArcToRecord(mem4, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.InfiniteLine)
                                                                {
                                                                    Geom geom6 = geoms[geml];
                                                                    InfiniteLine mec5 = (InfiniteLine) geom6.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildInfiniteLineRecord(mec5, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Ellipse)
                                                                {
                                                                    Geom geom7 = geoms[geml];
                                                                    Ellipse mem6 = (Ellipse) geom7.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildEllipseRecord(mem6, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.EllipticalArcTo)
                                                                {
                                                                    Geom geom8 = geoms[geml];
                                                                    EllipticalArcTo mem7 = (EllipticalArcTo) geom8.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildEllipticalArcToRecord(mem7, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.SplineStart)
                                                                {
                                                                    Geom geom9 = geoms[geml];
                                                                    SplineStart mem8 = (SplineStart) geom9.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildSplineStartRecord(mem8, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.SplineKnot)
                                                                {
                                                                    Geom geom10 = geoms[geml];
                                                                    SplineKnot mem9 = (SplineKnot) geom10.CoordinateCol[item.GetHeader().vba() - 1];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.BuildSplineKnotRecord(mem9, item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.PolylineTo)
                                                                {
                                                                    Geom geom11 = geoms[geml];
                                                                    PolylineTo mem10 = (PolylineTo) geom11.CoordinateCol[item.GetHeader().vba() - 1];

                                                                    list.Add(DiagramRecordBuilder.BuildPolylineToRecord(mem10, item.GetHeader().vba(), (short)(lvl + 2), parser));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.NURBSTo)
                                                                {
                                                                    Geom geom11 = geoms[geml];
                                                                    NURBSTo mem10 = (NURBSTo)geom11.CoordinateCol[item.GetHeader().vba() - 1];

                                                                    list.Add(DiagramRecordBuilder.BuildNurbsToRecord(mem10, item.GetHeader().vba(), (short)(lvl + 2), parser));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.CharList)
                                                                {

                                                                    // A new char list restarts the cursor, so its first
                                                                    // Char segment reads entry 0.
                                                                    charl = -1;
                                                                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(105, item.GetHeader().vba(), (short) (lvl + 1), item.GetHeader().vbd()));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Char)
                                                                {
                                                                    charl++;
                                                                    // The record index is the cursor itself, not the
                                                                    // segment's vba().
                                                                    list.Add(DiagramRecordBuilder.BuildCharRecord(shape.afpd()[charl], charl, (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ParaList)
                                                                {

                                                                    paral = -1;
                                                                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(106, item.GetHeader().vba(), (short) (lvl + 1), item.GetHeader().vbd()));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Para)
                                                                {

                                                                    paral++;
                                                                    list.Add(DiagramRecordBuilder.BuildParaRecord(shape.afpe()[paral], paral, (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.TabsList)
                                                                {

                                                                    tabsl = -1;
                                                                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(107, item.GetHeader().vba(), (short) (lvl + 1), item.GetHeader().vbd()));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Tabs3)
                                                                {

                                                                    tabsl++;
                                                                    // Tabs here use the builder that adds a terminator,
                                                                    // unlike BuildChunks, which uses BuildTabsRecord.
                                                                    list.Add(DiagramRecordBuilder.BuildTabsRecordWithTerminator(shape.TabsCollection[tabsl], tabsl, (short) (lvl + 2)));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.FieldList)
                                                                {

                                                                    // Fields restart at entry 0 for each field list
                                                                    // segment.
                                                                    fieldl = -1;
                                                                    
                                                                    int rus = ReadChildCount(stream, item);
                                                                    int index = stream.IndexOf(item);
                                                                    int[] arr15 = new int[rus];
                                                                    
                                                                    for (int num2 = 1; num2 <= rus; num2++)
                                                                    {
                                                                        arr15[num2 - 1] = stream[index + num2].GetHeader().vba();
                                                                    }
                                                                    
                                                                    // An empty list keeps its original segment through
                                                                    // aclm instead of a rebuilt empty list.
                                                                    if (arr15.Length == 0)
                                                                    {
                                                                        list.Add(BinaryChunk2.aclm(item));
                                                                    }
                                                                    else
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(102, item.GetHeader().vba(), (short) (lvl + 1), arr15));
                                                                    }
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Field)
                                                                {

                                                                    fieldl++;
                                                                    // The field object is taken by position from
                                                                    // shapeFields while the record keeps the segment's
                                                                    // own index.
                                                                    list.Add(DiagramRecordBuilder.CreateFieldChunk(shapeFields[fieldl], item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                }

                                                                else if (item.GetChunkObject() == VisioSectionType.Guid)
                                                                {
                                                                    
                                                                    // The GUID chunk is rebuilt from UniqueID even when
                                                                    // it is Guid.Empty, since the segment exists.
                                                                    list.Add(DiagramRecordBuilder.CreateGuidChunk(this.shape.UniqueID, item.GetHeader().vba(), (short) (lvl + 1)));
                                                                    
  

                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.UserList)
                                                                {

                                                                    int num8 = ReadChildCount(stream, item);
                                                                    int index = stream.IndexOf(item);
                                                                    int[] arr16 = new int[num8];
                                                                    
                                                                    for (int i = 1; i <= num8; i++)
                                                                    {
                                                                        arr16[i - 1] = stream[index + i].GetHeader().vba();
                                                                    }
                                                                    
                                                                    if (arr16.Length == 0)
                                                                    {
                                                                        list.Add(BinaryChunk2.aclm(item));
                                                                    }
                                                                    else
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(103, item.GetHeader().vba(), (short) (lvl + 1), arr16));
                                                                    }
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.User)
                                                                {
                                                                    // User entries are not rebuilt; only their list
                                                                    // record is.
                                                                    list.Add(BinaryChunk2.aclm(item));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.PropList)
                                                                {

                                                                    int num10 = ReadChildCount(stream, item);
                                                                    int index = stream.IndexOf(item);
                                                                    int[] arr17 = new int[num10];
                                                                    
                                                                    for (int j = 1; j <= num10; j++)
                                                                    {
                                                                        arr17[j - 1] = stream[index + j].GetHeader().vba();
                                                                    }
                                                                    
                                                                    if (arr17.Length == 0)
                                                                    {
                                                                        list.Add(BinaryChunk2.aclm(item));
                                                                    }
                                                                    else
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateNextIdRecord(item.GetHeader().vba(), (short) (lvl + 1), arr17));
                                                                    }
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Prop)
                                                                {

                                                                    // Props are looked up by the segment's index through
                                                                    // GetProp.
                                                                    list.Add(DiagramRecordBuilder.CreatePropRecord(shape.afpb().GetProp(item.GetHeader().vba()), item.GetHeader().vba(), (short) (lvl + 2)));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ActList)
                                                                {

                                                                    int num12 = ReadChildCount(stream, item);
                                                                    int index = stream.IndexOf(item);
                                                                    int[] arr18 = new int[num12];
                                                                    
                                                                    for (int k = 1; k <= num12; k++)
                                                                    {
                                                                        arr18[k - 1] = stream[index + k].GetHeader().vba();
                                                                    }
                                                                    
                                                                    if (arr18.Length == 0)
                                                                    {
                                                                        list.Add(BinaryChunk2.aclm(item));
                                                                    }
                                                                    else
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(110, item.GetHeader().vba(), (short) (lvl + 1), arr18));
                                                                    }
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Act)
                                                                {

                                                                    // Acts are looked up by index through GetAct.
                                                                    list.Add(DiagramRecordBuilder.CreateActChunk(shape.afoz().GetAct(item.GetHeader().vba()), item.GetHeader().vba(), (short) (lvl + 2)));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ConnectionList)
                                                                {

                                                                    int num14 = ReadChildCount(stream, item);
                                                                    int index = stream.IndexOf(item);
                                                                    int[] arr19 = new int[num14];
                                                                    
                                                                    for (int i = 1; i <= num14; i++)
                                                                    {
                                                                        arr19[i - 1] = stream[index + i].GetHeader().vba();
                                                                    }
                                                                    
                                                                    if (arr19.Length == 0)
                                                                    {
                                                                        list.Add(BinaryChunk2.aclm(item));
                                                                    }
                                                                    else
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(113, item.GetHeader().vba(), (short) (lvl + 1), arr19));
                                                                    }
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Connection)
                                                                {

                                                                    // Connections are looked up by index through adbz
                                                                    // and converted with adbe inside the builder.
                                                                    list.Add(DiagramRecordBuilder.CreateConnectionChunk(shape.afoy().adbz(item.GetHeader().vba()), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                }
                                                                
                                                                else if (item.GetChunkObject() == VisioSectionType.ControlList)
                                                                {


                                                                    int num16 = ReadChildCount(stream, item);
                                                                    int index = stream.IndexOf(item);
                                                                    int[] arr21 = new int[num16];
                                                                    
                                                                    for (int n = 1; n <= num16; n++)
                                                                    {
                                                                        arr21[n - 1] = stream[index + n].GetHeader().vba();
                                                                    }
                                                                    
                                                                    if (arr21.Length == 0)
                                                                    {
                                                                        list.Add(BinaryChunk2.aclm(item));
                                                                    }
                                                                    else
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateIndexedListRecord(112, item.GetHeader().vba(), (short) (lvl + 1), arr21));
                                                                    }

                                                                   
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ControlWithName)
                                                                {
                                                                    
                                                                    // Controls are looked up by index through
                                                                    // GetControlFromId.
                                                                    list.Add(DiagramRecordBuilder.CreateControlRecord(shape.afph().GetControlFromId(item.GetHeader().vba()), item.GetHeader().vba(), (short) (lvl + 2), parser));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.StringRefs)
                                                                {

                                                                    // The data list segment is kept as it was, unlike
                                                                    // BuildChunks, which rebuilds it from afmw, afmx and
                                                                    // afmy.
                                                                    list.Add(BinaryChunk2.aclm(item));
                                                                }
                                                                
                                                                else if (item.GetChunkObject() == VisioSectionType.Shapes)
                                                                {

                                                                    shapel = -1;
                                                                    // The child count comes from shape.Shapes rather
                                                                    // than the segment header, so the written count
                                                                    // follows the current children.
                                                                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(101, item.GetHeader().vba(), (short) (lvl + 1), shape.Shapes.Count));
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ShapeID)
                                                                {
                                                                    // Each ShapeID segment takes the next child shape
                                                                    // and uses that position as its index.
                                                                    Shape shape3 = shape.Shapes[shapel = (shapel + 1)];
                                                                    
                                                                    list.Add(DiagramRecordBuilder.CreateShapeIdRecord(shape3, shapel, (short) (lvl + 2)));
                                                                    
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.Text)
                                                                {

                                                                    // A Text segment yields nothing when afop() is
                                                                    // false, so such a segment is dropped.
                                                                    if (shape.afop())
                                                                    {
                                                                        list.Add(DiagramRecordBuilder.CreateStringChunk(shape.Text.Value.advn(), item.GetHeader().vba(), (short) (lvl + 1)));
                                                                    }
                                                                }
                                                                else if (item.GetChunkObject() == VisioSectionType.ChildShapeID)
                                                                {
                                                                    // ChildShapeID segments become a CreateShapeChunk
                                                                    // record for this shape with the segment's index.
                                                                    list.Add(DiagramRecordBuilder.CreateShapeChunk(shape, item.GetHeader().vba(), (short) (lvl + 1)));
                                                                }
                                                                else
                                                                {
                                                                    // Any segment type not listed above is passed to
                                                                    // aclm.
                                                                    list.Add(BinaryChunk2.aclm(item));
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        return list;
    }
}
