/*
 * Turns fields from a ZenbeMex document into output elements prepended to a container Element3,
 * sending styles to a DeclarationCollection and CssStylesheet. Content between a field's separator
 * and end is walked node by node, and each converter call returns the next node to visit.
 * GetFieldKind classifies where the start, separator and end sit. A field whose result runs past
 * the current paragraph is parked in a static map under the Guid of its output element, and
 * ContinueField resumes it until the paragraph holding the end removes it. Converters returning a
 * Node give the sibling after the end when the field closed, or null when it continues.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenbeMex;
using ZenbeMex.Fields;

internal static class FieldRegistry
{
    /// <summary>
    /// Static, so entries outlive one conversion and concurrent conversions share them; every
    /// access locks the map.
    /// </summary>
    private static readonly Dictionary<Guid, Field> openFields = new Dictionary<Guid, Field>();

    /// <summary>
    /// Compares only parents. A field with no separator, or with start, separator and end under one
    /// parent, is Single. With the start and separator together but the end elsewhere, the result
    /// is Splitted when the separator is the last child and Mixed when result nodes follow it. A
    /// start and separator apart give DifferentPara or DifferentSections, judged by the sections of
    /// the start and separator only. For example, a start and separator in paragraph A with nothing
    /// after the separator, and the end in paragraph B of the same section, give Splitted.
    /// </summary>
    private static FieldKind GetFieldKind(Field field)
    {
        if (field.Separator == null)
        {
            return FieldKind.Single;
        }

        bool sameParent = field.Start.ParentNode == field.Separator.ParentNode && field.Start.ParentNode == field.End.ParentNode;
        bool sameSection = field.Start.ParentParagraph.ParentSection == field.Separator.ParentParagraph.ParentSection;
        bool startWithSeparator = field.Start.ParentNode == field.Separator.ParentNode;

        if (sameParent)
        {
            return FieldKind.Single;
        }

        if (!sameParent && sameSection && startWithSeparator && field.Separator.NextSibling == null)
        {
            return FieldKind.Splitted;
        }

        if (!sameParent && sameSection && startWithSeparator && field.Separator.NextSibling != null)
        {
            return FieldKind.Mixed;
        }

        if (sameSection && !startWithSeparator)
        {
            return FieldKind.DifferentPara;
        }

        if (!sameSection && !startWithSeparator)
        {
            return FieldKind.DifferentSections;
        }

        // Reached only when the start and separator share a parent yet their paragraphs report
        // different sections.
        throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069171373), field.GetFieldCode(false), field.Type));
    }

    /// <summary>
    /// Adds under the shared lock; a second registration with the same id throws
    /// InvalidOperationException naming the field already held, so one container element can have
    /// only one open field.
    /// </summary>
    private static void RegisterField(Guid id, Field field)
    {
        lock (openFields)
        {
            if (openFields.ContainsKey(id))
            {
                throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069171424), openFields[id].GetFieldCode(false), id));
            }

            openFields.Add(id, field);
        }
    }

    /// <summary>
    /// Without an entry, the paragraph is not a continuation, and its first child is returned for
    /// normal processing.
    /// </summary>
    internal static Node ContinueField(Guid id, Paragraph paragraph, Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        Field field;
        lock (openFields)
        {
            if (!openFields.TryGetValue(id, out field))
            {
                return paragraph.FirstChild;
            }

            // The entry is dropped only when the end lies directly in this paragraph, so an end
            // nested deeper or in a later paragraph keeps the field open for the next call;
            // removal happens before conversion.
            if (field.End.ParentNode == paragraph)
            {
                openFields.Remove(id);
            }
        }

        // Conversion runs outside the lock on the retrieved field. The branches that use
        // ProcessUntil consume this paragraph's children up to the end and return the end node
        // itself when it is found, or null after the whole paragraph.
        switch (field.Type)
        {
            case FieldType.FieldHyperlink:
                FieldHyperlink hyperlink = (FieldHyperlink)field;
                ButtonElement2 link = CreateLink(hyperlink);
                xr.PrependElement(link);
                // A new link is built from the same field, so continued text in this paragraph is
                // linked too.
                return ProcessUntil(paragraph.FirstChild, hyperlink.End, link, collector, ctx);
            case FieldType.FieldRef:
                FieldRef reference = (FieldRef)field;
                ButtonElement2 anchor = xr.PrependElement(new ButtonElement2());
                anchor.Label(string.Concat(StringResolver.bsm(-1069086803), reference.BookmarkName));
                DeclarationCollection anchorStyle = StyleEntries.GetOrCreateEntries(anchor, null, ctx);
                anchorStyle.Add(new CssDeclaration2(StringResolver.bsm(-1069171595), StringResolver.bsm(-1069171708)));
                anchorStyle.Add(new ColorValue(Color.Black));
                return ProcessUntil(paragraph.FirstChild, reference.End, anchor, collector, ctx);
            case FieldType.FieldBibliography:
                FieldBibliography bibliography = (FieldBibliography)field;
                return ProcessUntil(paragraph.FirstChild, bibliography.End, xr, collector, ctx);
            // Form text content is not converted again here: the node after the end is returned
            // when the end is in this paragraph, and otherwise null skips the paragraph.
            case FieldType.FieldFormTextInput:
                FieldFormText formText = (FieldFormText)field;
                if (formText.End.ParentNode == paragraph)
                {
                    return formText.End.NextSibling;
                }
                return null;
            // RegisterField is called here only for the four types above, so any other type
            // reaching this point throws NotSupportedException.
            default:
                throw new NotSupportedException(string.Format(StringResolver.bsm(-1069171695), field.Type.ToString(), field.GetFieldCode()));
        }
    }

    /// <summary>
    /// FieldDate and FieldTime both render the current UTC time rather than a stored value.
    /// </summary>
    private static void ConvertDateField(FieldDate field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx, FieldKind rj)
    {
        ConvertDateValue(field, DateTime.UtcNow, xr, collector, ctx);
    }

    private static void ConvertDateField(FieldTime field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx, FieldKind rj)
    {
        ConvertDateValue(field, DateTime.UtcNow, xr, collector, ctx);
    }

    /// <summary>
    /// Creation, print and save dates come from the document's built-in properties, reached through
    /// the end node's Document.
    /// </summary>
    private static void ConvertDateField(FieldCreateDate field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx, FieldKind rj)
    {
        DateTime date = ((Document)field.End.Document).BuiltInDocumentProperties.CreatedTime;
        ConvertDateValue(field, date, xr, collector, ctx);
    }

    private static void ConvertDateField(FieldPrintDate field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx, FieldKind rj)
    {
        DateTime date = ((Document)field.End.Document).BuiltInDocumentProperties.LastPrinted;
        ConvertDateValue(field, date, xr, collector, ctx);
    }

    private static void ConvertDateField(FieldSaveDate field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx, FieldKind rj)
    {
        DateTime date = ((Document)field.End.Document).BuiltInDocumentProperties.LastSavedTime;
        ConvertDateValue(field, date, xr, collector, ctx);
    }

    /// <summary>
    /// A field without a separator throws ArgumentException, since the result runs are read from
    /// after it. A label holding the date, formatted with a resource pattern, is prepended, and
    /// each run up to the end is converted into that label; any non-run node throws
    /// InvalidOperationException.
    /// </summary>
    private static void ConvertDateValue(Field field, DateTime date, Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        if (field.Separator == null)
        {
            throw new ArgumentException(
                string.Format(StringResolver.bsm(-1069173795), field.Type.ToString(), field.GetFieldCode(false)), StringResolver.bsm(-1069173916));
        }

        LabelElement label = xr.PrependElement(new LabelElement(date.ToString(StringResolver.bsm(-1069173903))));
        Node np = field.Separator.NextSibling;

        while ((np != null) && (np != field.End))
        {
            if (np.NodeType != NodeType.Run)
            {
                throw new InvalidOperationException(
                    string.Format(StringResolver.bsm(-1069173999), np.NodeType, field.Type.ToString(), field.GetFieldCode(false)));
            }

            // ConvertRuns returns the next node to visit, which is what moves the loop forward.
            np = RunConverter.ConvertRuns((Run)np, label, collector, ctx);
        }
    }

    private static void ConvertPageField(Field field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        string fieldCode = field.GetFieldCode(false);
        // Accepts only FieldPage and FieldNumPages; anything else throws ArgumentException.
        if (!(field is FieldPage) && !(field is FieldNumPages))
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069174096), fieldCode), StringResolver.bsm(-1069173287));
        }

        // Marker elements, each carrying one declaration, bracket the output in this order: open
        // marker, field code, separator marker, converted result runs, close marker.
        TextElement2 open = new TextElement2();
        open.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(StringResolver.bsm(-1069173290), StringResolver.bsm(-1069171708))));
        xr.PrependElement(open);
        TextElement2 code = new TextElement2();
        // The code element's declaration value is the field code without its result, put through a
        // resource format pattern.
        code.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(StringResolver.bsm(-1069173256), string.Format(StringResolver.bsm(-1069173373), fieldCode))));
        xr.PrependElement(code);
        TextElement2 separator = new TextElement2();
        separator.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(StringResolver.bsm(-1069173345), StringResolver.bsm(-1069171708))));
        xr.PrependElement(separator);

        // Any non-run node between the separator and the end throws InvalidOperationException
        // naming the field code and node type.
        for (Node np = field.Separator.NextSibling; (np != null) && (np != field.End);)
        {
            if (np.NodeType != NodeType.Run)
            {
                throw new InvalidOperationException(
                    string.Format(StringResolver.bsm(-1069173339), fieldCode, np.NodeType));
            }

            np = RunConverter.ConvertRuns((Run)np, xr, collector, ctx);
        }

        // The close marker goes last, after every result run has been prepended.
        TextElement2 close = new TextElement2();
        close.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(StringResolver.bsm(-1069173606), StringResolver.bsm(-1069171708))));
        xr.PrependElement(close);
    }

    private static void ConvertPageRef(FieldPageRef field, Element3 aru, DeclarationCollection collector, CssStylesheet ctx)
    {
        // Inside an existing ButtonElement2 only the display text is added, so no button is nested
        // in another.
        if (aru is ButtonElement2)
        {
            aru.PrependElement(new TextElement2(field.DisplayResult));

            return;
        }

        // Otherwise a First-type button, labeled with the resource prefix plus the bookmark name,
        // holds the display text.
        ButtonElement2 kz = aru.PrependElement(new ButtonElement2());

        kz.ButtonType(AttributeValueKind.First);

        kz.Label(string.Concat(StringResolver.bsm(-1069086803), field.BookmarkName));

        kz.Append(field.DisplayResult);
    }

    /// <summary>
    /// Throws ArgumentException without a separator; the returned first result node is null when
    /// nothing follows the separator.
    /// </summary>
    private static Node GetTocContentStart(FieldToc field)
    {
        if (field.Separator == null)
        {
            throw new ArgumentException(StringResolver.bsm(-1069173586));
        }

        return field.Separator.NextSibling;
    }

    /// <summary>
    /// Converts the first form field found inside the field; the kind parameter decides only what
    /// happens afterwards.
    /// </summary>
    private static Node ConvertFormText(FieldFormText field, Element3 xr, FieldKind collector)
    {
        FormField formField = FindFormField(field);

        // With no form field, a Single field is skipped to the node after its end, and any other
        // kind throws NotImplementedException.
        if (formField == null)
        {
            if (collector == FieldKind.Single)
            {
                return field.End.NextSibling;
            }

            throw new NotImplementedException(
                string.Format(StringResolver.bsm(-1069173751), field.GetFieldCode(false), collector));
        }

        CellFormat input = new CellFormat(formField.Result);

        input.Format(formField.Name);

        input.Hidden(!formField.Enabled);

        // A zero MaxLength sets nothing; a nonzero one is passed to Height as a ushort.
        if (formField.MaxLength != 0)
        {
            input.Height((ushort)formField.MaxLength);
        }

        // Regular and Calculated both become Text, and Date and CurrentDate both become Date; any
        // other input type throws with its name and numeric value.
        switch (formField.TextInputType)
        {
            case TextFormFieldType.Regular:
            case TextFormFieldType.Calculated:
                input.Kind(CellFormat.FieldKind.Text);
                break;
            case TextFormFieldType.Number:
                input.Kind(CellFormat.FieldKind.Number);
                break;
            case TextFormFieldType.Date:
            case TextFormFieldType.CurrentDate:
                input.Kind(CellFormat.FieldKind.Date);
                break;
            case TextFormFieldType.CurrentTime:
                input.Kind(CellFormat.FieldKind.Time);
                break;
            default:
                throw new InvalidOperationException(
                    string.Format(StringResolver.bsm(-1069172784), formField.TextInputType, (int)formField.TextInputType));
        }

        xr.PrependElement(input.ToCellValue());

        // A Single field returns the node after its end; otherwise the field is registered under
        // the container's id and null is returned, leaving ContinueField to skip to the end in
        // later paragraphs.
        if (collector == FieldKind.Single)
        {
            return field.End.NextSibling;
        }

        RegisterField(((NodeWrapper)xr).As().GetId(), field);

        return null;
    }

    private static void ConvertCheckBox(FieldFormCheckBox field, Element3 xr)
    {
        FormField formField = FindFormField(field);

        // When no form field is found, nothing is emitted.
        if (formField == null)
        {
            return;
        }

        CheckBoxBuilder input = new CheckBoxBuilder(formField.Checked);

        input.SetDisabled(!formField.Enabled);

        // The name is set only when it is not blank.
        if (!StringHelpers.IsBlank(formField.Name))
        {
            input.SetName(formField.Name);
        }

        xr.PrependElement(input.Build());
    }

    private static void ConvertDropDown(FieldFormDropDown field, Element3 xr)
    {
        FormField formField = FindFormField(field);

        if (formField == null)
        {
            return;
        }

        DropDownBuilder input = new DropDownBuilder(formField.Name);

        DropDownItemCollection col = formField.DropDownItems;

        for (int i = 0; i < col.Count; ++i)
        {
            string item = col[i];

            // The item string is passed twice; an entry is selected when its index equals
            // DropDownSelectedIndex, and every entry is marked disabled when the form field is
            // disabled. With items A and B and a selected index of 1, only B is selected.
            input.AddEntry((i == formField.DropDownSelectedIndex), !formField.Enabled, item, item);
        }

        xr.PrependElement(input.ToNode());
    }

    private static void ConvertMacroButton(FieldMacroButton field, Element3 xr)
    {
        // Null or empty display text emits no button.
        if (string.IsNullOrEmpty(field.DisplayText))
        {
            return;
        }

        ButtonElement button = new ButtonElement();

        // The control name comes from a fixed resource, the value from the macro name, and the
        // visible text from the display text.
        button.SetControlName(StringResolver.bsm(-1069172804));

        button.SetControlValue(field.MacroName);

        button.Append(field.DisplayText);

        xr.PrependElement(button);
    }

    /// <summary>
    /// Scans only siblings of the start, stopping at the first FieldEnd of any field, at the
    /// field's own end or at the end of the parent, and returns the first FormField seen or null.
    /// </summary>
    private static FormField FindFormField(Field field)
    {
        for (Node child = field.Start.NextSibling;
            (child != null) && (child.NodeType != NodeType.FieldEnd) && (child != field.End);
            child = child.NextSibling)
        {
            if (child.NodeType == NodeType.FormField)
            {
                return (FormField)child;
            }
        }

        return null;
    }

    private static void ConvertFileName(FieldFileName field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        if (field == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069172926), StringResolver.bsm(-1069186044));
        }

        // Result nodes between the separator and the end go through the general node processor
        // into the container.
        Node child = field.Separator.NextSibling;

        while ((child != null) && (child != field.End))
        {
            child = NodeCollectionProcessor.ProcessNode(child, xr, collector, ctx);
        }
    }

    private static void ConvertCitation(FieldCitation field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        // The phrase is prepended even when there is no separator, which leaves it empty.
        PhraseElement part = xr.PrependElement(new PhraseElement());

        Node child = field.Separator != null ? field.Separator.NextSibling : null;

        while ((child != null) && (child != field.End))
        {
            child = NodeCollectionProcessor.ProcessNode(child, part, collector, ctx);
        }
    }

    private static Node ConvertBibliography(FieldBibliography field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx,
        FieldKind rj)
    {
        // Requires a separator, else throws ArgumentException naming both types.
        if (field.Separator == null)
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069172897), typeof(FieldBibliography).Name,
                typeof(FieldSeparator).Name));
        }

        // A Splitted field has no result in this paragraph, so it is only registered and null is
        // returned; ContinueField converts the content later.
        if (rj == FieldKind.Splitted)
        {
            RegisterField(((NodeWrapper)xr).As().GetId(), field);

            return null;
        }

        // Content up to the end, or to the paragraph's last node, goes straight into the
        // container.
        ProcessUntil(field.Separator.NextSibling, field.End,
            xr, collector, ctx);

        if (rj == FieldKind.Single)
        {
            return field.End.NextSibling;
        }

        // Mixed and cross-paragraph kinds keep the field open for the following paragraphs.
        RegisterField(((NodeWrapper)xr).As().GetId(), field);

        return null;
    }

    private static void ConvertGenericField(Field field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        Node ejv;

        // Content starts after the separator, or after the start when the field has no separator.
        if (field.Separator != null)
        {
            ejv = field.Separator.NextSibling;
        }
        else
        {
            ejv = field.Start.NextSibling;
        }

        if (ejv == null) return;

        // A FieldEnd right away means an empty result; page fields are left unconverted.
        if (ejv.NodeType == NodeType.FieldEnd) return;

        if (field.Type == FieldType.FieldPage) return;

        Node child = ejv;

        // Stops at the first FieldEnd of any kind, which may be the end of a nested field rather
        // than this one.
        while ((child != null) && (child.NodeType != NodeType.FieldEnd))
        {
            child = NodeCollectionProcessor.ProcessNode(child, xr, collector, ctx);
        }
    }

    private static Node ConvertHyperlink(FieldHyperlink field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx,
        FieldKind rj)
    {
        if (field.Separator == null)
        {
            throw new ArgumentException(string.Format(
                StringResolver.bsm(-1069172897),
                typeof(FieldHyperlink).Name, typeof(FieldSeparator).Name));
        }

        // As with bibliography fields, a Splitted field is registered without output, and
        // ContinueField builds the link later.
        if (rj == FieldKind.Splitted)
        {
            RegisterField(((NodeWrapper)xr).As().GetId(), field);

            return null;
        }

        ButtonElement2 kz = CreateLink(field);

        xr.PrependElement(kz);

        // The result is converted into the link, so the visible text becomes the link's content.
        ProcessUntil(field.Separator.NextSibling, field.End,
            kz, collector, ctx);

        if (rj == FieldKind.Single)
        {
            return field.End.NextSibling;
        }

        RegisterField(((NodeWrapper)xr).As().GetId(), field);

        return null;
    }

    /// <summary>
    /// Prefers Address; otherwise uses the resource prefix plus SubAddress with every '#' replaced
    /// by '_', so "a#b" gives the prefix plus "a_b". OpenInNewWindow picks Second, otherwise First.
    /// </summary>
    private static ButtonElement2 CreateLink(FieldHyperlink field)
    {
        string address;
        if (field.Address != null)
        {
            address = field.Address;
        }
        else
        {
            address = string.Concat(StringResolver.bsm(-1069086803), field.SubAddress.Replace('#', '_'));
        }

        ButtonElement2 chu = new ButtonElement2();

        chu.Label(address);

        chu.ButtonType(field.OpenInNewWindow ? AttributeValueKind.Second : AttributeValueKind.First);

        return chu;
    }

    private static Node ConvertRef(FieldRef field, Element3 xr, DeclarationCollection collector, CssStylesheet ctx,
        FieldKind rj)
    {
        if (field.Separator == null)
        {
            throw new ArgumentException(string.Format(
                StringResolver.bsm(-1069172897),
                typeof(FieldRef).Name, typeof(FieldSeparator).Name));
        }

        if (rj == FieldKind.Splitted)
        {
            RegisterField(((NodeWrapper)xr).As().GetId(), field);

            return null;
        }

        // Emits an open marker, then a code element with the full field code, using the same
        // declaration names as ConvertPageField, before the anchor button.
        StyleEntries.GetOrCreateEntries(xr.PrependElement(new TextElement2()), null, ctx)
            .Add(new CssDeclaration2(StringResolver.bsm(-1069173290), StringResolver.bsm(-1069171708)));
        StyleEntries.GetOrCreateEntries(xr.PrependElement(new TextElement2()), null, ctx)
            .Add(new CssDeclaration2(StringResolver.bsm(-1069173256), field.GetFieldCode()));

        ButtonElement2 kz = xr.PrependElement(new ButtonElement2());

        kz.Label(string.Concat(StringResolver.bsm(-1069086803), field.BookmarkName));

        // The anchor gets one resource declaration plus black color.
        DeclarationCollection akm = StyleEntries.GetOrCreateEntries(kz, null, ctx);

        akm.Add(new CssDeclaration2(StringResolver.bsm(-1069171595), StringResolver.bsm(-1069171708)));
        akm.Add(new ColorValue(Color.Black));

        ProcessUntil(field.Separator.NextSibling, field.End,
           kz, collector, ctx);

        // Only a closed Single field gets the separator marker, added inside the button after its
        // content.
        if (rj == FieldKind.Single)
        {
            StyleEntries.GetOrCreateEntries(kz.AddChild(new TextElement2()), null, ctx)
                .Add(new CssDeclaration2(StringResolver.bsm(-1069173345), StringResolver.bsm(-1069171708)));

            return field.End.NextSibling;
        }

        RegisterField(((NodeWrapper)xr).As().GetId(), field);

        return null;
    }

    /// <summary>
    /// Throws ArgumentNullException on a null start. Walks siblings through the node processor
    /// until the given end, and returns the end node itself when reached, or null when the siblings
    /// run out first.
    /// </summary>
    private static Node ProcessUntil(Node aro, FieldEnd field,
        Element3 xr, DeclarationCollection collector, CssStylesheet ctx)
    {
        if (aro == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069172947));
        }

        Node child = aro;

        while ((child != null) && (child != field))
        {
            child = NodeCollectionProcessor.ProcessNode(child, xr, collector, ctx);
        }

        return child;
    }

    /// <summary>
    /// Result of GetFieldKind describing where a field's start, separator and end sit relative to
    /// each other.
    /// </summary>
    internal enum FieldKind : byte
    {
        Single,
        Splitted,
        Mixed,
        DifferentPara,
        DifferentSections
    }
}
