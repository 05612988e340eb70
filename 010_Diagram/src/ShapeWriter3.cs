/*
 * Writes a Shape and its nested parts as XML through a shared XmlStreamWriter. WriteShape opens
 * the shape element and writes its attributes, then calls the section writers in a fixed order,
 * and writes child shapes last through new ShapeWriter3 instances on the same writer. Each section
 * method returns without output when its part is null or empty. List sections share one wrapper
 * element name, with an attribute telling them apart, and hand each row to its own writer; single
 * parts go straight to their writer. Some steps change the shape model before writing, and users,
 * props, geoms and the master attributes are read against the master shape.
 */
using Aspose.Diagram;

internal sealed class ShapeWriter3
{
    private Shape shape;

    private XmlStreamWriter writer;
    internal ShapeWriter3(Shape shape, XmlStreamWriter writer)
    {
        this.shape = shape;
        this.writer = writer;
    }

    /// <summary>
    /// Attributes must come right after StartElement, before any child element is written, so
    /// WriteShapeAttributes has to stay first. Moving a call changes the order of child elements in
    /// the output.
    /// </summary>
    internal void WriteShape()
    {
        writer.StartElement(StringTable.GetString2(-231364930));
        WriteShapeAttributes();
        WriteXForm();
        WriteActs();
        WriteEvent();
        WriteLine();
        WriteGradientLine();
        WriteFill();
        WriteGradientFill();
        WriteXForm1D();
        WriteTextBlock();
        WriteTextXForm();
        WriteTextFormat();
        WriteThreeDFormat();
        WriteUsers();
        WriteLayerMembership();
        WriteAlign();
        WriteProtection();
        WriteHelp();
        WriteMisc();
        WriteImage();
        WriteGroup();
        WriteLayout();
        WriteForeign();
        WriteControls();
        WriteProps();
        WriteScratches();
        WriteFields();
        WriteTabs();
        WriteHyperlinks();
        WriteExtension();
        WriteConnections();
        WriteConnectionABCDs();
        WriteParagraphs();
        WriteChars();
        WriteGeoms();
        WriteText();
        WriteData1();
        WriteData2();
        WriteData3();
        WriteForeignData();
        WriteSmartTagDefs();
        WriteSubShapes();
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// The wrapper element for child shapes is written only when Shapes is non-null and not
    /// IsDefault.
    /// </summary>
    public void WriteSubShapes()
    {
        if (shape.Shapes != null && !shape.Shapes.IsDefault)
        {
            writer.StartElement(StringTable.GetString2(-231364913));
            WriteChildShapes();
            writer.EndEmptyOrFullElement();
        }

    }

    /// <summary>
    /// Each child gets its own ShapeWriter3 on the same writer, so nested groups come out
    /// depth-first. shape.Shapes is not null-checked here, so it must be non-null when this is
    /// called directly.
    /// </summary>
    public void WriteChildShapes()
    {
        foreach (Shape child in shape.Shapes)
        {
            new ShapeWriter3(child, writer).WriteShape();
        }

    }

    /// <summary>
    /// Every list section follows this pattern: skip when null or empty, open the shared wrapper
    /// element, set the attribute that names the section, write each row, then close.
    /// </summary>
    public void WriteScratches()
    {
        if (shape.Scratchs == null || shape.Scratchs.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231412837));
        foreach (Scratch scratch in shape.Scratchs)
        {
            ScratchWriter scratchWriter = new ScratchWriter(scratch, writer);
            scratchWriter.WriteScratch();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteSmartTagDefs()
    {
        if (shape.SmartTagDefs == null || shape.SmartTagDefs.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231390468));
        foreach (SmartTagDef smartTagDef in shape.SmartTagDefs)
        {
            SmartTagDefWriter smartTagDefWriter = new SmartTagDefWriter(smartTagDef, writer);
            smartTagDefWriter.glx();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteActs()
    {
        if (shape.Acts == null || shape.Acts.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413153));
        foreach (Act act in shape.Acts)
        {
            MenuActionWriter actionWriter = new MenuActionWriter(act, writer);
            actionWriter.WriteAction();
        }

        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// Writing chars changes the model. An empty font name is filled in through
    /// ShapeFormulaUpdater. When agcl() is false and the font formula is a numeric string, the
    /// formula is set to the empty string on the Char itself, not only in the output.
    /// </summary>
    public void WriteChars()
    {
        if (shape.Chars == null || shape.Chars.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231390516));
        foreach (Aspose.Diagram.Char character in shape.Chars)
        {
            if (character.FontName.Value == string.Empty)
            {
                new ShapeFormulaUpdater(shape).UpdateCharFontNames(shape.Diagram, character);
            }

            if (!character.Font.Ufe.agcl())
            {
                string fontFormula = character.Font.Ufe.F;
                if (DataConversionHelper.IsNumericString(fontFormula))
                {
                    character.Font.Ufe.F = string.Empty;
                }
            }

            CharacterWriter2 characterWriter = new CharacterWriter2(character, writer);
            characterWriter.WriteCharacter();
        }

        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// The master-lookup test does not depend on the user. Either every user gets its own lookup by
    /// name in the master shape's Users, or every user is written with a null master user.
    /// </summary>
    public void WriteUsers()
    {
        if (shape.Users == null || shape.Users.Count == 0)
        {
            return;
        }

        User masterUser = null;
        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413214));
        foreach (User user in shape.Users)
        {
            if (shape.MasterShape != null && shape.MasterShape.Users != null)
            {
                masterUser = shape.MasterShape.Users.agdf(user.Name);
            }

            UserWriter userWriter = new UserWriter(user, writer, masterUser);
            userWriter.WriteUser();
        }

        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// Same master lookup as users: each Prop is matched by name through aexg when the master shape
    /// has Props; otherwise every prop gets a null master prop.
    /// </summary>
    public void WriteProps()
    {
        Prop masterProp = null;
        if (shape.Props == null || shape.Props.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231439610));
        foreach (Prop prop in shape.Props)
        {
            if (shape.MasterShape != null && shape.MasterShape.Props != null)
            {
                masterProp = shape.MasterShape.Props.aexg(prop.Name);
            }

            ShapeSheetPropWriter propWriter = new ShapeSheetPropWriter(prop, writer, masterProp);
            propWriter.WriteProperty();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteHyperlinks()
    {
        if (shape.Hyperlinks == null || shape.Hyperlinks.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413240));
        foreach (Hyperlink hyperlink in shape.Hyperlinks)
        {
            HyperlinkWriter hyperlinkWriter = new HyperlinkWriter(hyperlink, writer);
            hyperlinkWriter.WriteHyperlink();
        }

        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// afoo() is called once for the null test and again for the writer. No wrapper element is
    /// written here; ThemeXmlWriter writes all of its own output.
    /// </summary>
    public void WriteExtension()
    {
        if (shape.afoo() == null)
        {
            return;
        }

        ThemeXmlWriter themeWriter = new ThemeXmlWriter(shape.afoo(), writer);
        themeWriter.WriteAll();
    }

    /// <summary>
    /// Controls are written through ShapeWriter, a different class from this one, inside the shared
    /// wrapper element.
    /// </summary>
    public void WriteControls()
    {
        if (shape.Controls == null || shape.Controls.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231414878));
        foreach (Control control in shape.Controls)
        {
            ShapeWriter controlWriter = new ShapeWriter(control, writer);
            controlWriter.WriteShape();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteConnections()
    {
        if (shape.Connections == null || shape.Connections.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413361));
        foreach (Connection connection in shape.Connections)
        {
            ConnectionWriter2 connectionWriter = new ConnectionWriter2(connection, writer);
            connectionWriter.WriteConnection();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteConnectionABCDs()
    {
        if (shape.ConnectionABCDs == null || shape.ConnectionABCDs.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413352));
        foreach (ConnectionABCD connection in shape.ConnectionABCDs)
        {
            ConnectionWriter connectionWriter = new ConnectionWriter(connection, writer);
            connectionWriter.WriteConnection();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteFields()
    {
        if (shape.Fields == null || shape.Fields.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231454811));
        // afob() runs after the wrapper element is opened and before any field is written, so it
        // runs only when the shape has at least one field.
        shape.afob();
        foreach (Field field in shape.Fields)
        {
            FieldWriter fieldWriter = new FieldWriter(field, writer);
            fieldWriter.abbw();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteParagraphs()
    {
        if (shape.Paras == null || shape.Paras.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231390500));
        foreach (Para para in shape.Paras)
        {
            ParagraphWriter paragraphWriter = new ParagraphWriter(para, writer);
            paragraphWriter.WriteParagraph();
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteForeignData()
    {
        new ForeignDataWriter(shape.ForeignData, writer).WriteForeignData();
    }

    public void WriteForeign()
    {
        if (shape.Foreign == null)
        {
            return;
        }

        new ForeignImageWriter(shape.Foreign, writer).WriteAll();
    }

    public void WriteData1()
    {
        if (shape.Data1 == null || shape.Data1.Length == 0)
        {
            return;
        }

        writer.iye(StringTable.GetString2(-231390548), shape.Data1);
    }

    public void WriteData2()
    {
        if (shape.Data2 == null || shape.Data2.Length == 0)
        {
            return;
        }

        writer.iye(StringTable.GetString2(-231390560), shape.Data2);
    }

    public void WriteData3()
    {
        if (shape.Data3 == null || shape.Data3.Length == 0)
        {
            return;
        }

        writer.iye(StringTable.GetString2(-231390540), shape.Data3);
    }

    /// <summary>
    /// Each TabCollection becomes a row element. An empty collection gets index attribute 0 and no
    /// children; otherwise the row carries its IX and each tab is written with its position. For
    /// counts [0, 2], the first row has index 0 and is empty, and the second has its IX and tabs 0
    /// and 1.
    /// </summary>
    public void WriteTabs()
    {
        if (shape.TabsCollection == null || shape.TabsCollection.Count == 0)
        {
            return;
        }

        writer.StartElement(StringTable.GetString2(-231419257));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231412864));
        for (int rowIndex = 0; rowIndex < shape.TabsCollection.Count; rowIndex++)
        {
            TabCollection tabs = shape.TabsCollection[rowIndex];
            if (tabs.Count == 0)
            {
                writer.StartElement(StringTable.GetString2(-231419251));
                writer.WriteAttribute(StringTable.GetString2(-231419198), 0);
                writer.EndEmptyOrFullElement();
            }
            else
            {
                writer.StartElement(StringTable.GetString2(-231419251));
                writer.WriteAttribute(StringTable.GetString2(-231419198), tabs.IX);
                for (int tabIndex = 0; tabIndex < tabs.Count; tabIndex++)
                {
                    Tab tab = tabs[tabIndex];
                    TabWriter tabWriter = new TabWriter(tab, writer);
                    tabWriter.WriteTab(tabIndex);
                }

                writer.EndEmptyOrFullElement();
            }
        }

        writer.EndEmptyOrFullElement();
    }

    public void WriteXForm()
    {
        if (shape.XForm == null)
        {
            return;
        }

        new ValsaVoFormWriter(shape.XForm, writer).WriteAll();
    }

    public void WriteLine()
    {
        if (shape.Line == null)
        {
            return;
        }

        // When afom() is true, a line color formula longer than 5000 characters is cleared on the
        // model before writing; a 6000-character formula becomes empty, but one of exactly 5000 is
        // kept.
        if (shape.afom() && shape.Line.LineColor.Ufe.F.Length > 5000)
        {
            shape.Line.LineColor.Ufe.F = string.Empty;
        }

        new LineWriter(shape.Line, writer).WriteAll();
    }

    public void WriteEvent()
    {
        if (shape.Event == null)
        {
            return;
        }

        new EventWriter(shape.Event, writer).WriteAll();
    }

    public void WriteFill()
    {
        if (shape.Fill == null)
        {
            return;
        }

        new FillShadowWriter(shape.Fill, writer).WriteAll();
    }

    public void WriteThreeDFormat()
    {
        if (shape.ThreeDFormat == null)
        {
            return;
        }

        new ThreeDFormatWriter(shape.ThreeDFormat, writer).WriteAll();
    }

    public void WriteTextFormat()
    {
        if (shape.afpw() == null)
        {
            return;
        }

        new TextFormatWriter(shape.afpw(), writer).fsx();
    }

    public void WriteGradientFill()
    {
        // A gradient is written only when both Fill and its GradientFill are set; WriteFill has
        // already handled the rest of Fill.
        if (shape.Fill == null || shape.Fill.GradientFill == null)
        {
            return;
        }

        new GradientFillWriter2(shape.Fill.GradientFill, writer).wcv();
    }

    /// <summary>
    /// Needs both Line and Line.GradientLine, so a shape without a line never reaches the gradient
    /// writer.
    /// </summary>
    public void WriteGradientLine()
    {
        if (shape.Line == null || shape.Line.GradientLine == null)
        {
            return;
        }

        new GradientFillWriter(shape.Line.GradientLine, writer).WriteGradientAttributes();
    }

    public void WriteXForm1D()
    {
        if (shape.XForm1D == null)
        {
            return;
        }

        new LineEndpointWriter(shape.XForm1D, writer).WriteAll();
    }

    public void WriteTextBlock()
    {
        if (shape.TextBlock == null)
        {
            return;
        }

        new TextBlockWriter(shape.TextBlock, writer).lcz();
    }

    public void WriteTextXForm()
    {
        if (shape.TextXForm == null)
        {
            return;
        }

        new TextTransformWriter(shape.TextXForm, writer).WriteTextXForm();
    }

    public void WriteLayerMembership()
    {
        if (shape.LayerMem == null)
        {
            return;
        }

        new LayerMemberWriter(shape.LayerMem, writer).Apply();
    }

    public void WriteAlign()
    {
        if (shape.Align == null)
        {
            return;
        }

        new ShapeAlignmentWriter(shape.Align, writer).WriteAll();
    }

    public void WriteProtection()
    {
        if (shape.Protection == null)
        {
            return;
        }

        new ProtectionWriter2(shape.Protection, writer).WriteAll();
    }

    public void WriteHelp()
    {
        if (shape.Help == null)
        {
            return;
        }

        new HelpWriter(shape.Help, writer).WriteAll();
    }

    public void WriteMisc()
    {
        if (shape.Misc == null)
        {
            return;
        }

        new MiscWriter(shape.Misc, writer).maw();
    }

    public void WriteImage()
    {
        if (shape.Image == null)
        {
            return;
        }

        new ImageAdjustmentWriter(shape.Image, writer).WriteAll();
    }

    public void WriteGroup()
    {
        if (shape.Group == null)
        {
            return;
        }

        new ShapeFlagsWriter(shape.Group, writer).WriteAll();
    }

    /// <summary>
    /// Rewrites name references in a relationship formula to ID-based text, using the shapes on the
    /// owner's page. The formula comes back unchanged when the page or its Shapes is null.
    /// </summary>
    private string ResolveRelationshipReferences(Shape owner, string formula)
    {
        if (owner.Page == null || owner.Page.Shapes == null)
        {
            return formula;
        }

        string name;
        System.Collections.Generic.Dictionary<string, long> shapeIds = new System.Collections.Generic.Dictionary<string, long>();
        // Both Name and NameU are keys to the same ID. When names repeat, the first shape in page
        // order wins, because existing keys are never overwritten.
        foreach (Shape pageShape in owner.Page.Shapes)
        {
            if (!string.IsNullOrEmpty(pageShape.Name) && !shapeIds.ContainsKey(pageShape.Name))
            {
                shapeIds[pageShape.Name] = pageShape.ID;
            }

            if (!string.IsNullOrEmpty(pageShape.NameU) && !shapeIds.ContainsKey(pageShape.NameU))
            {
                shapeIds[pageShape.NameU] = pageShape.ID;
            }
        }

        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(formula, StringTable.GetString2(-231390584), System.Text.RegularExpressions.RegexOptions.Compiled);
        // Matches are replaced from last to first, so splicing in text of a new length never moves
        // the start index of a match still to be handled. With matches at 10 and 30, 30 is
        // replaced first and 10 stays valid.
        for (int matchIndex = matches.Count - 1; matchIndex >= 0; matchIndex--)
        {
            System.Text.RegularExpressions.Match match = matches[matchIndex];
            string reference = match.Groups[1].Value;
            // References that match the second pattern are left as they are; so are names not
            // found on the page.
            if (!System.Text.RegularExpressions.Regex.IsMatch(reference, StringTable.GetString2(-231390872)))
            {
                name = reference.Trim();
                // A name wrapped in the delimiter at both ends has its first and last character
                // removed before the lookup.
                if (name.StartsWith(StringTable.GetString2(-231416130)) && name.EndsWith(StringTable.GetString2(-231416130)))
                {
                    name = name.Substring(1, name.Length - 2);
                }

                if (shapeIds.ContainsKey(name))
                {
                    long shapeId = shapeIds[name];
                    string replacement = StringTable.GetString2(-231414072) + DataConversionHelper.Int64ToInvariantString(shapeId) + StringTable.GetString2(-231390857);
                    formula = formula.Substring(0, match.Index) + replacement + formula.Substring(match.Index + match.Length);
                }
            }
        }

        return formula;
    }

    public void WriteLayout()
    {
        if (shape.Layout == null)
        {
            return;
        }

        // The rewrite runs only for non-default Relationships whose formula contains the given
        // token. It is stored on the model only when the result is non-empty, so an empty formula
        // never replaces the existing one.
        if (!shape.Layout.Relationships.IsDefault && shape.Layout.Relationships.Ufe.F.IndexOf(StringTable.GetString2(-231390905)) != -1)
        {
            string resolved = ResolveRelationshipReferences(shape, shape.Layout.Relationships.Ufe.F);
            if (resolved.Length > 0)
            {
                shape.Layout.Relationships.Ufe.F = resolved;
            }
        }

        new LayoutPropertyWriter(shape.Layout, writer).WriteAll();
    }

    /// <summary>
    /// Geoms have no wrapper element; each writes its own. The master geom is looked up by IX,
    /// which needs MasterShape.Geoms to be non-null whenever MasterShape is set. Without a master
    /// shape, null is passed for every geom.
    /// </summary>
    public void WriteGeoms()
    {
        if (shape.Geoms == null)
        {
            return;
        }

        Geom masterGeom = null;
        foreach (Geom geom in shape.Geoms)
        {
            if (shape.MasterShape != null)
            {
                masterGeom = shape.MasterShape.Geoms.adwn(geom.IX);
            }

            new GeomWriter(geom, writer, masterGeom).hoy();
        }
    }

    public void WriteText()
    {
        if (shape.Text == null)
        {
            return;
        }

        // Text is written unless afxz() is true, and afop() being true forces it to be written
        // anyway.
        if (!shape.Text.afxz() || shape.afop())
        {
            new TextValueWriter(shape.Text, writer).WriteText();
        }
    }

    private void WriteShapeAttributes()
    {
        // A shape with ID uint.MaxValue, Del true, an empty Name and no master shape gets no
        // attributes at all, and neither do its master references.
        if (shape.ID == uint.MaxValue && shape.Del == BOOL.True && shape.Name.Length == 0 && shape.MasterShape == null)
        {
            return;
        }

        writer.WriteAttribute(StringTable.GetString2(-231419230), shape.ID);
        writer.WriteAttribute(StringTable.GetString2(-231419205), shape.Del);
        if (shape.NameU.Length != 0)
        {
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419218), shape.NameU);
        }

        // Name falls back to NameU: with Name empty and NameU "Box", both attributes carry "Box".
        // With both empty, neither is written.
        if (shape.Name.Length != 0)
        {
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), shape.Name);
        }
        else if (shape.NameU.Length != 0)
        {
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), shape.NameU);
        }

        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231412324), DiagramValueConverter.FormatTypeValue(shape.Type));
        if (shape.LineStyle != null)
        {
            writer.WriteAttribute(StringTable.GetString2(-231424852), shape.LineStyle.ID);
        }

        if (shape.FillStyle != null)
        {
            writer.WriteAttribute(StringTable.GetString2(-231424804), shape.FillStyle.ID);
        }

        if (shape.TextStyle != null)
        {
            writer.WriteAttribute(StringTable.GetString2(-231424836), shape.TextStyle.ID);
        }

        writer.WriteAttribute(StringTable.GetString2(-231424819), shape.UniqueID);
        // The master reference runs last. It may add style attributes from the master, but only
        // for styles this shape left null, so no attribute is written twice.
        WriteMasterReference();
    }

    /// <summary>
    /// Writes at most one of two attributes: the master's ID, or the master shape's ID, guarded by
    /// masterWritten. A top-level shape with a Master always takes the first branch. A child whose
    /// parent has the same non-null Master fails every clause of the first test. It then gets the
    /// master shape's ID, provided MasterShape is set, because its parent has a Master.
    /// </summary>
    public void WriteMasterReference()
    {
        bool masterWritten = false;
        if (shape.Master != null)
        {
            if (shape.ParentShape == null || shape.ParentShape.Master != null && shape.ParentShape.Master.ID != shape.Master.ID || (shape.ParentShape != null && shape.ParentShape.Master == null || (shape.ParentShape == null || (shape.ParentShape.Type != TypeValue.Group && shape.ParentShape.Master == null)) && (shape.MasterShape != null && shape.MasterShape.ID == shape.Master.Shapes[0].ID)))
            {
                writer.WriteAttribute(StringTable.GetString2(-231437025), shape.Master.ID);
                masterWritten = true;
            }
        }

        if (shape.MasterShape != null && !masterWritten)
        {
            // Top-level group and foreign shapes never get the master-shape attribute; any child
            // shape, and top-level shapes of other types, go on to the next test.
            if (shape.ParentShape != null || shape.Type != TypeValue.Group && shape.Type != TypeValue.Foreign)
            {
                if (shape.Master == null || (shape.ParentShape != null && (shape.ParentShape.Type == TypeValue.Group || shape.ParentShape.Master != null) || shape.MasterShape.ID != shape.Master.Shapes[0].ID))
                {
                    writer.WriteAttribute(StringTable.GetString2(-231390896), shape.MasterShape.ID);
                    // Only a top-level shape takes the missing line, fill and text style IDs from
                    // its master shape; child shapes leave them out.
                    if (shape.ParentShape == null)
                    {
                        if (shape.LineStyle == null && shape.MasterShape.LineStyle != null)
                        {
                            writer.WriteAttribute(StringTable.GetString2(-231424852), shape.MasterShape.LineStyle.ID);
                        }

                        if (shape.FillStyle == null && shape.MasterShape.FillStyle != null)
                        {
                            writer.WriteAttribute(StringTable.GetString2(-231424804), shape.MasterShape.FillStyle.ID);
                        }

                        if (shape.TextStyle == null && shape.MasterShape.TextStyle != null)
                        {
                            writer.WriteAttribute(StringTable.GetString2(-231424836), shape.MasterShape.TextStyle.ID);
                        }
                    }
                }
            }
        }
    }
}
