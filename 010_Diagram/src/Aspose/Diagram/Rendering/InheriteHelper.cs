/*
 * Builds the effective view of a shape's sections by merging the shape's own cells with those of
 * its master shape and of the style sheets it points to. Each public Inherit method starts from a
 * new object or a clone and passes the sources over it in a fixed order. In most section types,
 * later sources only fill cells that NeedInherit (or NeedInheritVSD for the VSD helpers) reports
 * as unset, which it decides by reflection on IsDefault, IsThemed, Value and the Ufe formula. Most
 * row sections keyed by name or IX instead take the master first and let the shape's set cells
 * overwrite it. Style sheets are climbed through their parent links until a null or undefined
 * style or a short cycle. The class has no fields, though a few methods write into objects they
 * are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aspose.Diagram;

namespace Aspose.Diagram.Rendering
{
    /// <summary>
    /// Every member is static and the class has no fields, so calls never share state through an
    /// instance.
    /// </summary>
    internal class InheriteHelper
    {
        public InheriteHelper()
        {
        }

        /// <summary>
        /// Reflection merge with coverTheme set to true. A themed target cell is therefore not
        /// protected; it still goes through the unset-marker and formula checks in NeedInherit.
        /// </summary>
        public static void FillPropertiesWithDefaultValue(object target, object source)
        {
            InheriteHelper.FillPropertiesWithDefaultValue(target, source, true);
        }

        /// <summary>
        /// Copies source property values into every target property that NeedInherit reports as
        /// unset, one cell at a time. Both objects must have exactly the same runtime type, because
        /// the two PropertyInfo arrays are paired by index; otherwise ArgumentException is thrown
        /// before anything changes. Public and non-public instance properties are included. The
        /// source value is assigned just as GetValue returns it, with no Clone call here. With
        /// coverTheme false, a themed target cell is kept unless it is also flagged default.
        /// </summary>
        public static void FillPropertiesWithDefaultValue(object target, object source, bool coverTheme)
        {
            // The test compares exact runtime types, so a derived object paired with its base type
            // throws.
            if (!target.GetType().Equals(source.GetType()))
            {
                throw new ArgumentException("Unequal TargetDataType and SourceDataType: " + target.GetType().ToString() + " and " + source.GetType().ToString());
            }
            // Both arrays are read from the same Type, so properties[i] and propertyInfos[i]
            // describe the same property and have the same length.
            PropertyInfo[] properties = target.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo[] propertyInfos = source.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < properties.Length; i++)
            {
                // Skips a property named Item, the name C# gives an indexer, which cannot be read
                // with a null index array. Also skips every property whose name contains
                // FacetCollection.
                if (!(properties[i].Name == "Item") && properties[i].Name.IndexOf("FacetCollection") == -1)
                {
                    // Each target value must be non-null, because NeedInherit calls GetType on it.
                    // The source value on the next step is read even when it ends up unused.
                    object value = properties[i].GetValue(target, null);
                    object value1 = propertyInfos[i].GetValue(source, null);
                    // Example: a target DoubleValue whose Value is double.MinValue counts as
                    // unset, so the source's DoubleValue object replaces it. A target value of 0
                    // stays unless its formula equals the specific string that NeedInherit checks.
                    if (InheriteHelper.NeedInherit(value, coverTheme))
                    {
                        // The property needs a setter, or SetValue throws. After this step the
                        // target holds the source's value object for that property.
                        properties[i].SetValue(target, value1, null);
                    }
                }
            }
        }

        /// <summary>
        /// Same type check and index pairing as FillPropertiesWithDefaultValue, but it decides with
        /// NeedInheritVSD. A target cell is replaced only when it reports IsDefault or IsThemed;
        /// unset-marker values and formulas are never examined. The VSD style walkers at the end of
        /// the class call it.
        /// </summary>
        public static void FillPropertiesWithDefaultValueVSD(object target, object source)
        {
            if (!target.GetType().Equals(source.GetType()))
            {
                throw new ArgumentException("Unequal TargetDataType and SourceDataType: " + target.GetType().ToString() + " and " + source.GetType().ToString());
            }
            PropertyInfo[] properties = target.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo[] propertyInfos = source.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < properties.Length; i++)
            {
                if (!(properties[i].Name == "Item") && properties[i].Name.IndexOf("FacetCollection") == -1)
                {
                    object value = properties[i].GetValue(target, null);
                    object value1 = propertyInfos[i].GetValue(source, null);
                    // Example: a target cell that holds int.MinValue but is flagged neither
                    // default nor themed is kept here. FillPropertiesWithDefaultValue would
                    // replace it.
                    if (InheriteHelper.NeedInheritVSD(value))
                    {
                        properties[i].SetValue(target, value1, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the cell is flagged default or themed. Unlike NeedInherit, it ignores
        /// Value, Ufe and coverTheme, so a themed cell always counts as needing inheritance.
        /// </summary>
        public static bool NeedInheritVSD(object prop)
        {
            bool flag = false;
            if (InheriteHelper.IsDefault(prop))
            {
                flag = true;
            }
            else if (InheriteHelper.IsThemed(prop))
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Looks up an IsDefault property with NonPublic and Instance flags only, so only a
        /// non-public property such as an internal one matches. An object without a matching
        /// property counts as not default.
        /// </summary>
        private static bool IsDefault(object prop)
        {
            PropertyInfo property = prop.GetType().GetProperty("IsDefault", BindingFlags.Instance | BindingFlags.NonPublic);
            if (property != null)
            {
                // A matched IsDefault must return a bool, because the value is cast directly and
                // any other type throws.
                object value = property.GetValue(prop, null);
                if ((bool)value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup for IsThemed, except that public properties match too. An object without the
        /// property counts as not themed, and a found value must be a bool.
        /// </summary>
        private static bool IsThemed(object prop)
        {
            PropertyInfo property = prop.GetType().GetProperty("IsThemed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
            {
                object value = property.GetValue(prop, null);
                if ((bool)value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// NeedInherit with coverTheme true. A themed cell is not decided early and continues to
        /// the unset-marker and formula checks.
        /// </summary>
        public static bool NeedInherit(object prop)
        {
            return InheriteHelper.NeedInherit(prop, true);
        }

        /// <summary>
        /// Decides whether a cell still needs a value from a lower-priority source. The steps run
        /// in this order. First, an IsDefault flag returns true. Second, a themed cell is kept when
        /// coverTheme is false. Third, the public Value is compared with the unset marker of its
        /// type. Last, a Ufe.F equal to one specific formula string can turn the answer to true. An
        /// object with neither Value nor Ufe, and not flagged default, gives false.
        /// </summary>
        public static bool NeedInherit(object prop, bool coverTheme)
        {
            // The default flag wins over everything else, including a themed cell when coverTheme
            // is false.
            if (InheriteHelper.IsDefault(prop))
            {
                return true;
            }
            // With coverTheme true, a themed cell is not settled here. It still needs an unset
            // Value or the formula match below to count as needing inheritance.
            if (InheriteHelper.IsThemed(prop) && !coverTheme)
            {
                return false;
            }
            object obj;
            // flag holds the answer so far. flag1 records that Value was a StyleValue, and str
            // keeps a string Value. Both change how the formula test below ends.
            bool flag = false;
            string str;
            bool flag1 = false;
            str = null;
            // GetProperty with only a name searches public properties only, so a non-public Value
            // is never read.
            PropertyInfo property = prop.GetType().GetProperty("Value");
            if (property != null)
            {
                obj = property.GetValue(prop, null);
                // A boxed enum such as BOOL matches only its own type here. The int branch below
                // is therefore reached only by a real int Value.
                if (obj is BOOL)
                {
                    flag = (BOOL)obj == BOOL.Undefined;
                }
                else if (obj is double)
                {
                    // double.MinValue is the unset marker for double cells, so 0 and negative
                    // numbers count as set.
                    flag = (double)obj == -1.7976931348623157E+308;
                }
                else if (obj is int)
                {
                    // int.MinValue is the unset marker for int cells; every other number,
                    // including 0, counts as set.
                    flag = (int)obj == -2147483648;
                }
                else if (obj is string)
                {
                    // A string Value never sets flag itself. It only matters when the formula test
                    // below matches, where a non-empty string keeps the cell set.
                    str = (string)obj;
                }
                else if (obj is ShapeShdwTypeValue)
                {
                    flag = (ShapeShdwTypeValue)obj == ShapeShdwTypeValue.Undefined;
                }
                else if (obj is StyleValue)
                {
                    // The StyleValue is remembered so that a formula match below returns its
                    // Undefined test instead of forcing true.
                    flag1 = true;
                    flag = (StyleValue)obj == StyleValue.Undefined;
                }
            }
            // The formula test reads Ufe, then its F property. A value without Ufe skips straight
            // to the return with the flag from the Value checks.
            PropertyInfo propertyInfo = prop.GetType().GetProperty("Ufe");
            if (propertyInfo != null)
            {
                // When Ufe exists, its value must be non-null, because GetType is called on it.
                object value = propertyInfo.GetValue(prop, null);
                PropertyInfo property1 = value.GetType().GetProperty("F");
                if (property1 != null)
                {
                    // F is cast to string, so it must be a string or null; null never equals the
                    // formula below.
                    string value1 = (string)property1.GetValue(value, null);
                    // This branch runs only for this exact formula. A non-empty string Value
                    // returns false, because flag is still false for strings. A StyleValue returns
                    // its Undefined test. Every other cell falls through to true. Example: an
                    // IntValue of 5 with this formula needs inheritance, while a cell whose string
                    // Value is "abc" does not.
                    if (value1 == "IF(RC[-1],RC[-1],INH(RC[-2]))")
                    {
                        if (str != null && str.Length > 0)
                        {
                            return flag;
                        }
                        if (flag1)
                        {
                            return flag;
                        }
                        // Example: a DoubleValue holding 2.5 with this formula counts as unset,
                        // and so does a string cell whose Value is empty or null.
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Merges the shape's geometry sections with its master's, position by position, into a new
        /// GeomCollection. A section found on one side only is cloned as it is. A section found on
        /// both sides goes through InheritGeom and two adjustments before it is added. Example: a
        /// shape with 1 section and a master with 3 gives num 3. Position 0 is merged, and
        /// positions 1 and 2 are clones of the master's sections.
        /// </summary>
        public static GeomCollection InheriteGeoms(Aspose.Diagram.Shape shape)
        {
            Geom geom;
            Geom geom1;
            Geom geom2;
            int i;
            GeomCollection geomCollection;

            // shape.MasterShape must be non-null, because its Geoms are read here without a check.
            // Math.Max makes the loop cover the longer of the two lists.
            int num = Math.Max(shape.Geoms.Count, shape.MasterShape.Geoms.Count);
            geomCollection = new GeomCollection(shape.DiagramRoot);
            // A null from GetItem means no section at that position. Positions where both sides
            // are null add nothing, and the result keeps the loop's order.
            for (i = 0; i < num; i++)
            {
                geom2 = shape.Geoms.GetItem(i);
                geom1 = shape.MasterShape.Geoms.GetItem(i);
                // A section only on the shape is cloned. A section only on the master is also
                // cloned, so the shape takes over the whole master section.
                if (geom2 != null && geom1 == null)
                {
                    geomCollection.Add((Geom)geom2.Clone());
                }
                else if (geom2 == null && geom1 != null)
                {
                    geomCollection.Add((Geom)geom1.Clone());
                }
                else if (geom2 != null && geom1 != null)
                {
                    // The shape's clone is only the input for InheritGeom, which builds and
                    // returns a fresh Geom. That returned Geom, not the clone, is what gets
                    // adjusted and added.
                    geom = (Geom)geom2.Clone();
                    geom = InheritGeom(geom, geom1);
                    // This adjustment runs only when the merged section and the master section
                    // each have exactly one MoveTo row and one LineTo row.
                    if (geom1.CoordinateCol.MoveToCol.Count == geom.CoordinateCol.MoveToCol.Count && geom1.CoordinateCol.LineToCol.Count == geom.CoordinateCol.LineToCol.Count && geom.CoordinateCol.MoveToCol.Count == 1 && geom.CoordinateCol.LineToCol.Count == 1)
                    {
                        MoveTo moveTo = geom.CoordinateCol.MoveToCol[0];
                        MoveTo item = geom1.CoordinateCol.MoveToCol[0];
                        LineTo lineTo = geom.CoordinateCol.LineToCol[0];
                        LineTo lineTo1 = geom1.CoordinateCol.LineToCol[0];
                        // All of these must hold: the merged line is not horizontal, the shape's
                        // Data1 is non-empty, the line starts at X 0 and has some horizontal
                        // extent, and the master's line is horizontal. Example: master MoveTo(0,
                        // 0.5) and LineTo(1, 0.5), merged MoveTo(0, 0.2) and LineTo(1, 0.8). Both
                        // Y values become 0.5.
                        if (moveTo.Y.Value != lineTo.Y.Value && shape.Data1.Length > 0 && moveTo.X.Value == 0 && moveTo.X.Value != lineTo.X.Value && item.Y.Value == lineTo1.Y.Value)
                        {
                            moveTo.Y.Value = item.Y.Value;
                            lineTo.Y.Value = item.Y.Value;
                        }
                    }
                    // A closed section with exactly two MoveTo rows is rotated so that it starts
                    // at its second MoveTo. IsClosedGeom sees the rows as they are before the
                    // first MoveTo is removed.
                    if (geom.CoordinateCol.MoveToCol.Count == 2 && InheriteHelper.IsClosedGeom(geom))
                    {
                        // The rotation runs only when the first row itself is a MoveTo. Otherwise
                        // the section is added without change.
                        MoveTo moveTo1 = geom.CoordinateCol[0] as MoveTo;
                        if (moveTo1 != null)
                        {
                            // Example: rows [M1, L1, L2, M2, L3, L4] first lose M1, giving [L1,
                            // L2, M2, L3, L4]. The loop then moves L1 and L2 to the end, giving
                            // [M2, L3, L4, L1, L2].
                            geom.CoordinateCol.Remove(moveTo1);
                            moveTo1 = geom.CoordinateCol.MoveToCol[0];
                            // Each pass removes the front row and appends it, so the remaining
                            // rows keep their cyclic order. The loop ends because the target
                            // MoveTo is still in the collection.
                            while (geom.CoordinateCol[0] != moveTo1)
                            {
                                Coordinate coordinate = geom.CoordinateCol[0];
                                geom.CoordinateCol.Remove(coordinate);
                                geom.CoordinateCol.Add(coordinate);
                            }
                        }
                    }
                    // The collector and the geometry formula pass receive geom2, the shape's own
                    // section, not the merged geom that is added below.
                    ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
                    ShapeGeometryHelper.InheritGeometryFormulas(shape, geom2, collector);
                    geomCollection.Add(geom);
                }
            }
            return geomCollection;
        }

        /// <summary>
        /// Reports whether the section's last row ends at the point where its first row starts,
        /// comparing X and Y rounded to 4 decimal places. An empty section returns false. The end
        /// point is read from a LineTo, EllipticalArcTo or ArcTo last row, and from a RelLineTo
        /// when the section starts with RelMoveTo.
        /// </summary>
        private static bool IsClosedGeom(Geom geom)
        {
            bool flag = false;
            if (geom.CoordinateCol.Count > 0)
            {
                // double.MaxValue marks that no end point has been read. It stays that way for
                // other last-row types, and no ordinary coordinate rounds to it, so the comparison
                // then fails.
                double num = 1.7976931348623157E+308;
                double num1 = 1.7976931348623157E+308;
                MoveTo item = geom.CoordinateCol[0] as MoveTo;
                // For these three absolute row types, the last row's X and Y cells are read as its
                // end point.
                if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is LineTo)
                {
                    num = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as LineTo).X.Value;
                    num1 = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as LineTo).Y.Value;
                }
                else if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is EllipticalArcTo)
                {
                    num = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as EllipticalArcTo).X.Value;
                    num1 = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as EllipticalArcTo).Y.Value;
                }
                else if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is ArcTo)
                {
                    num = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as ArcTo).X.Value;
                    num1 = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as ArcTo).Y.Value;
                }
                // When the first row is neither MoveTo nor RelMoveTo, the section is reported
                // closed without any points being compared.
                if (item == null)
                {
                    RelMoveTo relMoveTo = geom.CoordinateCol[0] as RelMoveTo;
                    if (relMoveTo == null)
                    {
                        return true;
                    }
                    // Only a RelLineTo last row replaces the end point here. An absolute last row
                    // keeps the point already read above, and that point is compared with the
                    // RelMoveTo.
                    if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is RelLineTo)
                    {
                        num = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as RelLineTo).X.Value;
                        num1 = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as RelLineTo).Y.Value;
                    }
                    // Example: RelMoveTo (0.2, 0.3) and a last RelLineTo at (0.20001, 0.3). Both X
                    // values round to 0.2, so the section counts as closed.
                    flag = (Math.Round(relMoveTo.X.Value, 4) != Math.Round(num, 4) ? false : Math.Round(relMoveTo.Y.Value, 4) == Math.Round(num1, 4));
                    return flag;
                }
                // Example: a MoveTo at (1, 1) and a last LineTo at (1.00004, 0.99996) both round
                // to (1, 1), so the result is true. A last point of (1.0001, 1) differs at the
                // fourth decimal place and gives false.
                flag = (Math.Round(item.X.Value, 4) != Math.Round(num, 4) ? false : Math.Round(item.Y.Value, 4) == Math.Round(num1, 4));
            }
            return flag;
        }

        /// <summary>
        /// Builds a new Geom that carries the shape section's IX, Del and No* cell values and holds
        /// the merged rows of both sections. Rows are paired by the same position in the shape's
        /// and the master's coordinate collections, not by IX. The master section's Del and No*
        /// cells are not read.
        /// </summary>
        private static Geom InheritGeom(Geom shapeGeom, Geom masterGeom)
        {
            Coordinate item;
            // The new section takes the shape section's root. The IX and Del are assigned
            // directly, and the No* cells copy only their Value into the new Geom's own cells.
            Geom geom = new Geom(shapeGeom.GetRoot);
            geom.IX = shapeGeom.IX;
            geom.Del = shapeGeom.Del;
            geom.NoFill.Value = shapeGeom.NoFill.Value;
            geom.NoLine.Value = shapeGeom.NoLine.Value;
            geom.NoQuickDrag.Value = shapeGeom.NoQuickDrag.Value;
            geom.NoShow.Value = shapeGeom.NoShow.Value;
            geom.NoSnap.Value = shapeGeom.NoSnap.Value;
            Coordinate coordinate, coordinate1;
            // Example: shape rows 3 and master rows 5 give num 6, so positions 1 through 6 are
            // probed. A null from GetItem at any position counts as no row there.
            int num = Math.Max(shapeGeom.CoordinateCol.Count + 1, masterGeom.CoordinateCol.Count + 1);
            int num1 = 1;
            for (; num1 <= num; num1++)
            {
                coordinate1 = shapeGeom.CoordinateCol.GetItem(num1);
                // A shape row whose Del is BOOL.True drops the whole position, so neither its row
                // nor the master's row at that position appears in the result.
                if (coordinate1 == null || coordinate1.Del != BOOL.True)
                {
                    // The master row is looked up at the same position, not matched by IX or by
                    // row type.
                    item = masterGeom.CoordinateCol.GetItem(num1);
                    // A row on one side only is cloned and added with its IX unchanged. Only rows
                    // merged from both sides are renumbered below.
                    if (coordinate1 != null && item == null)
                    {
                        InheriteHelper.AddCoordinateByType(geom, (Coordinate)coordinate1.Clone());
                    }
                    else if (coordinate1 == null && item != null)
                    {
                        InheriteHelper.AddCoordinateByType(geom, (Coordinate)item.Clone());
                    }
                    else if (coordinate1 != null && item != null)
                    {
                        // The clone is what gets filled and added, so property assignments below
                        // land on it and not on the shape's row.
                        coordinate = (Coordinate)coordinate1.Clone();
                        // Cells are filled from the master row only when both rows have the same
                        // runtime type, as FillPropertiesWithDefaultValue requires. Otherwise the
                        // row keeps only the shape's cells.
                        if (item.GetType().Equals(coordinate.GetType()))
                        {
                            InheriteHelper.FillPropertiesWithDefaultValue(coordinate, item);
                        }
                        // After the general fill, a PolylineTo whose A formula is exactly "0"
                        // takes a clone of the master's whole A cell, when the master's A formula
                        // is non-empty and not "0". A NURBSTo gets the same rule for E, and there
                        // an empty shape formula also qualifies.
                        if (coordinate is PolylineTo && item is PolylineTo)
                        {
                            if (((PolylineTo)item).A.Ufe.F.Length > 0 && ((PolylineTo)item).A.Ufe.F != "0" && ((PolylineTo)coordinate).A.Ufe.F == "0")
                            {
                                ((PolylineTo)coordinate).A = (StrValue)((PolylineTo)item).A.Clone();
                            }
                        }
                        else if (coordinate is NURBSTo && item is NURBSTo && ((NURBSTo)item).E.Ufe.F.Length > 0 && ((NURBSTo)item).E.Ufe.F != "0" && (((NURBSTo)coordinate).E.Ufe.F == "0" || ((NURBSTo)coordinate).E.Ufe.F == string.Empty))
                        {
                            ((NURBSTo)coordinate).E = (StrValue)((NURBSTo)item).E.Clone();
                        }
                        // A merged row's IX becomes the value AddCoordinateByType returns, plus
                        // one.
                        coordinate.IX = InheriteHelper.AddCoordinateByType(geom, coordinate) + 1;
                    }
                }
            }
            return geom;
        }

        private static void SetCoordinateValue(Coordinate co, Coordinate newCo)
        {
            if (InheriteHelper.NeedInherit(co.Del))
            {
                co.Del = newCo.Del;
            }
            if (InheriteHelper.NeedInherit(co.IX))
            {
                co.IX = newCo.IX;
            }
            if (co is ArcTo)
            {
                if (InheriteHelper.NeedInherit(((ArcTo)co).X))
                {
                    ((ArcTo)co).X = ((ArcTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((ArcTo)co).Y))
                {
                    ((ArcTo)co).Y = ((ArcTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((ArcTo)co).A))
                {
                    ((ArcTo)co).A = ((ArcTo)newCo).A;
                }
            }
            else if (co is Ellipse)
            {
                if (InheriteHelper.NeedInherit(((Ellipse)co).X))
                {
                    ((Ellipse)co).X = ((Ellipse)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((Ellipse)co).Y))
                {
                    ((Ellipse)co).Y = ((Ellipse)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((Ellipse)co).A))
                {
                    ((Ellipse)co).A = ((Ellipse)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((Ellipse)co).B))
                {
                    ((Ellipse)co).B = ((Ellipse)newCo).B;
                }
                if (InheriteHelper.NeedInherit(((Ellipse)co).C))
                {
                    ((Ellipse)co).C = ((Ellipse)newCo).C;
                }
                if (InheriteHelper.NeedInherit(((Ellipse)co).D))
                {
                    ((Ellipse)co).D = ((Ellipse)newCo).D;
                }
            }
            else if (co is EllipticalArcTo)
            {
                if (InheriteHelper.NeedInherit(((EllipticalArcTo)co).X))
                {
                    ((EllipticalArcTo)co).X = ((EllipticalArcTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((EllipticalArcTo)co).Y))
                {
                    ((EllipticalArcTo)co).Y = ((EllipticalArcTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((EllipticalArcTo)co).A))
                {
                    ((EllipticalArcTo)co).A = ((EllipticalArcTo)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((EllipticalArcTo)co).B))
                {
                    ((EllipticalArcTo)co).B = ((EllipticalArcTo)newCo).B;
                }
                if (InheriteHelper.NeedInherit(((EllipticalArcTo)co).C))
                {
                    ((EllipticalArcTo)co).C = ((EllipticalArcTo)newCo).C;
                }
                if (InheriteHelper.NeedInherit(((EllipticalArcTo)co).D))
                {
                    ((EllipticalArcTo)co).D = ((EllipticalArcTo)newCo).D;
                }
            }
            else if (co is InfiniteLine)
            {
                if (InheriteHelper.NeedInherit(((InfiniteLine)co).X))
                {
                    ((InfiniteLine)co).X = ((InfiniteLine)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((InfiniteLine)co).Y))
                {
                    ((InfiniteLine)co).Y = ((InfiniteLine)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((InfiniteLine)co).A))
                {
                    ((InfiniteLine)co).A = ((InfiniteLine)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((InfiniteLine)co).B))
                {
                    ((InfiniteLine)co).B = ((InfiniteLine)newCo).B;
                }
            }
            else if (co is LineTo)
            {
                if (InheriteHelper.NeedInherit(((LineTo)co).X))
                {
                    ((LineTo)co).X = ((LineTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((LineTo)co).Y))
                {
                    ((LineTo)co).Y = ((LineTo)newCo).Y;
                }
            }
            else if (co is MoveTo)
            {
                if (InheriteHelper.NeedInherit(((MoveTo)co).X))
                {
                    ((MoveTo)co).X = ((MoveTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((MoveTo)co).Y))
                {
                    ((MoveTo)co).Y = ((MoveTo)newCo).Y;
                }
            }
            else if (co is NURBSTo)
            {
                if (InheriteHelper.NeedInherit(((NURBSTo)co).X))
                {
                    ((NURBSTo)co).X = ((NURBSTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((NURBSTo)co).Y))
                {
                    ((NURBSTo)co).Y = ((NURBSTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((NURBSTo)co).A))
                {
                    ((NURBSTo)co).A = ((NURBSTo)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((NURBSTo)co).B))
                {
                    ((NURBSTo)co).B = ((NURBSTo)newCo).B;
                }
                if (InheriteHelper.NeedInherit(((NURBSTo)co).C))
                {
                    ((NURBSTo)co).C = ((NURBSTo)newCo).C;
                }
                if (InheriteHelper.NeedInherit(((NURBSTo)co).D))
                {
                    ((NURBSTo)co).D = ((NURBSTo)newCo).D;
                }
                if (InheriteHelper.NeedInherit(((NURBSTo)co).E))
                {
                    ((NURBSTo)co).E = ((NURBSTo)newCo).E;
                }
            }
            else if (co is PolylineTo)
            {
                if (InheriteHelper.NeedInherit(((PolylineTo)co).X))
                {
                    ((PolylineTo)co).X = ((PolylineTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((PolylineTo)co).Y))
                {
                    ((PolylineTo)co).Y = ((PolylineTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((PolylineTo)co).A))
                {
                    ((PolylineTo)co).A = ((PolylineTo)newCo).A;
                }
            }
            else if (co is RelCubBezTo)
            {
                if (InheriteHelper.NeedInherit(((RelCubBezTo)co).X))
                {
                    ((RelCubBezTo)co).X = ((RelCubBezTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((RelCubBezTo)co).Y))
                {
                    ((RelCubBezTo)co).Y = ((RelCubBezTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((RelCubBezTo)co).A))
                {
                    ((RelCubBezTo)co).A = ((RelCubBezTo)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((RelCubBezTo)co).B))
                {
                    ((RelCubBezTo)co).B = ((RelCubBezTo)newCo).B;
                }
                if (InheriteHelper.NeedInherit(((RelCubBezTo)co).C))
                {
                    ((RelCubBezTo)co).C = ((RelCubBezTo)newCo).C;
                }
                if (InheriteHelper.NeedInherit(((RelCubBezTo)co).D))
                {
                    ((RelCubBezTo)co).D = ((RelCubBezTo)newCo).D;
                }
            }
            else if (co is RelEllipticalArcTo)
            {
                if (InheriteHelper.NeedInherit(((RelEllipticalArcTo)co).X))
                {
                    ((RelEllipticalArcTo)co).X = ((RelEllipticalArcTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((RelEllipticalArcTo)co).Y))
                {
                    ((RelEllipticalArcTo)co).Y = ((RelEllipticalArcTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((RelEllipticalArcTo)co).A))
                {
                    ((RelEllipticalArcTo)co).A = ((RelEllipticalArcTo)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((RelEllipticalArcTo)co).B))
                {
                    ((RelEllipticalArcTo)co).B = ((RelEllipticalArcTo)newCo).B;
                }
                if (InheriteHelper.NeedInherit(((RelEllipticalArcTo)co).C))
                {
                    ((RelEllipticalArcTo)co).C = ((RelEllipticalArcTo)newCo).C;
                }
                if (InheriteHelper.NeedInherit(((RelEllipticalArcTo)co).D))
                {
                    ((RelEllipticalArcTo)co).D = ((RelEllipticalArcTo)newCo).D;
                }
            }
            else if (co is RelLineTo)
            {
                if (InheriteHelper.NeedInherit(((RelLineTo)co).X))
                {
                    ((RelLineTo)co).X = ((RelLineTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((RelLineTo)co).Y))
                {
                    ((RelLineTo)co).Y = ((RelLineTo)newCo).Y;
                }
            }
            else if (co is RelMoveTo)
            {
                if (InheriteHelper.NeedInherit(((RelMoveTo)co).X))
                {
                    ((RelMoveTo)co).X = ((RelMoveTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((RelMoveTo)co).Y))
                {
                    ((RelMoveTo)co).Y = ((RelMoveTo)newCo).Y;
                }
            }
            else if (co is RelQuadBezTo)
            {
                if (InheriteHelper.NeedInherit(((RelQuadBezTo)co).X))
                {
                    ((RelQuadBezTo)co).X = ((RelQuadBezTo)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((RelQuadBezTo)co).Y))
                {
                    ((RelQuadBezTo)co).Y = ((RelQuadBezTo)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((RelQuadBezTo)co).A))
                {
                    ((RelQuadBezTo)co).A = ((RelQuadBezTo)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((RelQuadBezTo)co).B))
                {
                    ((RelQuadBezTo)co).B = ((RelQuadBezTo)newCo).B;
                }
            }
            else if (co is SplineKnot)
            {
                if (InheriteHelper.NeedInherit(((SplineKnot)co).X))
                {
                    ((SplineKnot)co).X = ((SplineKnot)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((SplineKnot)co).Y))
                {
                    ((SplineKnot)co).Y = ((SplineKnot)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((SplineKnot)co).A))
                {
                    ((SplineKnot)co).A = ((SplineKnot)newCo).A;
                }
            }
            else if (co is SplineStart)
            {
                if (InheriteHelper.NeedInherit(((SplineStart)co).X))
                {
                    ((SplineStart)co).X = ((SplineStart)newCo).X;
                }
                if (InheriteHelper.NeedInherit(((SplineStart)co).Y))
                {
                    ((SplineStart)co).Y = ((SplineStart)newCo).Y;
                }
                if (InheriteHelper.NeedInherit(((SplineStart)co).A))
                {
                    ((SplineStart)co).A = ((SplineStart)newCo).A;
                }
                if (InheriteHelper.NeedInherit(((SplineStart)co).B))
                {
                    ((SplineStart)co).B = ((SplineStart)newCo).B;
                }
                if (InheriteHelper.NeedInherit(((SplineStart)co).C))
                {
                    ((SplineStart)co).C = ((SplineStart)newCo).C;
                }
                if (InheriteHelper.NeedInherit(((SplineStart)co).D))
                {
                    ((SplineStart)co).D = ((SplineStart)newCo).D;
                }
            }
            if (co is PolylineTo && ((PolylineTo)newCo).A.Ufe.F.Length > 0 && ((PolylineTo)newCo).A.Ufe.F != "0" && ((PolylineTo)co).A.Ufe.F == "0")
            {
                ((PolylineTo)co).A = (StrValue)((PolylineTo)newCo).A.Clone();
            }
        }

        /// <summary>
        /// Hands a row to the typed Add overload of the coordinate collection that matches its
        /// runtime type. The first matching test wins, so the order of the checks decides which
        /// overload a type gets if it derives from another type in the list. InheritGeom stores the
        /// returned number plus one as the row's IX.
        /// </summary>
        public static int AddCoordinateByType(Geom geom, Coordinate coord)
        {
            if (coord is MoveTo)
            {
                return geom.CoordinateCol.Add((MoveTo)coord);
            }
            if (coord is LineTo)
            {
                return geom.CoordinateCol.Add((LineTo)coord);
            }
            if (coord is RelMoveTo)
            {
                return geom.CoordinateCol.Add((RelMoveTo)coord);
            }
            if (coord is RelLineTo)
            {
                return geom.CoordinateCol.Add((RelLineTo)coord);
            }
            if (coord is RelEllipticalArcTo)
            {
                return geom.CoordinateCol.Add((RelEllipticalArcTo)coord);
            }
            if (coord is ArcTo)
            {
                return geom.CoordinateCol.Add((ArcTo)coord);
            }
            if (coord is InfiniteLine)
            {
                return geom.CoordinateCol.Add((InfiniteLine)coord);
            }
            if (coord is Ellipse)
            {
                return geom.CoordinateCol.Add((Ellipse)coord);
            }
            if (coord is EllipticalArcTo)
            {
                return geom.CoordinateCol.Add((EllipticalArcTo)coord);
            }
            if (coord is SplineStart)
            {
                return geom.CoordinateCol.Add((SplineStart)coord);
            }
            if (coord is SplineKnot)
            {
                return geom.CoordinateCol.Add((SplineKnot)coord);
            }
            if (coord is PolylineTo)
            {
                return geom.CoordinateCol.Add((PolylineTo)coord);
            }
            if (coord is NURBSTo)
            {
                return geom.CoordinateCol.Add((NURBSTo)coord);
            }
            if (coord is RelCubBezTo)
            {
                return geom.CoordinateCol.Add((RelCubBezTo)coord);
            }
            if (coord is RelQuadBezTo)
            {
                return geom.CoordinateCol.Add((RelQuadBezTo)coord);
            }
            // A row of any type not listed above is not added, and the collection's current Count
            // is returned.
            return geom.CoordinateCol.Count;
        }

        /// <summary>
        /// Builds a new ParaCollection. The shape's rows and its text style chain go in first, then
        /// the master's rows and its chain fill only what is still unset. Because of this order,
        /// values from the shape's style outrank the master's own rows. Rows are matched by IX.
        /// </summary>
        public static ParaCollection InheritParas(Aspose.Diagram.Shape shape)
        {
            ParaCollection paraCollection = new ParaCollection(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValuePara(paraCollection, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValuePara(paraCollection, shape.MasterShape);
            }
            return paraCollection;
        }

        /// <summary>
        /// Runs the same merge as InheritParas, then returns what getSchildWithIX gives for paraIX
        /// on the merged collection. The row is not cloned again here.
        /// </summary>
        public static Para InheritPara(int paraIX, Aspose.Diagram.Shape shape)
        {
            ParaCollection paraCollection = new ParaCollection(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValuePara(paraCollection, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValuePara(paraCollection, shape.MasterShape);
            }
            return paraCollection.getSchildWithIX(paraIX);
        }

        /// <summary>
        /// For each row of the given shape, an existing row with the same IX has its unset
        /// properties filled, and a new IX is added as a clone. The text style chain is walked only
        /// when Paras is non-null, so a shape with null Paras adds nothing, not even its style.
        /// </summary>
        private static void FillPropWithDefaultValuePara(ParaCollection paraCol, Aspose.Diagram.Shape shape)
        {
            if (shape.Paras != null)
            {
                foreach (Para para in shape.Paras)
                {
                    // getSchildWithIX searches the collection being built. A row added by an
                    // earlier pass is therefore filled rather than duplicated.
                    Para item = paraCol.getSchildWithIX(para.IX);
                    if (item != null)
                    {
                        InheriteHelper.FillPropertiesWithDefaultValue(item, para);
                    }
                    else
                    {
                        // The clone keeps the source row's IX.
                        paraCol.Add((Para)para.Clone());
                    }
                }
                // The style walk runs after the shape's own rows, so the shape's cells come before
                // its style's for this pass.
                InheriteHelper.FillPropWithDefaultValueParaRecursively(paraCol, shape.TextStyle);
            }
        }

        /// <summary>
        /// Climbs the text style chain from textStyle through each TextStyle parent, merging every
        /// style's Paras the same way. It stops at a null or undefined style.
        /// </summary>
        private static void FillPropWithDefaultValueParaRecursively(ParaCollection paraCol, StyleSheet textStyle)
        {
            if (textStyle != null && !textStyle.IsUndefined)
            {
                foreach (Para para in textStyle.Paras)
                {
                    Para schildWithIX = paraCol.getSchildWithIX(para.IX);
                    if (schildWithIX != null)
                    {
                        InheriteHelper.FillPropertiesWithDefaultValue(schildWithIX, para);
                    }
                    else
                    {
                        paraCol.Add((Para)para.Clone());
                    }
                }
                // Stops when the style two links up has this style's ID. For a style that names
                // itself (A -> A), A is applied once. For a pair naming each other (A -> B -> A),
                // A is applied and B is not visited.
                if (textStyle.TextStyle != null && textStyle.TextStyle.TextStyle != null && textStyle.ID == textStyle.TextStyle.TextStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueParaRecursively(paraCol, textStyle.TextStyle);
            }
        }

        /// <summary>
        /// Same order as InheritParas, with tab stops nested one level deeper. TabCollection rows
        /// are matched by IX, and Tab entries inside each row are matched by IX too.
        /// </summary>
        public static TabsCollection InheritTabs(Aspose.Diagram.Shape shape)
        {
            TabsCollection tabsCollection = new TabsCollection(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueTabs(tabsCollection, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueTabs(tabsCollection, shape.MasterShape);
            }
            return tabsCollection;
        }

        /// <summary>
        /// Merges the same way, then returns the TabCollection row with IX tabIX from
        /// getSchildWithIX.
        /// </summary>
        public static TabCollection InheritTabs(int tabIX, Aspose.Diagram.Shape shape)
        {
            TabsCollection tabsCollection = new TabsCollection(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueTabs(tabsCollection, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueTabs(tabsCollection, shape.MasterShape);
            }
            return tabsCollection.getSchildWithIX(tabIX);
        }

        /// <summary>
        /// Merges one shape's tab rows into tabsCol. Matching rows are filled Tab by Tab, and
        /// missing rows are rebuilt from clones.
        /// </summary>
        private static void FillPropWithDefaultValueTabs(TabsCollection tabsCol, Aspose.Diagram.Shape shape)
        {
            if (shape.TabsCollection != null)
            {
                foreach (TabCollection tabCollection in shape.TabsCollection)
                {
                    TabCollection schildWithIX = tabsCol.getSchildWithIX(tabCollection.IX);
                    // When the row already exists, matched Tabs have their unset properties filled
                    // and Tabs with a new IX are cloned into it.
                    if (schildWithIX != null)
                    {
                        foreach (Tab tab in tabCollection)
                        {
                            Tab schildWithIX1 = schildWithIX.getSchildWithIX(tab.IX);
                            if (schildWithIX1 != null)
                            {
                                InheriteHelper.FillPropertiesWithDefaultValue(schildWithIX1, tab);
                            }
                            else
                            {
                                schildWithIX.Add((Tab)tab.Clone());
                            }
                        }
                    }
                    else
                    {
                        // A row not yet present is rebuilt under the shape's DiagramRoot with the
                        // same IX, holding clones of all its Tabs.
                        schildWithIX = new TabCollection(shape.DiagramRoot);
                        schildWithIX.IX = tabCollection.IX;
                        foreach (Tab tab1 in tabCollection)
                        {
                            schildWithIX.Add((Tab)tab1.Clone());
                        }
                        tabsCol.Add(schildWithIX);
                    }
                }
            }
            // Unlike the Para version, the text style walk runs here even when TabsCollection is
            // null.
            InheriteHelper.FillPropWithDefaultValueTabRecursively(tabsCol, shape.TextStyle);
        }

        /// <summary>
        /// Style chain walk for tabs, with the same merge per row and per Tab as for the shape. The
        /// same short-cycle stop applies as for paragraphs.
        /// </summary>
        private static void FillPropWithDefaultValueTabRecursively(TabsCollection tabsCol, StyleSheet textStyle)
        {
            if (textStyle != null && !textStyle.IsUndefined)
            {
                foreach (TabCollection tab in textStyle.TabsCollection)
                {
                    TabCollection tabCollection = tabsCol.getSchildWithIX(tab.IX);
                    if (tabCollection != null)
                    {
                        foreach (Tab tab1 in tab)
                        {
                            Tab schildWithIX = tabCollection.getSchildWithIX(tab1.IX);
                            if (schildWithIX != null)
                            {
                                InheriteHelper.FillPropertiesWithDefaultValue(schildWithIX, tab1);
                            }
                            else
                            {
                                tabCollection.Add((Tab)tab1.Clone());
                            }
                        }
                    }
                    else
                    {
                        // A row missing here is created from the style's SharedStylesAndThemeData,
                        // not from a shape's DiagramRoot.
                        tabCollection = new TabCollection(textStyle.SharedStylesAndThemeData);
                        tabCollection.IX = tab.IX;
                        foreach (Tab tab2 in tab)
                        {
                            tabCollection.Add((Tab)tab2.Clone());
                        }
                        tabsCol.Add(tabCollection);
                    }
                }
                // Same stop rule as the Para walk: for A -> A or A -> B -> A, only A is applied.
                if (textStyle.TextStyle != null && textStyle.TextStyle.TextStyle != null && textStyle.ID == textStyle.TextStyle.TextStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueTabRecursively(tabsCol, textStyle.TextStyle);
            }
        }

        /// <summary>
        /// Writes into shapeThemeProps in place. Each index holding 65534 takes the page's value,
        /// unless the page's value is int.MinValue. ColorSchemeIndex also takes the page's formula;
        /// the other six indices copy the value only. Example: a shape ThemeIndex of 65534 and a
        /// page ThemeIndex of 3 give 3. If the page holds int.MinValue, the shape keeps 65534.
        /// </summary>
        public static void InheritThemeProps(ThemeProps shapeThemeProps, ThemeProps pageThemeProps)
        {
            // ColorSchemeIndex is handled on its own so that its formula string is copied together
            // with the value.
            if (shapeThemeProps.ColorSchemeIndex.Value == 65534 && pageThemeProps.ColorSchemeIndex.Value != -2147483648)
            {
                shapeThemeProps.ColorSchemeIndex.Value = pageThemeProps.ColorSchemeIndex.Value;
                shapeThemeProps.ColorSchemeIndex.Ufe.F = pageThemeProps.ColorSchemeIndex.Ufe.F;
            }
            // Each conditional keeps the shape's value unless it is 65534 and the page's value is
            // not int.MinValue.
            shapeThemeProps.ConnectorSchemeIndex.Value = (shapeThemeProps.ConnectorSchemeIndex.Value != 65534 || pageThemeProps.ConnectorSchemeIndex.Value == -2147483648 ? shapeThemeProps.ConnectorSchemeIndex.Value : pageThemeProps.ConnectorSchemeIndex.Value);
            shapeThemeProps.EffectSchemeIndex.Value = (shapeThemeProps.EffectSchemeIndex.Value != 65534 || pageThemeProps.EffectSchemeIndex.Value == -2147483648 ? shapeThemeProps.EffectSchemeIndex.Value : pageThemeProps.EffectSchemeIndex.Value);
            shapeThemeProps.FontSchemeIndex.Value = (shapeThemeProps.FontSchemeIndex.Value != 65534 || pageThemeProps.FontSchemeIndex.Value == -2147483648 ? shapeThemeProps.FontSchemeIndex.Value : pageThemeProps.FontSchemeIndex.Value);
            shapeThemeProps.ThemeIndex.Value = (shapeThemeProps.ThemeIndex.Value != 65534 || pageThemeProps.ThemeIndex.Value == -2147483648 ? shapeThemeProps.ThemeIndex.Value : pageThemeProps.ThemeIndex.Value);
            shapeThemeProps.VariationColorIndex.Value = (shapeThemeProps.VariationColorIndex.Value != 65534 || pageThemeProps.VariationColorIndex.Value == -2147483648 ? shapeThemeProps.VariationColorIndex.Value : pageThemeProps.VariationColorIndex.Value);
            shapeThemeProps.VariationStyleIndex.Value = (shapeThemeProps.VariationStyleIndex.Value != 65534 || pageThemeProps.VariationStyleIndex.Value == -2147483648 ? shapeThemeProps.VariationStyleIndex.Value : pageThemeProps.VariationStyleIndex.Value);
        }

        /// <summary>
        /// Resolves theme indices from the shape's parent shapes before its styles and master.
        /// Returns a clone of the working copy.
        /// </summary>
        public static ThemeProps InheritThemeIndexProps(Aspose.Diagram.Shape shape)
        {
            // The working copy is a clone, so filling it does not write into the shape's own
            // ThemeProps.
            ThemeProps themeProp = (ThemeProps)shape.ThemeProps.Clone();
            // Climbs ParentShape links to the top. The nearest parent that sets an index wins,
            // because each later parent only fills what is still unset.
            while (shape.ParentShape != null)
            {
                shape = shape.ParentShape;
                InheriteHelper.FillThemeIndexValueFromParent(themeProp, shape);
            }
            // shape now refers to the topmost ancestor, or to the original shape if it has no
            // parent. This pass and the master pass below therefore read that ancestor's props,
            // styles and master.
            InheriteHelper.FillPropWithDefaultValueThemeProps(themeProp, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueThemeProps(themeProp, shape.MasterShape);
            }
            // The caller receives a clone of the working copy, not the working copy itself.
            return (ThemeProps)themeProp.Clone();
        }

        /// <summary>
        /// Clones the shape's ThemeProps, then fills unset cells from the shape's own props and its
        /// fill, line and text style chains. The master's props and chains follow. Parent shapes
        /// are not consulted.
        /// </summary>
        public static ThemeProps InheritThemeProps(Aspose.Diagram.Shape shape)
        {
            ThemeProps themeProp = (ThemeProps)shape.ThemeProps.Clone();
            InheriteHelper.FillPropWithDefaultValueThemeProps(themeProp, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueThemeProps(themeProp, shape.MasterShape);
            }
            return (ThemeProps)themeProp.Clone();
        }

        /// <summary>
        /// Page sheet version: there is no master and no parent chain, and the working clone is
        /// returned directly.
        /// </summary>
        public static ThemeProps InheritThemeProps(PageSheet pageSheet)
        {
            ThemeProps themeProp = (ThemeProps)pageSheet.ThemeProps.Clone();
            InheriteHelper.FillPropWithDefaultValueThemeProps(themeProp, pageSheet);
            return themeProp;
        }

        /// <summary>
        /// The passes run in this order: the sheet's own ThemeProps when not default, then the
        /// fill, line and text style chains. Earlier passes win, because SetThemeValue only fills
        /// cells that are still unset.
        /// </summary>
        private static void FillPropWithDefaultValueThemeProps(ThemeProps themeProps, PageSheet pageSheet)
        {
            if (pageSheet.ThemeProps != null && !pageSheet.ThemeProps.IsDefault)
            {
                InheriteHelper.SetThemeValue(themeProps, pageSheet.ThemeProps);
            }
            InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, pageSheet.FillStyle);
            InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, pageSheet.LineStyle);
            InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, pageSheet.TextStyle);
        }

        /// <summary>
        /// Copies five indices from a parent: connector, effect, font, theme and color scheme. Each
        /// is copied only when the child's cell still needs inheritance and the parent's does not,
        /// so an unset parent value never replaces anything. Variation and quick style cells are
        /// not taken from parents. A parent with null or default ThemeProps is skipped.
        /// </summary>
        private static void FillThemeIndexValueFromParent(ThemeProps themeProps, Aspose.Diagram.Shape parentShape)
        {
            ThemeProps themeProp = parentShape.ThemeProps;
            if (themeProp == null || themeProp.IsDefault)
            {
                return;
            }
            // Example: the child's ConnectorSchemeIndex holds int.MinValue and the parent's holds
            // 4, so the child takes a clone holding 4. If the parent also holds int.MinValue, the
            // child stays unset and the next parent up is tried.
            if (InheriteHelper.NeedInherit(themeProps.ConnectorSchemeIndex) && !InheriteHelper.NeedInherit(themeProp.ConnectorSchemeIndex))
            {
                themeProps.ConnectorSchemeIndex = (IntValue)themeProp.ConnectorSchemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(themeProps.EffectSchemeIndex) && !InheriteHelper.NeedInherit(themeProp.EffectSchemeIndex))
            {
                themeProps.EffectSchemeIndex = (IntValue)themeProp.EffectSchemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(themeProps.FontSchemeIndex) && !InheriteHelper.NeedInherit(themeProp.FontSchemeIndex))
            {
                themeProps.FontSchemeIndex = (IntValue)themeProp.FontSchemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(themeProps.ThemeIndex) && !InheriteHelper.NeedInherit(themeProp.ThemeIndex))
            {
                themeProps.ThemeIndex = (IntValue)themeProp.ThemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(themeProps.ColorSchemeIndex) && !InheriteHelper.NeedInherit(themeProp.ColorSchemeIndex))
            {
                themeProps.ColorSchemeIndex = (IntValue)themeProp.ColorSchemeIndex.Clone();
            }
        }

        /// <summary>
        /// Same order of passes as the page sheet version, applied to a shape: its own ThemeProps
        /// when not default, then its fill, line and text style chains.
        /// </summary>
        private static void FillPropWithDefaultValueThemeProps(ThemeProps themeProps, Aspose.Diagram.Shape shape)
        {
            if (shape.ThemeProps != null && !shape.ThemeProps.IsDefault)
            {
                InheriteHelper.SetThemeValue(themeProps, shape.ThemeProps);
            }
            InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, shape.FillStyle);
            InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, shape.LineStyle);
            InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, shape.TextStyle);
        }

        /// <summary>
        /// Fills each theme cell that NeedInherit reports as unset with a clone of newTheme's cell;
        /// cells already set are kept. Example: a FontSchemeIndex of int.MinValue with newTheme
        /// holding 2 becomes a clone holding 2, while a FontSchemeIndex of 1 is kept.
        /// </summary>
        private static void SetThemeValue(ThemeProps theme, ThemeProps newTheme)
        {
            if (InheriteHelper.NeedInherit(theme.ConnectorSchemeIndex))
            {
                theme.ConnectorSchemeIndex = (IntValue)newTheme.ConnectorSchemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.EffectSchemeIndex))
            {
                theme.EffectSchemeIndex = (IntValue)newTheme.EffectSchemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.FontSchemeIndex))
            {
                theme.FontSchemeIndex = (IntValue)newTheme.FontSchemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleEffectsMatrix))
            {
                theme.QuickStyleEffectsMatrix = (IntValue)newTheme.QuickStyleEffectsMatrix.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleFillColor))
            {
                theme.QuickStyleFillColor = (IntValue)newTheme.QuickStyleFillColor.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleFillMatrix))
            {
                theme.QuickStyleFillMatrix = (IntValue)newTheme.QuickStyleFillMatrix.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleFontColor))
            {
                theme.QuickStyleFontColor = (IntValue)newTheme.QuickStyleFontColor.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleFontMatrix))
            {
                theme.QuickStyleFontMatrix = (IntValue)newTheme.QuickStyleFontMatrix.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleLineColor))
            {
                theme.QuickStyleLineColor = (IntValue)newTheme.QuickStyleLineColor.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleLineMatrix))
            {
                theme.QuickStyleLineMatrix = (IntValue)newTheme.QuickStyleLineMatrix.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleShadowColor))
            {
                theme.QuickStyleShadowColor = (IntValue)newTheme.QuickStyleShadowColor.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleType))
            {
                theme.QuickStyleType = (IntValue)newTheme.QuickStyleType.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.QuickStyleVariation))
            {
                theme.QuickStyleVariation = (IntValue)newTheme.QuickStyleVariation.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.VariationColorIndex))
            {
                theme.VariationColorIndex = (IntValue)newTheme.VariationColorIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.VariationStyleIndex))
            {
                theme.VariationStyleIndex = (IntValue)newTheme.VariationStyleIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.ThemeIndex))
            {
                theme.ThemeIndex = (IntValue)newTheme.ThemeIndex.Clone();
            }
            if (InheriteHelper.NeedInherit(theme.ColorSchemeIndex))
            {
                theme.ColorSchemeIndex = (IntValue)newTheme.ColorSchemeIndex.Clone();
                return;
            }
        }

        /// <summary>
        /// Applies a style's ThemeProps, then follows its fill, line and text parents separately.
        /// One style can therefore branch three ways, and a style can be reached more than once.
        /// Repeated visits do not change cells already set, because SetThemeValue only fills unset
        /// ones.
        /// </summary>
        private static void FillPropWithDefaultValueThemePropsRecursively(ThemeProps themeProps, StyleSheet style)
        {
            if (style != null && !style.IsUndefined)
            {
                // A style whose ThemeProps is default is not applied at this step.
                if (!style.ThemeProps.IsDefault)
                {
                    InheriteHelper.SetThemeValue(themeProps, style.ThemeProps);
                }
                // A style whose NameU is "No Style" contributes only its own props; its parents
                // are not followed.
                if (style.NameU != "No Style")
                {
                    // A parent is followed only when it and its own parent exist and that
                    // grandparent's ID differs from this style's. Otherwise this style's props are
                    // applied again. That call skips the IsDefault check above, so it applies them
                    // even when they are marked default.
                    if (style.FillStyle != null && style.FillStyle.FillStyle != null && style.ID != style.FillStyle.FillStyle.ID)
                    {
                        InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, style.FillStyle);
                    }
                    else
                    {
                        InheriteHelper.SetThemeValue(themeProps, style.ThemeProps);
                    }
                    if (style.LineStyle != null && style.LineStyle.LineStyle != null && style.ID != style.LineStyle.LineStyle.ID)
                    {
                        InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, style.LineStyle);
                    }
                    else
                    {
                        InheriteHelper.SetThemeValue(themeProps, style.ThemeProps);
                    }
                    if (style.TextStyle != null && style.TextStyle.TextStyle != null && style.ID != style.TextStyle.TextStyle.ID)
                    {
                        InheriteHelper.FillPropWithDefaultValueThemePropsRecursively(themeProps, style.TextStyle);
                        // This return only ends the call once the text branch has been followed.
                        return;
                    }
                    InheriteHelper.SetThemeValue(themeProps, style.ThemeProps);
                }
            }
        }

        /// <summary>
        /// Starts from a clone of the shape's TextBlock, or of a new block when the shape has none.
        /// Unset cells are then filled from the shape's own block, its text style chain, and
        /// finally the master's.
        /// </summary>
        public static TextBlock InheritTextBlock(Aspose.Diagram.Shape shape)
        {
            TextBlock textBlock = shape.TextBlock;
            if (textBlock == null)
            {
                textBlock = new TextBlock(shape.DiagramRoot);
            }
            // The merge sets properties on this clone, not on shape.TextBlock.
            textBlock = (TextBlock)textBlock.Clone();
            InheriteHelper.FillPropWithDefaultValueTextBlock(textBlock, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueTextBlock(textBlock, shape.MasterShape);
            }
            return textBlock;
        }

        /// <summary>
        /// The shape's own block is skipped when it is default. The text style chain is walked in
        /// either case.
        /// </summary>
        private static void FillPropWithDefaultValueTextBlock(TextBlock textBlock, Aspose.Diagram.Shape shape)
        {
            if (shape.TextBlock != null && !shape.TextBlock.IsDefault)
            {
                InheriteHelper.FillPropertiesWithDefaultValue(textBlock, shape.TextBlock);
            }
            InheriteHelper.FillPropWithDefaultValueTextBlockRecursively(textBlock, shape.TextStyle);
        }

        /// <summary>
        /// Walks the text style chain for TextBlock cells, skipping styles whose TextBlock is
        /// default.
        /// </summary>
        private static void FillPropWithDefaultValueTextBlockRecursively(TextBlock textBlock, StyleSheet textStyle)
        {
            if (textStyle != null && !textStyle.IsUndefined)
            {
                if (!textStyle.TextBlock.IsDefault)
                {
                    InheriteHelper.FillPropertiesWithDefaultValue(textBlock, textStyle.TextBlock);
                }
                // Same short-cycle stop as the other text style walkers.
                if (textStyle.TextStyle != null && textStyle.TextStyle.TextStyle != null && textStyle.ID == textStyle.TextStyle.TextStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueTextBlockRecursively(textBlock, textStyle.TextStyle);
            }
        }

        /// <summary>
        /// InheritFill with coverTheme true.
        /// </summary>
        public static Fill InheritFill(Aspose.Diagram.Shape shape)
        {
            return InheriteHelper.InheritFill(shape, true);
        }

        /// <summary>
        /// Clones the shape's Fill, or a new Fill, and fills unset cells from the shape's Fill and
        /// fill style chain, then from the master's. With coverTheme false, themed cells are left
        /// as they are.
        /// </summary>
        public static Fill InheritFill(Aspose.Diagram.Shape shape, bool coverTheme)
        {
            Fill diagramRoot = shape.Fill;
            if (diagramRoot == null)
            {
                diagramRoot = new Fill(shape.DiagramRoot);
            }
            diagramRoot = (Fill)diagramRoot.Clone();
            InheriteHelper.FillPropWithDefaultValueFill(diagramRoot, shape, shape.Page, coverTheme);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueFill(diagramRoot, shape.MasterShape, shape.Page, coverTheme);
            }
            return diagramRoot;
        }

        private static void FillPropWithQuickStyle(Fill fill, Aspose.Diagram.Shape shape, Page page)
        {
            InheriteHelper.FillPropWithQuickStyle(fill, shape, page, true);
        }

        private static void FillPropWithQuickStyle(Fill fill, Aspose.Diagram.Shape shape, Page page, bool coverTheme)
        {
            GradientStop gradientStop;
            if (page == null)
            {
                return;
            }
            if (page.PageSheet.ThemeProps != null && page.PageSheet.ThemeProps.ColorSchemeIndex.Value == 33 && page.PageSheet.ThemeProps.EffectSchemeIndex.Value == 33 && page.PageSheet.ThemeProps.ThemeIndex.Value == 33)
            {
                if (shape.ThemeProps.QuickStyleFillColor.Value == 101 && shape.ThemeProps.QuickStyleFillMatrix.Value == 101)
                {
                    GradientFill gradientFill = shape.Fill.GradientFill;
                    if (InheriteHelper.NeedInherit(gradientFill.GradientEnabled, coverTheme))
                    {
                        gradientFill.GradientEnabled.Value = BOOL.True;
                    }
                    if (InheriteHelper.NeedInherit(gradientFill.GradientDir, coverTheme))
                    {
                        gradientFill.GradientDir.Value = 0;
                    }
                    if (InheriteHelper.NeedInherit(gradientFill.GradientAngle, coverTheme))
                    {
                        gradientFill.GradientAngle.Value = GradientFillBuilder.ConvertAngle(60d);
                    }
                    if (gradientFill.GradientStops.Count < 2)
                    {
                        gradientFill.GradientStops.Clear();
                        gradientStop = new GradientStop();
                        gradientStop.Color.Value = "THEMEVAL(\"FillColor\",THEMEGUARD(RGB(255,255,255)))";
                        gradientStop.Position.Value = 0;
                        gradientStop.SetIX(0);
                        gradientFill.GradientStops.AddAndGetIndex(gradientStop);
                        gradientStop = new GradientStop();
                        gradientStop.Color.Value = "THEMEVAL(\"FillColor\",THEMEGUARD(LumMod(RGB(128,128,128),60,95)))";
                        gradientStop.Position.Value = 0.23999999463558197;
                        gradientStop.SetIX(1);
                        gradientFill.GradientStops.AddAndGetIndex(gradientStop);
                        gradientStop = new GradientStop();
                        gradientStop.Color.Value = "THEMEVAL(\"FillColor\",THEMEGUARD(RGB(128,128,128)))";
                        gradientStop.Position.Value = 0.5400000214576721;
                        gradientStop.SetIX(2);
                        gradientFill.GradientStops.AddAndGetIndex(gradientStop);
                        gradientStop = new GradientStop();
                        gradientStop.Color.Value = "THEMEVAL(\"FillColor\",THEMEGUARD(RGB(128,128,128)))";
                        gradientStop.Position.Value = 1;
                        gradientStop.SetIX(3);
                        gradientFill.GradientStops.AddAndGetIndex(gradientStop);
                        return;
                    }
                }
                else if (shape.ThemeProps.QuickStyleFillColor.Value == 100 && shape.ThemeProps.QuickStyleFillMatrix.Value == 100)
                {
                    GradientFill Value = shape.Fill.GradientFill;
                    if (InheriteHelper.NeedInherit(Value.GradientEnabled, coverTheme))
                    {
                        Value.GradientEnabled.Value = BOOL.False;
                    }
                    if (InheriteHelper.NeedInherit(fill.FillForegnd, coverTheme))
                    {
                        fill.FillForegnd.Value = "THEMEVAL(\"FillColor\",THEMEGUARD(RGB(255,255,255)))";
                        return;
                    }
                }
                else if (shape.ThemeProps.QuickStyleFillColor.Value == 102 && shape.ThemeProps.QuickStyleFillMatrix.Value == 102)
                {
                    GradientFill Value = shape.Fill.GradientFill;
                    if (InheriteHelper.NeedInherit(Value.GradientEnabled, coverTheme))
                    {
                        Value.GradientEnabled.Value = BOOL.False;
                    }
                    if (InheriteHelper.NeedInherit(fill.FillForegnd, coverTheme))
                    {
                        fill.FillForegnd.Value = "THEMEGUARD(RGB(241,241,241))";
                    }
                }
            }
        }

        private static void FillPropWithDefaultValueFill(Fill fill, Aspose.Diagram.Shape shape, Page page)
        {
            InheriteHelper.FillPropWithDefaultValueFill(fill, shape, page, true);
        }

        /// <summary>
        /// The source's own Fill takes part only when it is not default. Its fill style chain is
        /// walked in either case.
        /// </summary>
        private static void FillPropWithDefaultValueFill(Fill fill, Aspose.Diagram.Shape shape, Page page, bool coverTheme)
        {
            if (shape.Fill != null && !shape.Fill.IsDefault)
            {
                InheriteHelper.FillPropertiesWithDefaultValue(fill, shape.Fill, coverTheme);
            }
            // The style chain runs after the shape's Fill, so the shape's own cells come first
            // within each pass.
            InheriteHelper.FillPropWithDefaultValueFillRecursively(fill, shape.FillStyle, coverTheme);
        }

        private static void FillPropWithDefaultValueFillRecursively(Fill fill, StyleSheet fillStyle)
        {
            InheriteHelper.FillPropWithDefaultValueFillRecursively(fill, fillStyle, true);
        }

        /// <summary>
        /// Climbs FillStyle parents, filling unset cells from each style's Fill when it is not
        /// default. Stops at a null or undefined style.
        /// </summary>
        private static void FillPropWithDefaultValueFillRecursively(Fill fill, StyleSheet fillStyle, bool coverTheme)
        {
            if (fillStyle != null && !fillStyle.IsUndefined)
            {
                if (!fillStyle.Fill.IsDefault)
                {
                    InheriteHelper.FillPropertiesWithDefaultValue(fill, fillStyle.Fill, coverTheme);
                }
                // Stops when the style two links up has this style's ID. A self-named style or a
                // pair naming each other is therefore applied only once.
                if (fillStyle.FillStyle != null && fillStyle.FillStyle.FillStyle != null && fillStyle.ID == fillStyle.FillStyle.FillStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueFillRecursively(fill, fillStyle.FillStyle, coverTheme);
            }
        }

        /// <summary>
        /// InheritGradientFill with coverTheme true.
        /// </summary>
        public static GradientFill InheritGradientFill(Aspose.Diagram.Shape shape)
        {
            return InheriteHelper.InheritGradientFill(shape, true);
        }

        /// <summary>
        /// Merges gradient cells from the shape's Fill, its fill style chain, then the master's.
        /// When the shape has no Fill, a new Fill supplies the Node.
        /// </summary>
        public static GradientFill InheritGradientFill(Aspose.Diagram.Shape shape, bool coverTheme)
        {
            Fill fill = shape.Fill;
            if (fill == null)
            {
                fill = new Fill(shape.DiagramRoot);
            }
            // The result is constructed from the Fill's Node rather than cloned from the shape's
            // gradient. The shape's gradient cells arrive through the passes below.
            GradientFill gradientFill = new GradientFill(fill.Node);
            InheriteHelper.FillPropWithDefaultValueGradientFill(gradientFill, shape, coverTheme);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueGradientFill(gradientFill, shape.MasterShape, coverTheme);
            }
            return gradientFill;
        }

        private static void FillPropWithDefaultValueGradientFill(GradientFill fill, Aspose.Diagram.Shape shape)
        {
            InheriteHelper.FillPropWithDefaultValueGradientFill(fill, shape, true);
        }

        /// <summary>
        /// The shape's GradientFill is merged whenever its Fill is non-null, without the IsDefault
        /// check that style gradients get.
        /// </summary>
        private static void FillPropWithDefaultValueGradientFill(GradientFill fill, Aspose.Diagram.Shape shape, bool coverTheme)
        {
            if (shape.Fill != null)
            {
                InheriteHelper.SetGradientValue(fill, shape.Fill.GradientFill, coverTheme);
            }
            InheriteHelper.FillPropWithDefaultValueGradientFillRecursively(fill, shape.FillStyle, coverTheme);
        }

        private static void FillPropWithDefaultValueGradientFillRecursively(GradientFill fill, StyleSheet fillStyle)
        {
            InheriteHelper.FillPropWithDefaultValueGradientFillRecursively(fill, fillStyle, true);
        }

        /// <summary>
        /// Same chain walk and stop rule as for Fill, merging each style's GradientFill when it is
        /// not default.
        /// </summary>
        private static void FillPropWithDefaultValueGradientFillRecursively(GradientFill fill, StyleSheet fillStyle, bool coverTheme)
        {
            if (fillStyle != null && !fillStyle.IsUndefined)
            {
                if (!fillStyle.Fill.GradientFill.IsDefault)
                {
                    InheriteHelper.SetGradientValue(fill, fillStyle.Fill.GradientFill, coverTheme);
                }
                if (fillStyle.FillStyle != null && fillStyle.FillStyle.FillStyle != null && fillStyle.ID == fillStyle.FillStyle.FillStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueGradientFillRecursively(fill, fillStyle.FillStyle, coverTheme);
            }
        }

        private static void SetGradientValue(GradientFill fill, GradientFill newFill)
        {
            InheriteHelper.SetGradientValue(fill, newFill, true);
        }

        /// <summary>
        /// Fills the angle, direction and enabled cells from newFill where they are unset, then
        /// merges the gradient stops. Example: fill has 2 stops and newFill has stops with IX 0 to
        /// 3. Stops 0 and 1 fill the existing entries, and stops 2 and 3 are appended as clones.
        /// </summary>
        private static void SetGradientValue(GradientFill fill, GradientFill newFill, bool coverTheme)
        {
            if (InheriteHelper.NeedInherit(fill.GradientAngle, coverTheme))
            {
                fill.GradientAngle = (DoubleValue)newFill.GradientAngle.Clone();
            }
            if (InheriteHelper.NeedInherit(fill.GradientDir, coverTheme))
            {
                fill.GradientDir = (IntValue)newFill.GradientDir.Clone();
            }
            if (InheriteHelper.NeedInherit(fill.GradientEnabled, coverTheme))
            {
                fill.GradientEnabled = (BoolValue)newFill.GradientEnabled.Clone();
            }
            // A stop's GetIX value is used as a list index into fill.GradientStops.
            foreach (GradientStop gradientStop in newFill.GradientStops)
            {
                // A stop whose IX is below the current count fills that entry's unset Color,
                // Position and Transparency, and each filled cell becomes a clone of the source's
                // cell.
                if (gradientStop.GetIX() < fill.GradientStops.Count)
                {
                    GradientStop item = fill.GradientStops[gradientStop.GetIX()];
                    // A null entry at that index is skipped rather than replaced.
                    if (item == null)
                    {
                        continue;
                    }
                    if (InheriteHelper.NeedInherit(item.Color, coverTheme))
                    {
                        item.Color = (ColorValue)gradientStop.Color.Clone();
                    }
                    if (InheriteHelper.NeedInherit(item.Position, coverTheme))
                    {
                        item.Position = (DoubleValue)gradientStop.Position.Clone();
                    }
                    if (!InheriteHelper.NeedInherit(item.Transparency, coverTheme))
                    {
                        continue;
                    }
                    item.Transparency = (DoubleValue)gradientStop.Transparency.Clone();
                }
                else
                {
                    // A stop at or beyond the current count is appended as a clone, in the order
                    // newFill lists it.
                    fill.GradientStops.AddAndGetIndex((GradientStop)gradientStop.Clone());
                }
            }
        }

        /// <summary>
        /// InheritLine with coverTheme true.
        /// </summary>
        public static Line InheritLine(Aspose.Diagram.Shape shape)
        {
            return InheriteHelper.InheritLine(shape, true);
        }

        /// <summary>
        /// Clones the shape's Line, or a new Line, then runs the shape pass and the master pass.
        /// Both passes use the shape's Page for the quick style rule.
        /// </summary>
        public static Line InheritLine(Aspose.Diagram.Shape shape, bool coverTheme)
        {
            Line diagramRoot = shape.Line;
            if (diagramRoot == null)
            {
                diagramRoot = new Line(shape.DiagramRoot);
            }
            Line line = (Line)diagramRoot.Clone();
            InheriteHelper.FillPropWithDefaultValueLine(line, shape, shape.Page, coverTheme);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueLine(line, shape.MasterShape, shape.Page, coverTheme);
            }
            // If the merged line still reports IsDefault, the diagram's style sheet 0 and its line
            // parents supply values. This happens only when the shape has a Diagram and that sheet
            // exists.
            if (line.IsDefault && shape.Diagram != null && shape.Diagram.StyleSheets.GetStyleSheet(0) != null)
            {
                InheriteHelper.FillPropWithDefaultValueLineRecursively(line, shape.Diagram.StyleSheets.GetStyleSheet(0), coverTheme);
            }
            return line;
        }

        private static void FillPropWithDefaultValueLine(Line line, Aspose.Diagram.Shape shape, Page page)
        {
            InheriteHelper.FillPropWithDefaultValueLine(line, shape, page, true);
        }

        /// <summary>
        /// For each source: its own Line fills unset cells when not default, then the quick style
        /// rule runs, then a LineWeight of 0 becomes the double.MinValue marker, and last the line
        /// style chain fills. Example: a weight of 0 from the shape becomes double.MinValue, so a
        /// style weight of 0.01 then fills it. Without that reset, 0 would count as set.
        /// </summary>
        private static void FillPropWithDefaultValueLine(Line line, Aspose.Diagram.Shape shape, Page page, bool coverTheme)
        {
            if (shape.Line != null && !shape.Line.IsDefault)
            {
                InheriteHelper.FillPropertiesWithDefaultValue(line, shape.Line, coverTheme);
            }
            // The quick style rule runs after the source's own Line, so it only fills cells that
            // Line left unset.
            InheriteHelper.FillPropWithQuickStyle(line, shape, page, coverTheme);
            // This reset runs on every pass, so a 0 weight taken from the master is also reset
            // before the master's styles are read.
            if (line.LineWeight.Value == 0)
            {
                line.LineWeight.Value = -1.7976931348623157E+308;
            }
            InheriteHelper.FillPropWithDefaultValueLineRecursively(line, shape.LineStyle, coverTheme);
        }

        private static void FillPropWithQuickStyle(Line line, Aspose.Diagram.Shape shape, Page page)
        {
            InheriteHelper.FillPropWithQuickStyle(line, shape, page, true);
        }

        /// <summary>
        /// Writes fixed line colors and weights, but only when a page exists and its sheet's
        /// ThemeProps have ColorSchemeIndex, EffectSchemeIndex and ThemeIndex all equal to 33. The
        /// shape's QuickStyleLineColor and QuickStyleLineMatrix must then both be 101, both 100, or
        /// both 102. shape.ThemeProps is read directly; in the master pass these are the master's.
        /// </summary>
        private static void FillPropWithQuickStyle(Line line, Aspose.Diagram.Shape shape, Page page, bool coverTheme)
        {
            if (page == null)
            {
                return;
            }
            // A null page-sheet ThemeProps skips the rule, and any other combination of indices
            // leaves the line unchanged.
            if (page.PageSheet.ThemeProps != null && page.PageSheet.ThemeProps.ColorSchemeIndex.Value == 33 && page.PageSheet.ThemeProps.EffectSchemeIndex.Value == 33 && page.PageSheet.ThemeProps.ThemeIndex.Value == 33)
            {
                // Pair 101: if unset, the color gets a specific color formula string and the
                // weight gets 0.010425.
                if (shape.ThemeProps.QuickStyleLineColor.Value == 101 && shape.ThemeProps.QuickStyleLineMatrix.Value == 101)
                {
                    if (InheriteHelper.NeedInherit(line.LineColor, coverTheme))
                    {
                        line.LineColor.Value = "THEMEGUARD(RGB(241,241,241))";
                    }
                    if (InheriteHelper.NeedInherit(line.LineWeight, coverTheme))
                    {
                        line.LineWeight.Value = 0.010425;
                        return;
                    }
                }
                else if (shape.ThemeProps.QuickStyleLineColor.Value == 100 && shape.ThemeProps.QuickStyleLineMatrix.Value == 100)
                {
                    // Pair 100: a different color formula and a weight of 0.003475, one third of
                    // 0.010425.
                    if (InheriteHelper.NeedInherit(line.LineColor, coverTheme))
                    {
                        line.LineColor.Value = "THEMEVAL(\"LineColor\",THEMEGUARD(RGB(127,127,127)))";
                    }
                    if (InheriteHelper.NeedInherit(line.LineWeight, coverTheme))
                    {
                        line.LineWeight.Value = 0.003475;
                        return;
                    }
                }
                else if (shape.ThemeProps.QuickStyleLineColor.Value == 102 && shape.ThemeProps.QuickStyleLineMatrix.Value == 102)
                {
                    // Pair 102: a third color formula, with the same 0.010425 weight as pair 101.
                    if (InheriteHelper.NeedInherit(line.LineColor, coverTheme))
                    {
                        line.LineColor.Value = "THEMEVAL(\"LineColor\",THEMEGUARD(RGB(207,207,207)))";
                    }
                    if (InheriteHelper.NeedInherit(line.LineWeight, coverTheme))
                    {
                        line.LineWeight.Value = 0.010425;
                    }
                }
            }
        }

        private static void FillPropWithDefaultValueLineRecursively(Line line, StyleSheet lineStyle)
        {
            InheriteHelper.FillPropWithDefaultValueLineRecursively(line, lineStyle, true);
        }

        /// <summary>
        /// Same chain walk and short-cycle stop as for fills, over LineStyle parents, filling from
        /// each non-default style Line.
        /// </summary>
        private static void FillPropWithDefaultValueLineRecursively(Line line, StyleSheet lineStyle, bool coverTheme)
        {
            if (lineStyle != null && !lineStyle.IsUndefined)
            {
                if (!lineStyle.Line.IsDefault)
                {
                    InheriteHelper.FillPropertiesWithDefaultValue(line, lineStyle.Line, coverTheme);
                }
                if (lineStyle.LineStyle != null && lineStyle.LineStyle.LineStyle != null && lineStyle.ID == lineStyle.LineStyle.LineStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueLineRecursively(line, lineStyle.LineStyle, coverTheme);
            }
        }

        /// <summary>
        /// Merges character rows into a new CharCollection: first the shape's rows and text style
        /// chain, then the master's, using coverTheme true.
        /// </summary>
        public static CharCollection InheritChars(Aspose.Diagram.Shape shape)
        {
            CharCollection charCollection = new CharCollection(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueChar(charCollection, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueChar(charCollection, shape.MasterShape);
            }
            return charCollection;
        }

        public static Char InheritChar(int charIX, Aspose.Diagram.Shape shape)
        {
            return InheriteHelper.InheritChar(charIX, shape, true);
        }

        /// <summary>
        /// Merges as InheritChars does, but with the given coverTheme. With false, themed cells are
        /// not replaced by later sources.
        /// </summary>
        public static Char InheritChar(int charIX, Aspose.Diagram.Shape shape, bool coverTheme)
        {
            CharCollection charCollection = new CharCollection(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueChar(charCollection, shape, coverTheme);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueChar(charCollection, shape.MasterShape, coverTheme);
            }
            // Returns a clone of the merged row with IX charIX, or null when no merged row has
            // that IX.
            Char schildWithIX = charCollection.getSchildWithIX(charIX);
            if (schildWithIX == null)
            {
                return null;
            }
            return (Char)schildWithIX.Clone();
        }

        private static void FillPropWithDefaultValueChar(CharCollection charCol, Aspose.Diagram.Shape shape)
        {
            InheriteHelper.FillPropWithDefaultValueChar(charCol, shape, true);
        }

        /// <summary>
        /// Walks every IX from 0 up to the highest IX in either collection. The most recent source
        /// row at or below the current IX is carried forward, so it also fills the target rows
        /// above it until the next source row. Example: source rows with IX 0 and 2, target rows
        /// with IX 0 to 3. Rows 0 and 1 take values from source row 0, and rows 2 and 3 from source
        /// row 2.
        /// </summary>
        private static void FillCharPropFromCharCollection(CharCollection target, CharCollection source, bool coverTheme)
        {
            int i;
            Char schildWithIX = null;
            int num = 0;
            // Both collections must be non-null, since both are enumerated.
            foreach (Char _char in target)
            {
                // num ends as the highest IX in either collection, or 0 when both are empty.
                // Position 0 is then still probed.
                num = Math.Max(num, _char.IX);
            }
            foreach (Char @char in source)
            {
                num = Math.Max(num, @char.IX);
            }
            for (i = 0; i <= num; i++)
            {
                Char _char1 = target.getSchildWithIX(i);
                Char schildWithIX1 = source.getSchildWithIX(i);
                if (schildWithIX1 != null)
                {
                    // schildWithIX keeps the last source row seen, so a gap in the source reuses
                    // the row below it.
                    schildWithIX = schildWithIX1;
                }
                // Target rows below the first source row are left alone, because nothing has been
                // carried yet.
                if (schildWithIX != null)
                {
                    if (_char1 == null)
                    {
                        Char clone = (Char)schildWithIX.Clone();
                        // The added clone is renumbered to the current position i, so it fills the
                        // gap at that IX. Example: a missing target row 1 becomes a clone of
                        // source row 0 with IX 1.
                        clone.IX = i;
                        target.Add(clone);
                    }
                    else
                    {
                        // An existing target row keeps the cells it has set; only its unset cells
                        // come from the carried row.
                        InheriteHelper.FillPropertiesWithDefaultValue(_char1, schildWithIX, coverTheme);
                    }
                }
            }
        }

        private static void SetCharValue(Char ch, Char newChar, bool coverTheme)
        {
            if (InheriteHelper.NeedInherit(ch.AsianFont, coverTheme))
            {
                ch.AsianFont = newChar.AsianFont;
            }
            if (InheriteHelper.NeedInherit(ch.FontName, coverTheme))
            {
                ch.FontName = newChar.FontName;
            }
            if (InheriteHelper.NeedInherit(ch.ComplexScriptFontName, coverTheme))
            {
                ch.ComplexScriptFontName = newChar.ComplexScriptFontName;
            }
            if (InheriteHelper.NeedInherit(ch.Case, coverTheme))
            {
                ch.Case = newChar.Case;
            }
            if (InheriteHelper.NeedInherit(ch.Typography, coverTheme))
            {
                ch.Typography = newChar.Typography;
            }
            if (InheriteHelper.NeedInherit(ch.Color, coverTheme))
            {
                ch.Color.Value = newChar.Color.Value;
            }
            if (InheriteHelper.NeedInherit(ch.ColorTrans, coverTheme))
            {
                ch.ColorTrans = newChar.ColorTrans;
            }
            if (InheriteHelper.NeedInherit(ch.ComplexScriptFont, coverTheme))
            {
                ch.ComplexScriptFont = newChar.ComplexScriptFont;
            }
            if (InheriteHelper.NeedInherit(ch.ComplexScriptSize, coverTheme))
            {
                ch.ComplexScriptSize = newChar.ComplexScriptSize;
            }
            if (InheriteHelper.NeedInherit(ch.DblUnderline, coverTheme))
            {
                ch.DblUnderline = newChar.DblUnderline;
            }
            if (InheriteHelper.NeedInherit(ch.Del, coverTheme))
            {
                ch.Del = newChar.Del;
            }
            if (InheriteHelper.NeedInherit(ch.DoubleStrikethrough, coverTheme))
            {
                ch.DoubleStrikethrough = newChar.DoubleStrikethrough;
            }
            if (InheriteHelper.NeedInherit(ch.Font, coverTheme))
            {
                ch.Font = newChar.Font;
            }
            if (InheriteHelper.NeedInherit(ch.FontScale, coverTheme))
            {
                ch.FontScale = newChar.FontScale;
            }
            if (InheriteHelper.NeedInherit(ch.Highlight, coverTheme))
            {
                ch.Highlight = newChar.Highlight;
            }
            if (InheriteHelper.NeedInherit(ch.IX, coverTheme))
            {
                ch.IX = newChar.IX;
            }
            if (InheriteHelper.NeedInherit(ch.LangID, coverTheme))
            {
                ch.LangID = newChar.LangID;
            }
            if (InheriteHelper.NeedInherit(ch.Letterspace, coverTheme))
            {
                ch.Letterspace = newChar.Letterspace;
            }
            if (InheriteHelper.NeedInherit(ch.Locale, coverTheme))
            {
                ch.Locale = newChar.Locale;
            }
            if (InheriteHelper.NeedInherit(ch.LocalizeFont, coverTheme))
            {
                ch.LocalizeFont = newChar.LocalizeFont;
            }
            if (InheriteHelper.NeedInherit(ch.Overline, coverTheme))
            {
                ch.Overline = newChar.Overline;
            }
            if (InheriteHelper.NeedInherit(ch.Perpendicular, coverTheme))
            {
                ch.Perpendicular = newChar.Perpendicular;
            }
            if (InheriteHelper.NeedInherit(ch.Pos, coverTheme))
            {
                ch.Pos = newChar.Pos;
            }
            if (InheriteHelper.NeedInherit(ch.RTLText, coverTheme))
            {
                ch.RTLText = newChar.RTLText;
            }
            if (InheriteHelper.NeedInherit(ch.Size, coverTheme) && ch.Size.UnitFormula.IsBlank)
            {
                ch.Size = newChar.Size;
            }
            if (InheriteHelper.NeedInherit(ch.Strikethru, coverTheme))
            {
                ch.Strikethru = newChar.Strikethru;
            }
            if (InheriteHelper.NeedInherit(ch.Style, coverTheme))
            {
                ch.Style = newChar.Style;
            }
            if (InheriteHelper.NeedInherit(ch.UseVertical, coverTheme))
            {
                ch.UseVertical = newChar.UseVertical;
            }
        }

        /// <summary>
        /// Merges the given shape's Chars when present, then walks its text style chain even when
        /// Chars is null.
        /// </summary>
        private static void FillPropWithDefaultValueChar(CharCollection charCol, Aspose.Diagram.Shape masterShape, bool coverTheme)
        {
            if (masterShape.Chars != null)
            {
                InheriteHelper.FillCharPropFromCharCollection(charCol, masterShape.Chars, coverTheme);
            }
            // The style chain comes after the shape's own rows, so those rows win within this
            // pass.
            InheriteHelper.FillPropWithDefaultValueCharRecursively(charCol, masterShape.TextStyle, coverTheme);
        }

        /// <summary>
        /// Text style walk for characters; each style's Chars must be non-null. Recursion continues
        /// unless the style two links up has this style's ID, which is the same short-cycle stop as
        /// the other walkers, written as its negation.
        /// </summary>
        private static void FillPropWithDefaultValueCharRecursively(CharCollection charCol, StyleSheet textStyle, bool coverTheme)
        {
            if (textStyle != null && !textStyle.IsUndefined)
            {
                InheriteHelper.FillCharPropFromCharCollection(charCol, textStyle.Chars, coverTheme);
                if (textStyle.TextStyle == null || textStyle.TextStyle.TextStyle == null || textStyle.ID != textStyle.TextStyle.TextStyle.ID)
                {
                    InheriteHelper.FillPropWithDefaultValueCharRecursively(charCol, textStyle.TextStyle, coverTheme);
                }
            }
        }

        /// <summary>
        /// Master rows go in first, then the shape's rows copy the cells they set over the
        /// collected ones. Where both set a cell, the shape's value ends up in the result.
        /// </summary>
        public static PropCollection InheritProps(Aspose.Diagram.Shape shape)
        {
            PropCollection propCollection = new PropCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueProp(propCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueProp(propCollection, shape);
            return propCollection;
        }

        /// <summary>
        /// Each shape row is matched by Name, then by NameU; an unmatched row is cloned in. A
        /// matched row has every cell the shape sets copied over: the value, formula, unit, error
        /// and V. Example: master row with Value 5 and a Label, shape row with Value 7 and a
        /// default Label. The result holds 7 with the master's Label.
        /// </summary>
        private static void FillPropWithDefaultValueProp(PropCollection propCol, Aspose.Diagram.Shape shape)
        {
            Prop variable;
            if (shape.Props != null)
            {
                foreach (Prop prop in shape.Props)
                {
                    // Name is tried first and NameU second, both through GetItemByName.
                    variable = propCol.GetItemByName(prop.Name);
                    if (variable == null)
                    {
                        variable = propCol.GetItemByName(prop.NameU);
                    }
                    if (variable != null)
                    {
                        // Value uses IsEmpty, Type and Calendar use IsBlank, and the other cells
                        // use IsDefault to decide whether the shape set them.
                        if (!prop.Value.IsEmpty())
                        {
                            // These copies write into the collected row's existing Value and Ufev
                            // objects rather than replacing the objects.
                            variable.Value.Val = prop.Value.Val;
                            variable.Value.position = prop.Value.position;
                            variable.Value.Ufev.F = prop.Value.Ufev.F;
                            variable.Value.Ufev.Unit = prop.Value.Ufev.Unit;
                            variable.Value.Ufev.Err = prop.Value.Ufev.Err;
                            variable.Value.Ufev.SetV(prop.Value.Ufev.GetV());
                        }
                        if (!prop.Prompt.IsDefault)
                        {
                            variable.Prompt.Value = prop.Prompt.Value;
                            variable.Prompt.Ufe.F = prop.Prompt.Ufe.F;
                            variable.Prompt.Ufe.Unit = prop.Prompt.Ufe.Unit;
                            variable.Prompt.Ufe.Err = prop.Prompt.Ufe.Err;
                            variable.Prompt.Ufe.SetV(prop.Prompt.Ufe.GetV());
                        }
                        if (!prop.Label.IsDefault)
                        {
                            variable.Label.Value = prop.Label.Value;
                            variable.Label.Ufe.F = prop.Label.Ufe.F;
                            variable.Label.Ufe.Unit = prop.Label.Ufe.Unit;
                            variable.Label.Ufe.Err = prop.Label.Ufe.Err;
                            variable.Label.Ufe.SetV(prop.Label.Ufe.GetV());
                        }
                        if (!prop.Format.IsDefault)
                        {
                            variable.Format.Value = prop.Format.Value;
                            variable.Format.Ufe.F = prop.Format.Ufe.F;
                            variable.Format.Ufe.Unit = prop.Format.Ufe.Unit;
                            variable.Format.Ufe.Err = prop.Format.Ufe.Err;
                            variable.Format.Ufe.SetV(prop.Format.Ufe.GetV());
                        }
                        if (!prop.SortKey.IsDefault)
                        {
                            variable.SortKey.Value = prop.SortKey.Value;
                            variable.SortKey.Ufe.F = prop.SortKey.Ufe.F;
                            variable.SortKey.Ufe.Unit = prop.SortKey.Ufe.Unit;
                            variable.SortKey.Ufe.Err = prop.SortKey.Ufe.Err;
                            variable.SortKey.Ufe.SetV(prop.SortKey.Ufe.GetV());
                        }
                        // Type is tested with IsBlank rather than IsDefault, like Calendar below.
                        if (!prop.Type.IsBlank)
                        {
                            variable.Type.Value = prop.Type.Value;
                            variable.Type.Ufe.F = prop.Type.Ufe.F;
                            variable.Type.Ufe.Unit = prop.Type.Ufe.Unit;
                            variable.Type.Ufe.Err = prop.Type.Ufe.Err;
                            variable.Type.Ufe.SetV(prop.Type.Ufe.GetV());
                        }
                        if (!prop.Invisible.IsDefault)
                        {
                            variable.Invisible.Value = prop.Invisible.Value;
                            variable.Invisible.Ufe.F = prop.Invisible.Ufe.F;
                            variable.Invisible.Ufe.Unit = prop.Invisible.Ufe.Unit;
                            variable.Invisible.Ufe.Err = prop.Invisible.Ufe.Err;
                            variable.Invisible.Ufe.SetV(prop.Invisible.Ufe.GetV());
                        }
                        if (!prop.Verify.IsDefault)
                        {
                            variable.Verify.Value = prop.Verify.Value;
                            variable.Verify.Ufe.F = prop.Verify.Ufe.F;
                            variable.Verify.Ufe.Unit = prop.Verify.Ufe.Unit;
                            variable.Verify.Ufe.Err = prop.Verify.Ufe.Err;
                            variable.Verify.Ufe.SetV(prop.Verify.Ufe.GetV());
                        }
                        if (!prop.LangID.IsDefault)
                        {
                            variable.LangID.Value = prop.LangID.Value;
                            variable.LangID.Ufe.F = prop.LangID.Ufe.F;
                            variable.LangID.Ufe.Unit = prop.LangID.Ufe.Unit;
                            variable.LangID.Ufe.Err = prop.LangID.Ufe.Err;
                            variable.LangID.Ufe.SetV(prop.LangID.Ufe.GetV());
                        }
                        if (!prop.Calendar.IsBlank)
                        {
                            variable.Calendar.Value = prop.Calendar.Value;
                            variable.Calendar.Ufe.F = prop.Calendar.Ufe.F;
                            variable.Calendar.Ufe.Unit = prop.Calendar.Ufe.Unit;
                            variable.Calendar.Ufe.Err = prop.Calendar.Ufe.Err;
                            variable.Calendar.Ufe.SetV(prop.Calendar.Ufe.GetV());
                        }
                    }
                    else
                    {
                        // An unmatched row goes in as a clone, so the result holds a clone rather
                        // than the shape's or master's row.
                        propCol.Add(prop.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Same master-then-shape order and Name/NameU lookup as InheritProps, into a new
        /// UserCollection.
        /// </summary>
        public static UserCollection InheritUsers(Aspose.Diagram.Shape shape)
        {
            UserCollection userCollection = new UserCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueUser(userCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueUser(userCollection, shape);
            return userCollection;
        }

        /// <summary>
        /// For a matched User, only the Value cell is copied over, and only when the shape's Value
        /// is not empty.
        /// </summary>
        private static void FillPropWithDefaultValueUser(UserCollection userCol, Aspose.Diagram.Shape shape)
        {
            if (shape.Users != null)
            {
                foreach (User user in shape.Users)
                {
                    User itemByNameU = userCol.FindUserByName(user.Name);
                    if (itemByNameU == null)
                    {
                        itemByNameU = userCol.FindUserByName(user.NameU);
                    }
                    if (itemByNameU != null)
                    {
                        // The value, formula, unit, error and V are written into the collected
                        // User's existing Value object.
                        if (!user.Value.IsEmpty())
                        {
                            itemByNameU.Value.Val = user.Value.Val;
                            itemByNameU.Value.Ufev.F = user.Value.Ufev.F;
                            itemByNameU.Value.Ufev.Unit = user.Value.Ufev.Unit;
                            itemByNameU.Value.Ufev.Err = user.Value.Ufev.Err;
                            itemByNameU.Value.Ufev.SetV(user.Value.Ufev.GetV());
                        }
                    }
                    else
                    {
                        userCol.Add((User)user.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Same master-then-shape order. Rows are matched by IX, and each cell the shape sets
        /// replaces the collected one, value and formula, through SetPropWithDefaultValue.
        /// </summary>
        public static FieldCollection InheritFields(Aspose.Diagram.Shape shape)
        {
            FieldCollection fieldCollection = new FieldCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueField(fieldCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueField(fieldCollection, shape);
            return fieldCollection;
        }

        /// <summary>
        /// An unmatched Field is cloned in. A matched one has each of its set cells copied over
        /// unconditionally.
        /// </summary>
        private static void FillPropWithDefaultValueField(FieldCollection fieldCol, Aspose.Diagram.Shape shape)
        {
            if (shape.Fields != null)
            {
                foreach (Field field in shape.Fields)
                {
                    // Each cell has its own test for being set: IsEmpty for Value, IsBlank for
                    // Format, Calendar and ObjectKind, IsUndefined for Type, and IsDefault for the
                    // rest.
                    Field itemByIX = fieldCol.GetItemByIX(field.IX);
                    if (itemByIX != null)
                    {
                        if (!field.Value.IsEmpty())
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.Value, field.Value);
                        }
                        if (!field.EditMode.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.EditMode, field.EditMode);
                        }
                        if (!field.Format.IsBlank)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.Format, field.Format);
                        }
                        if (!field.Type.IsUndefined())
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.Type, field.Type);
                        }
                        if (!field.UICat.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.UICat, field.UICat);
                        }
                        if (!field.UICod.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.UICod, field.UICod);
                        }
                        if (!field.UIFmt.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.UIFmt, field.UIFmt);
                        }
                        if (!field.Calendar.IsBlank)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.Calendar, field.Calendar);
                        }
                        if (!field.ObjectKind.IsBlank)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByIX.ObjectKind, field.ObjectKind);
                        }
                    }
                    else
                    {
                        fieldCol.Add((Field)field.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Master rows go in first, then the shape's, matched by IX. Unlike Props,
        /// SetConnectionValue only fills cells that NeedInherit reports as unset, so where both set
        /// a cell the master's value stays.
        /// </summary>
        public static ConnectionCollection InheritConnections(Aspose.Diagram.Shape shape)
        {
            ConnectionCollection connectionCollection = new ConnectionCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueConnection(connectionCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueConnection(connectionCollection, shape);
            return connectionCollection;
        }

        /// <summary>
        /// Matches by GetItemByIX; an unmatched Connection is cloned in.
        /// </summary>
        private static void FillPropWithDefaultValueConnection(ConnectionCollection col, Aspose.Diagram.Shape shape)
        {
            if (shape.Connections != null)
            {
                foreach (Connection connection in shape.Connections)
                {
                    Connection itemByIX = col.GetItemByIX(connection.IX);
                    if (itemByIX != null)
                    {
                        InheriteHelper.SetConnectionValue(itemByIX, connection);
                    }
                    else
                    {
                        col.Add((Connection)connection.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Each unset cell takes only the new row's Value, so the collected cell's formula stays.
        /// Del is assigned whole. Example: a collected X holding the unset marker and a new X
        /// holding 0.5 leaves X.Value at 0.5.
        /// </summary>
        private static void SetConnectionValue(Connection co, Connection newCo)
        {
            if (InheriteHelper.NeedInherit(co.AutoGen))
            {
                co.AutoGen.Value = newCo.AutoGen.Value;
            }
            if (InheriteHelper.NeedInherit(co.DirX))
            {
                co.DirX.Value = newCo.DirX.Value;
            }
            if (InheriteHelper.NeedInherit(co.DirY))
            {
                co.DirY.Value = newCo.DirY.Value;
            }
            if (InheriteHelper.NeedInherit(co.X))
            {
                co.X.Value = newCo.X.Value;
            }
            if (InheriteHelper.NeedInherit(co.Y))
            {
                co.Y.Value = newCo.Y.Value;
            }
            if (InheriteHelper.NeedInherit(co.Prompt))
            {
                co.Prompt.Value = newCo.Prompt.Value;
            }
            if (InheriteHelper.NeedInherit(co.Del))
            {
                co.Del = newCo.Del;
            }
        }

        /// <summary>
        /// Master first, then the shape, with rows matched by IX through GetScratch. A matched row
        /// goes through SetScratchValue, and an unmatched one is cloned in.
        /// </summary>
        public static ScratchCollection InheritScratchs(Aspose.Diagram.Shape shape)
        {
            ScratchCollection scratchCollection = new ScratchCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueScratch(scratchCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueScratch(scratchCollection, shape);
            return scratchCollection;
        }

        /// <summary>
        /// Rows from the given shape merge into col; the collection being built is what GetScratch
        /// searches.
        /// </summary>
        private static void FillPropWithDefaultValueScratch(ScratchCollection col, Aspose.Diagram.Shape shape)
        {
            if (shape.Scratchs != null)
            {
                foreach (Scratch scratch in shape.Scratchs)
                {
                    Scratch scratch1 = col.GetScratch(scratch.IX);
                    if (scratch1 != null)
                    {
                        InheriteHelper.SetScratchValue(scratch1, scratch);
                    }
                    else
                    {
                        col.Add((Scratch)scratch.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// The shape's value is copied only where the shape's scratch cell is set, so it overwrites
        /// the master's, as for the other row sections merged master first.
        /// </summary>
        private static void SetScratchValue(Scratch co, Scratch newCo)
        {
            if (!newCo.X.IsDefault)
            {
                InheriteHelper.SetPropWithDefaultValue(co.X, newCo.X);
            }
            if (!newCo.Y.IsDefault)
            {
                InheriteHelper.SetPropWithDefaultValue(co.Y, newCo.Y);
            }
            if (!newCo.A.IsBlank)
            {
                InheriteHelper.SetPropWithDefaultValue(co.A, newCo.A);
            }
            if (!newCo.B.IsBlank)
            {
                InheriteHelper.SetPropWithDefaultValue(co.B, newCo.B);
            }
            if (!newCo.C.IsBlank)
            {
                InheriteHelper.SetPropWithDefaultValue(co.C, newCo.C);
            }
            if (!newCo.D.IsBlank)
            {
                InheriteHelper.SetPropWithDefaultValue(co.D, newCo.D);
            }
        }

        /// <summary>
        /// Reflection merge into a new Group. The shape's Group fills first when not blank, then
        /// the master's fills what remains, so the shape wins where both are set.
        /// </summary>
        public static Group InheritGroup(Aspose.Diagram.Shape shape)
        {
            Group group = new Group(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueGroup(group, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueGroup(group, shape.MasterShape);
            }
            return group;
        }

        /// <summary>
        /// A null or blank Group adds nothing.
        /// </summary>
        private static void FillPropWithDefaultValueGroup(Group group, Aspose.Diagram.Shape shape)
        {
            if (shape.Group != null && !shape.Group.IsBlank)
            {
                InheriteHelper.FillPropertiesWithDefaultValue(group, shape.Group);
            }
        }

        /// <summary>
        /// Same pattern as InheritGroup for XForm: the shape's non-blank XForm first, then the
        /// master's.
        /// </summary>
        public static XForm InheritXForm(Aspose.Diagram.Shape shape)
        {
            XForm xForm = new XForm(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueXForm(xForm, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueXForm(xForm, shape.MasterShape);
            }
            return xForm;
        }

        private static void FillPropWithDefaultValueXForm(XForm xForm, Aspose.Diagram.Shape shape)
        {
            if (shape.XForm != null && !shape.XForm.IsBlank)
            {
                InheriteHelper.FillPropertiesWithDefaultValue(xForm, shape.XForm);
            }
        }

        /// <summary>
        /// Same pattern for XForm1D: the shape's non-blank block fills first, then the master's.
        /// </summary>
        public static XForm1D InheritXForm1D(Aspose.Diagram.Shape shape)
        {
            XForm1D xForm1D = new XForm1D(shape.DiagramRoot);
            InheriteHelper.FillPropWithDefaultValueXForm1D(xForm1D, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueXForm1D(xForm1D, shape.MasterShape);
            }
            return xForm1D;
        }

        private static void FillPropWithDefaultValueXForm1D(XForm1D xForm1D, Aspose.Diagram.Shape shape)
        {
            if (shape.XForm1D != null && !shape.XForm1D.IsBlank)
            {
                InheriteHelper.FillPropertiesWithDefaultValue(xForm1D, shape.XForm1D);
            }
        }

        /// <summary>
        /// A new Misc takes the shape's Del, then each listed cell is filled from the shape and
        /// then from the master. The typed FillPropWithDefaultValue overloads copy value and
        /// formula only into cells NeedInherit reports as unset.
        /// </summary>
        public static Aspose.Diagram.Misc InheritMisc(Aspose.Diagram.Shape shape)
        {
            Misc misc = new Misc(shape.DiagramRoot);
            // shape.Misc must be non-null for this line. Del comes from the shape alone, and the
            // master's Del is not read.
            misc.Del = shape.Misc.Del;
            InheriteHelper.FillPropWithDefaultValueMisc(misc, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueMisc(misc, shape.MasterShape);
            }
            return misc;
        }

        /// <summary>
        /// The overload used for each cell is chosen by that cell's static type. A null or blank
        /// Misc fills nothing.
        /// </summary>
        private static void FillPropWithDefaultValueMisc(Misc misc, Aspose.Diagram.Shape shape)
        {
            if (shape.Misc != null)
            {
                if (!shape.Misc.IsBlank)
                {
                    // Example: the new Misc's NoObjHandles is unset and the shape's holds a value
                    // with a formula, so both are copied. In the master pass the cell is already
                    // set and is kept.
                    InheriteHelper.FillPropWithDefaultValue(misc.NoObjHandles, shape.Misc.NoObjHandles);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.NonPrinting, shape.Misc.NonPrinting);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.NoCtlHandles, shape.Misc.NoCtlHandles);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.NoAlignBox, shape.Misc.NoAlignBox);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.UpdateAlignBox, shape.Misc.UpdateAlignBox);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.HideText, shape.Misc.HideText);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.DynFeedback, shape.Misc.DynFeedback);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.GlueType, shape.Misc.GlueType);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.WalkPreference, shape.Misc.WalkPreference);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.BegTrigger, shape.Misc.BegTrigger);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.EndTrigger, shape.Misc.EndTrigger);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.ObjType, shape.Misc.ObjType);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.Comment, shape.Misc.Comment);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.IsDropSource, shape.Misc.IsDropSource);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.IsReplaceLockShapeData, shape.Misc.IsReplaceLockShapeData);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.NoLiveDynamics, shape.Misc.NoLiveDynamics);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.LocalizeMerge, shape.Misc.LocalizeMerge);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.Calendar, shape.Misc.Calendar);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.LangID, shape.Misc.LangID);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.ShapeKeywords, shape.Misc.ShapeKeywords);
                }
                if (!shape.Misc.IsBlank)
                {
                    InheriteHelper.FillPropWithDefaultValue(misc.DropOnPageScale, shape.Misc.DropOnPageScale);
                }
            }
        }

        /// <summary>
        /// Same pattern as InheritMisc: Del from the shape, then the shape's lock cells, then the
        /// master's, each filling only unset cells.
        /// </summary>
        public static Protection InheritProtection(Aspose.Diagram.Shape shape)
        {
            Protection protection = new Protection(shape.DiagramRoot);
            // shape.Protection must be non-null here, since its Del is read before the null check
            // in the fill step.
            protection.Del = shape.Protection.Del;
            InheriteHelper.FillPropWithDefaultValueProtection(protection, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueProtection(protection, shape.MasterShape);
            }
            return protection;
        }

        /// <summary>
        /// A single IsBlank check guards all the lock cells, so a blank Protection adds nothing.
        /// </summary>
        private static void FillPropWithDefaultValueProtection(Protection protection, Aspose.Diagram.Shape shape)
        {
            if (shape.Protection != null && !shape.Protection.IsBlank)
            {
                InheriteHelper.FillPropWithDefaultValue(protection.LockWidth, shape.Protection.LockWidth);
                InheriteHelper.FillPropWithDefaultValue(protection.LockHeight, shape.Protection.LockHeight);
                InheriteHelper.FillPropWithDefaultValue(protection.LockMoveX, shape.Protection.LockMoveX);
                InheriteHelper.FillPropWithDefaultValue(protection.LockMoveY, shape.Protection.LockMoveY);
                InheriteHelper.FillPropWithDefaultValue(protection.LockAspect, shape.Protection.LockAspect);
                InheriteHelper.FillPropWithDefaultValue(protection.LockDelete, shape.Protection.LockDelete);
                InheriteHelper.FillPropWithDefaultValue(protection.LockBegin, shape.Protection.LockBegin);
                InheriteHelper.FillPropWithDefaultValue(protection.LockEnd, shape.Protection.LockEnd);
                InheriteHelper.FillPropWithDefaultValue(protection.LockRotate, shape.Protection.LockRotate);
                InheriteHelper.FillPropWithDefaultValue(protection.LockCrop, shape.Protection.LockCrop);
                InheriteHelper.FillPropWithDefaultValue(protection.LockVtxEdit, shape.Protection.LockVtxEdit);
                InheriteHelper.FillPropWithDefaultValue(protection.LockTextEdit, shape.Protection.LockTextEdit);
                InheriteHelper.FillPropWithDefaultValue(protection.LockFormat, shape.Protection.LockFormat);
                InheriteHelper.FillPropWithDefaultValue(protection.LockGroup, shape.Protection.LockGroup);
                InheriteHelper.FillPropWithDefaultValue(protection.LockCalcWH, shape.Protection.LockCalcWH);
                InheriteHelper.FillPropWithDefaultValue(protection.LockSelect, shape.Protection.LockSelect);
                InheriteHelper.FillPropWithDefaultValue(protection.LockCustProp, shape.Protection.LockCustProp);
                InheriteHelper.FillPropWithDefaultValue(protection.LockFromGroupFormat, shape.Protection.LockFromGroupFormat);
                InheriteHelper.FillPropWithDefaultValue(protection.LockThemeColors, shape.Protection.LockThemeColors);
                InheriteHelper.FillPropWithDefaultValue(protection.LockThemeEffects, shape.Protection.LockThemeEffects);
            }
        }

        /// <summary>
        /// Same pattern for Event: Del from the shape, then event cells from the shape and then the
        /// master, filling only unset cells.
        /// </summary>
        public static Event InheritEvent(Aspose.Diagram.Shape shape)
        {
            Event _event = new Event(shape.DiagramRoot);
            _event.Del = shape.Event.Del;
            InheriteHelper.FillPropWithDefaultValueEvent(_event, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueEvent(_event, shape.MasterShape);
            }
            return _event;
        }

        /// <summary>
        /// A null or blank Event adds nothing.
        /// </summary>
        private static void FillPropWithDefaultValueEvent(Event _event, Aspose.Diagram.Shape shape)
        {
            if (shape.Event != null && !shape.Event.IsBlank)
            {
                InheriteHelper.FillPropWithDefaultValue(_event.TheData, shape.Event.TheData);
                InheriteHelper.FillPropWithDefaultValue(_event.TheText, shape.Event.TheText);
                InheriteHelper.FillPropWithDefaultValue(_event.EventDblClick, shape.Event.EventDblClick);
                InheriteHelper.FillPropWithDefaultValue(_event.EventXFMod, shape.Event.EventXFMod);
                InheriteHelper.FillPropWithDefaultValue(_event.EventDrop, shape.Event.EventDrop);
                InheriteHelper.FillPropWithDefaultValue(_event.EventMultiDrop, shape.Event.EventMultiDrop);
            }
        }

        /// <summary>
        /// Same pattern for LayerMem, with LayerMember as its only merged cell.
        /// </summary>
        public static LayerMem InheritLayerMem(Aspose.Diagram.Shape shape)
        {
            LayerMem layerMem = new LayerMem(shape.DiagramRoot);
            layerMem.Del = shape.LayerMem.Del;
            InheriteHelper.FillPropWithDefaultValueLayerMem(layerMem, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueLayerMem(layerMem, shape.MasterShape);
            }
            return layerMem;
        }

        private static void FillPropWithDefaultValueLayerMem(LayerMem layerMem, Aspose.Diagram.Shape shape)
        {
            if (shape.LayerMem != null && !shape.LayerMem.IsBlank)
            {
                InheriteHelper.FillPropWithDefaultValue(layerMem.LayerMember, shape.LayerMem.LayerMember);
            }
        }

        public static Help InheritHelp(Aspose.Diagram.Shape shape)
        {
            Help help = new Help(shape.DiagramRoot);
            help.Del = shape.Help.Del;
            InheriteHelper.FillPropWithDefaultValueHelp(help, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueHelp(help, shape.MasterShape);
            }
            return help;
        }

        private static void FillPropWithDefaultValueHelp(Help help, Aspose.Diagram.Shape shape)
        {
            if (shape.Help != null && !shape.Help.IsBlank)
            {
                InheriteHelper.FillPropWithDefaultValue(help.HelpTopic, shape.Help.HelpTopic);
                InheriteHelper.FillPropWithDefaultValue(help.Copyright, shape.Help.Copyright);
            }
        }

        /// <summary>
        /// Same pattern for Layout: Del from the shape, then layout cells from the shape and then
        /// the master.
        /// </summary>
        public static Layout InheritLayout(Aspose.Diagram.Shape shape)
        {
            Layout layout = new Layout(shape.DiagramRoot);
            layout.Del = shape.Layout.Del;
            InheriteHelper.FillPropWithDefaultValueLayout(layout, shape);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueLayout(layout, shape.MasterShape);
            }
            return layout;
        }

        /// <summary>
        /// A null or blank Layout adds nothing. Each cell goes to the typed overload for its own
        /// cell type.
        /// </summary>
        private static void FillPropWithDefaultValueLayout(Layout layout, Aspose.Diagram.Shape shape)
        {
            if (shape.Layout != null && !shape.Layout.IsBlank)
            {
                InheriteHelper.FillPropWithDefaultValue(layout.ShapePlaceStyle, shape.Layout.ShapePlaceStyle);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapePermeableX, shape.Layout.ShapePermeableX);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapePermeableY, shape.Layout.ShapePermeableY);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapePermeablePlace, shape.Layout.ShapePermeablePlace);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapeFixedCode, shape.Layout.ShapeFixedCode);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapePlowCode, shape.Layout.ShapePlowCode);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapeRouteStyle, shape.Layout.ShapeRouteStyle);
                InheriteHelper.FillPropWithDefaultValue(layout.ConFixedCode, shape.Layout.ConFixedCode);
                InheriteHelper.FillPropWithDefaultValue(layout.ConLineJumpCode, shape.Layout.ConLineJumpCode);
                InheriteHelper.FillPropWithDefaultValue(layout.ConLineJumpStyle, shape.Layout.ConLineJumpStyle);
                InheriteHelper.FillPropWithDefaultValue(layout.ConLineJumpDirX, shape.Layout.ConLineJumpDirX);
                InheriteHelper.FillPropWithDefaultValue(layout.ConLineJumpDirY, shape.Layout.ConLineJumpDirY);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapePlaceFlip, shape.Layout.ShapePlaceFlip);
                InheriteHelper.FillPropWithDefaultValue(layout.ConLineRouteExt, shape.Layout.ConLineRouteExt);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapeSplit, shape.Layout.ShapeSplit);
                InheriteHelper.FillPropWithDefaultValue(layout.ShapeSplittable, shape.Layout.ShapeSplittable);
                InheriteHelper.FillPropWithDefaultValue(layout.Relationships, shape.Layout.Relationships);
                InheriteHelper.FillPropWithDefaultValue(layout.DisplayLevel, shape.Layout.DisplayLevel);
            }
        }

        /// <summary>
        /// Master first, then the shape, matched by Name and then NameU. Each cell the shape sets
        /// replaces the collected one through SetPropWithDefaultValue.
        /// </summary>
        public static ControlCollection InheritControls(Aspose.Diagram.Shape shape)
        {
            ControlCollection controlCollection = new ControlCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueControl(controlCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueControl(controlCollection, shape);
            return controlCollection;
        }

        /// <summary>
        /// An unmatched Control is cloned in.
        /// </summary>
        private static void FillPropWithDefaultValueControl(ControlCollection controlCol, Aspose.Diagram.Shape shape)
        {
            if (shape.Controls != null)
            {
                foreach (Control control in shape.Controls)
                {
                    // GetControlFromName is tried with Name, then with NameU.
                    Control controlFromName = controlCol.GetControlFromName(control.Name);
                    if (controlFromName == null)
                    {
                        controlFromName = controlCol.GetControlFromName(control.NameU);
                    }
                    if (controlFromName != null)
                    {
                        if (!control.X.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.X, control.X);
                        }
                        if (!control.Y.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.Y, control.Y);
                        }
                        if (!control.XDyn.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.XDyn, control.XDyn);
                        }
                        if (!control.YDyn.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.YDyn, control.YDyn);
                        }
                        // XCon and YCon are tested with IsBlank, while the other control cells use
                        // IsDefault.
                        if (!control.XCon.IsBlank)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.XCon, control.XCon);
                        }
                        if (!control.YCon.IsBlank)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.YCon, control.YCon);
                        }
                        if (!control.CanGlue.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.CanGlue, control.CanGlue);
                        }
                        if (!control.Prompt.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(controlFromName.Prompt, control.Prompt);
                        }
                    }
                    else
                    {
                        controlCol.Add((Control)control.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Same as InheritControls, with Act rows matched through GetItem by Name and then NameU.
        /// </summary>
        public static ActCollection InheritActs(Aspose.Diagram.Shape shape)
        {
            ActCollection actCollection = new ActCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueAct(actCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueAct(actCollection, shape);
            return actCollection;
        }

        /// <summary>
        /// A matched Act has each cell the shape sets copied over, value and formula; an unmatched
        /// Act is cloned in.
        /// </summary>
        private static void FillPropWithDefaultValueAct(ActCollection actCol, Aspose.Diagram.Shape shape)
        {
            if (shape.Acts != null)
            {
                foreach (Act act in shape.Acts)
                {
                    Act item = actCol.GetItem(act.Name);
                    if (item == null)
                    {
                        item = actCol.GetItem(act.NameU);
                    }
                    if (item != null)
                    {
                        if (!act.Menu.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.Menu, act.Menu);
                        }
                        if (!act.Action.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.Action, act.Action);
                        }
                        if (!act.Checked.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.Checked, act.Checked);
                        }
                        if (!act.Disabled.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.Disabled, act.Disabled);
                        }
                        if (!act.ReadOnly.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.ReadOnly, act.ReadOnly);
                        }
                        if (!act.Invisible.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.Invisible, act.Invisible);
                        }
                        if (!act.BeginGroup.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.BeginGroup, act.BeginGroup);
                        }
                        if (!act.FlyoutChild.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.FlyoutChild, act.FlyoutChild);
                        }
                        if (!act.TagName.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.TagName, act.TagName);
                        }
                        if (!act.ButtonFace.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.ButtonFace, act.ButtonFace);
                        }
                        if (!act.SortKey.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(item.SortKey, act.SortKey);
                        }
                    }
                    else
                    {
                        actCol.Add((Act)act.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Same master-then-shape pattern for hyperlinks, matched through GetItemByName by Name and
        /// then NameU.
        /// </summary>
        public static HyperlinkCollection InheritHyperlinks(Aspose.Diagram.Shape shape)
        {
            HyperlinkCollection hyperlinkCollection = new HyperlinkCollection(shape.DiagramRoot);
            if (shape.MasterShape != null)
            {
                InheriteHelper.FillPropWithDefaultValueHyperlink(hyperlinkCollection, shape.MasterShape);
            }
            InheriteHelper.FillPropWithDefaultValueHyperlink(hyperlinkCollection, shape);
            return hyperlinkCollection;
        }

        /// <summary>
        /// A matched Hyperlink has each non-default cell copied over; an unmatched one is cloned
        /// in.
        /// </summary>
        private static void FillPropWithDefaultValueHyperlink(HyperlinkCollection hyperlinkCol, Aspose.Diagram.Shape shape)
        {
            if (shape.Hyperlinks != null)
            {
                foreach (Hyperlink hyperlink in shape.Hyperlinks)
                {
                    Hyperlink itemByName = hyperlinkCol.GetItemByName(hyperlink.Name);
                    if (itemByName == null)
                    {
                        itemByName = hyperlinkCol.GetItemByName(hyperlink.NameU);
                    }
                    if (itemByName != null)
                    {
                        if (!hyperlink.Description.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.Description, hyperlink.Description);
                        }
                        if (!hyperlink.Address.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.Address, hyperlink.Address);
                        }
                        if (!hyperlink.SubAddress.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.SubAddress, hyperlink.SubAddress);
                        }
                        if (!hyperlink.ExtraInfo.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.ExtraInfo, hyperlink.ExtraInfo);
                        }
                        if (!hyperlink.Frame.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.Frame, hyperlink.Frame);
                        }
                        if (!hyperlink.NewWindow.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.NewWindow, hyperlink.NewWindow);
                        }
                        if (!hyperlink.Default.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.Default, hyperlink.Default);
                        }
                        if (!hyperlink.Invisible.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.Invisible, hyperlink.Invisible);
                        }
                        if (!hyperlink.SortKey.IsDefault)
                        {
                            InheriteHelper.SetPropWithDefaultValue(itemByName.SortKey, hyperlink.SortKey);
                        }
                    }
                    else
                    {
                        hyperlinkCol.Add((Hyperlink)hyperlink.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Each typed pair works the same way. The Fill form copies only when NeedInherit, with
        /// coverTheme true, reports the target unset; the Set form copies unconditionally.
        /// BoolValue counts as unset when default, when its BOOL Value is Undefined, or through the
        /// formula rule.
        /// </summary>
        private static void FillPropWithDefaultValue(BoolValue target, BoolValue source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// Copies the value and assigns a clone of the source's Ufe in place of the target's.
        /// </summary>
        private static void SetPropWithDefaultValue(BoolValue target, BoolValue source)
        {
            target.Value = source.Value;
            target.Ufe = (UnitFormulaErr)source.Ufe.Clone();
        }

        /// <summary>
        /// A DoubleValue counts as unset when default, when it holds double.MinValue, or through
        /// the formula rule. A value of 0 counts as set.
        /// </summary>
        private static void FillPropWithDefaultValue(DoubleValue target, DoubleValue source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// DoubleValue keeps its formula in UnitFormula rather than Ufe.
        /// </summary>
        private static void SetPropWithDefaultValue(DoubleValue target, DoubleValue source)
        {
            target.Value = source.Value;
            target.UnitFormula = (UnitFormulaErr)source.UnitFormula.Clone();
        }

        /// <summary>
        /// An IntValue counts as unset when default, when it holds int.MinValue, or through the
        /// formula rule.
        /// </summary>
        private static void FillPropWithDefaultValue(IntValue target, IntValue source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(IntValue target, IntValue source)
        {
            target.Value = source.Value;
            target.Ufe = (UnitFormulaErr)source.Ufe.Clone();
        }

        /// <summary>
        /// Same Fill and Set pair for ConType; the Set form assigns a clone of Ufe.
        /// </summary>
        private static void FillPropWithDefaultValue(ConType target, ConType source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConType target, ConType source)
        {
            target.Value = source.Value;
            target.Ufe = (UnitFormulaErr)source.Ufe.Clone();
        }

        /// <summary>
        /// Same pair for Calendar; the Set form assigns a clone of Ufe.
        /// </summary>
        private static void FillPropWithDefaultValue(Calendar target, Calendar source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(Calendar target, Calendar source)
        {
            target.Value = source.Value;
            target.Ufe = (UnitFormulaErr)source.Ufe.Clone();
        }

        /// <summary>
        /// DynFeedback and the per-cell types that follow share this pair. Unset means default, a
        /// Value equal to its type's unset marker, or the formula rule.
        /// </summary>
        private static void FillPropWithDefaultValue(DynFeedback target, DynFeedback source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// For DynFeedback and the cell types below, the formula, error, V and unit are copied
        /// field by field into the target's existing Ufe instead of replacing it.
        /// </summary>
        private static void SetPropWithDefaultValue(DynFeedback target, DynFeedback source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for GlueType.
        /// </summary>
        private static void FillPropWithDefaultValue(GlueType target, GlueType source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// Same field-by-field Ufe copy as DynFeedback.
        /// </summary>
        private static void SetPropWithDefaultValue(GlueType target, GlueType source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for WalkPreference.
        /// </summary>
        private static void FillPropWithDefaultValue(WalkPreference target, WalkPreference source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(WalkPreference target, WalkPreference source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// The layout cell types from here through ConLineRouteExt all use the same Fill and Set
        /// pair with the field-by-field Ufe copy.
        /// </summary>
        private static void FillPropWithDefaultValue(ShapePlaceStyle target, ShapePlaceStyle source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ShapePlaceStyle target, ShapePlaceStyle source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for ShapeFixedCode.
        /// </summary>
        private static void FillPropWithDefaultValue(ShapeFixedCode target, ShapeFixedCode source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ShapeFixedCode target, ShapeFixedCode source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ShapePlowCode target, ShapePlowCode source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ShapePlowCode target, ShapePlowCode source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ShapeRouteStyle target, ShapeRouteStyle source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ShapeRouteStyle target, ShapeRouteStyle source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for ConFixedCode.
        /// </summary>
        private static void FillPropWithDefaultValue(ConFixedCode target, ConFixedCode source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConFixedCode target, ConFixedCode source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ConLineJumpCode target, ConLineJumpCode source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConLineJumpCode target, ConLineJumpCode source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ConLineJumpStyle target, ConLineJumpStyle source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConLineJumpStyle target, ConLineJumpStyle source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ConLineJumpDirX target, ConLineJumpDirX source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConLineJumpDirX target, ConLineJumpDirX source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ConLineJumpDirY target, ConLineJumpDirY source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConLineJumpDirY target, ConLineJumpDirY source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ShapePlaceFlip target, ShapePlaceFlip source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ShapePlaceFlip target, ShapePlaceFlip source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        private static void FillPropWithDefaultValue(ConLineRouteExt target, ConLineRouteExt source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ConLineRouteExt target, ConLineRouteExt source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for ObjType, used by the Misc merge.
        /// </summary>
        private static void FillPropWithDefaultValue(ObjType target, ObjType source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ObjType target, ObjType source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for ObjectKind; the Field merge calls its Set form directly.
        /// </summary>
        private static void FillPropWithDefaultValue(ObjectKind target, ObjectKind source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(ObjectKind target, ObjectKind source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// Same pair for TypeField; the Field merge calls its Set form directly.
        /// </summary>
        private static void FillPropWithDefaultValue(TypeField target, TypeField source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        private static void SetPropWithDefaultValue(TypeField target, TypeField source)
        {
            target.Value = source.Value;
            target.Ufe.F = source.Ufe.F;
            target.Ufe.Err = source.Ufe.Err;
            target.Ufe.SetV(source.Ufe.GetV());
            target.Ufe.Unit = source.Ufe.Unit;
        }

        /// <summary>
        /// A string Value has no unset marker. A StrValue therefore counts as unset only when
        /// default, or when it has the specific formula with an empty or null string.
        /// </summary>
        private static void FillPropWithDefaultValue(StrValue target, StrValue source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// Copies the string and assigns a clone of the source's Ufe.
        /// </summary>
        private static void SetPropWithDefaultValue(StrValue target, StrValue source)
        {
            target.Value = source.Value;
            target.Ufe = (UnitFormulaErr)source.Ufe.Clone();
        }

        /// <summary>
        /// Str2Value keeps its formula in Ufev rather than Ufe.
        /// </summary>
        private static void FillPropWithDefaultValue(Str2Value target, Str2Value source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// Copies the value and assigns a clone of the source's Ufev.
        /// </summary>
        private static void SetPropWithDefaultValue(Str2Value target, Str2Value source)
        {
            target.Value = source.Value;
            target.Ufev = (UnitFormulaErrV)source.Ufev.Clone();
        }

        /// <summary>
        /// Fill form for Value cells, tested by NeedInherit through reflection like the others.
        /// </summary>
        private static void FillPropWithDefaultValue(Aspose.Diagram.Value target, Aspose.Diagram.Value source)
        {
            if (InheriteHelper.NeedInherit(target))
            {
                InheriteHelper.SetPropWithDefaultValue(target, source);
            }
        }

        /// <summary>
        /// Copies Val and position and assigns a clone of Ufev, so all parts of the source cell are
        /// carried over.
        /// </summary>
        private static void SetPropWithDefaultValue(Aspose.Diagram.Value target, Aspose.Diagram.Value source)
        {
            target.Val = source.Val;
            target.position = source.position;
            target.Ufev = (UnitFormulaErrV)source.Ufev.Clone();
        }

        /// <summary>
        /// Walks the text style chain for the four StyleProp cells, with the same short-cycle stop
        /// as the other walkers.
        /// </summary>
        internal static void FillPropWithDefaultValueStylePropRecursivelyVSD(StyleProp styleProp, StyleSheet textStyle)
        {
            if (textStyle != null && !textStyle.IsUndefined)
            {
                // A blank StyleProp on a style contributes nothing, but the walk still moves on to
                // its parent.
                if (!textStyle.StyleProp.IsBlank)
                {
                    // Each cell is replaced from the style when NeedInheritVSD reports it default
                    // or themed; unset-marker values do not count here.
                    if (InheriteHelper.NeedInheritVSD(styleProp.EnableLineProps))
                    {
                        InheriteHelper.SetPropWithDefaultValue(styleProp.EnableLineProps, textStyle.StyleProp.EnableLineProps);
                    }
                    if (InheriteHelper.NeedInheritVSD(styleProp.EnableFillProps))
                    {
                        InheriteHelper.SetPropWithDefaultValue(styleProp.EnableFillProps, textStyle.StyleProp.EnableFillProps);
                    }
                    if (InheriteHelper.NeedInheritVSD(styleProp.EnableTextProps))
                    {
                        InheriteHelper.SetPropWithDefaultValue(styleProp.EnableTextProps, textStyle.StyleProp.EnableTextProps);
                    }
                    if (InheriteHelper.NeedInheritVSD(styleProp.HideForApply))
                    {
                        InheriteHelper.SetPropWithDefaultValue(styleProp.HideForApply, textStyle.StyleProp.HideForApply);
                    }
                }
                // Stops for A -> A or A -> B -> A after applying A.
                if (textStyle.TextStyle != null && textStyle.TextStyle.TextStyle != null && textStyle.ID == textStyle.TextStyle.TextStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueStylePropRecursivelyVSD(styleProp, textStyle.TextStyle);
            }
        }

        /// <summary>
        /// VSD line chain: FillPropertiesWithDefaultValueVSD replaces only default or themed cells,
        /// from each style Line that is not default.
        /// </summary>
        internal static void FillPropWithDefaultValueLineRecursivelyVSD(Line line, StyleSheet lineStyle)
        {
            if (lineStyle != null && !lineStyle.IsUndefined)
            {
                if (!lineStyle.Line.IsDefault)
                {
                    InheriteHelper.FillPropertiesWithDefaultValueVSD(line, lineStyle.Line);
                }
                if (lineStyle.LineStyle != null && lineStyle.LineStyle.LineStyle != null && lineStyle.ID == lineStyle.LineStyle.LineStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueLineRecursivelyVSD(line, lineStyle.LineStyle);
            }
        }

        /// <summary>
        /// VSD fill chain, with the same rules as the line version over FillStyle parents.
        /// </summary>
        internal static void FillPropWithDefaultValueFillRecursivelyVSD(Fill fill, StyleSheet fillStyle)
        {
            if (fillStyle != null && !fillStyle.IsUndefined)
            {
                if (!fillStyle.Fill.IsDefault)
                {
                    InheriteHelper.FillPropertiesWithDefaultValueVSD(fill, fillStyle.Fill);
                }
                if (fillStyle.FillStyle != null && fillStyle.FillStyle.FillStyle != null && fillStyle.ID == fillStyle.FillStyle.FillStyle.ID)
                {
                    return;
                }
                InheriteHelper.FillPropWithDefaultValueFillRecursivelyVSD(fill, fillStyle.FillStyle);
            }
        }

        /// <summary>
        /// VSD text style walk for characters; each style's Chars must be non-null.
        /// </summary>
        internal static void FillPropWithDefaultValueCharRecursivelyVSD(CharCollection charCol, StyleSheet textStyle)
        {
            if (textStyle != null && !textStyle.IsUndefined)
            {
                InheriteHelper.FillCharPropFromCharCollectionVSD(charCol, textStyle.Chars);
                // Recursion continues unless the style two links up has this style's ID.
                if (textStyle.TextStyle == null || textStyle.TextStyle.TextStyle == null || textStyle.ID != textStyle.TextStyle.TextStyle.ID)
                {
                    InheriteHelper.FillPropWithDefaultValueCharRecursivelyVSD(charCol, textStyle.TextStyle);
                }
            }
        }

        /// <summary>
        /// Same carry-forward walk as FillCharPropFromCharCollection, with NeedInheritVSD as the
        /// test for filling a cell.
        /// </summary>
        private static void FillCharPropFromCharCollectionVSD(CharCollection target, CharCollection source)
        {
            int i;
            Char schildWithIX = null;
            int num = 0;
            foreach (Char _char in target)
            {
                num = Math.Max(num, _char.IX);
            }
            foreach (Char @char in source)
            {
                num = Math.Max(num, @char.IX);
            }
            // Example: source rows with IX 1 and 3 and a target with IX 0 to 4. Row 0 is
            // untouched, rows 1 and 2 use source row 1, and rows 3 and 4 use source row 3.
            for (i = 0; i <= num; i++)
            {
                Char _char1 = target.getSchildWithIX(i);
                Char schildWithIX1 = source.getSchildWithIX(i);
                if (schildWithIX1 != null)
                {
                    schildWithIX = schildWithIX1;
                }
                if (schildWithIX != null)
                {
                    if (_char1 == null)
                    {
                        Char clone = (Char)schildWithIX.Clone();
                        clone.IX = i;
                        target.Add(clone);
                    }
                    else
                    {
                        // An existing target row has only its default or themed cells replaced
                        // from the carried row.
                        InheriteHelper.FillPropertiesWithDefaultValueVSD(_char1, schildWithIX);
                    }
                }
            }
        }
    }
}
