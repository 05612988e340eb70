/*
 * Builds interactive elements while a text block is laid out. RenderElement reads each element's
 * attributes and either starts a new current element (dlzh, kind in dlzk) or reuses the one with
 * the same name. It fills that element with collected text and registers it with efcf(). Positions
 * come from the running pen, dikl and dikk.cryi(), in thousandths. Kinds 212 and 214 lay out their
 * content in a local frame. Kind 207 switches on text capture (dlzi), so OnBlockStart and
 * OnTextRun write into the buffer dlzj instead of rendering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
sealed partial class TextBlockRenderer : TextBlockBase
{
    public TextBlockRenderer(bty owner,List<Command> commands, bool flag):
        base(owner, commands, flag)
    {
        // The buffer collects text only while dlzi is set. FO_LEADER serves as the "no current
        // element" kind throughout.
        dlzj = new StringBuilder();
        dlzk = ElementKind2.FO_LEADER;
    }

    public override string GetElementName()
    {
        return StringTable.aavq(244294103);
    }

    /// <summary>
    /// Combines the pen position with optional offsets, all in thousandths. For example, dikl 72000
    /// plus an offset of 500 gives x = 72.5. The values are unboxed as int, so any other boxed type
    /// throws.
    /// </summary>
    private PointF GetPosition(ElementAttributes attributes)
    {
        float offsetX = 0, offsetY = 0;

        if (attributes.fgud(AttributeKeys.esxp))
            offsetX = (int)attributes.fguc(AttributeKeys.esxp) / 1000F;
        if (attributes.fgud(AttributeKeys.esxt))
            offsetY = (int)attributes.fguc(AttributeKeys.esxt) / 1000F;

        return new PointF(dikl / 1000F + offsetX, dikk.cryi() / 1000F + offsetY);
    }

    private static SizeF GetSize(ElementAttributes attributes)
    {
        // Width and height are unboxed as int and divided by 1000. For example, 15000 becomes 15.
        return new SizeF((int)attributes.fguc(AttributeKeys.esym) / 1000f, (int)attributes.fguc(AttributeKeys.esyn) / 1000F);
    }

    private ImageSource2 GetImage(ElementAttributes attributes)
    {
        // An image is built only when barcode data is present, using the size attribute. Otherwise
        // the element gets null.
        if (attributes.fgud(AttributeKeys.eswz))
        {
            BarcodeData data = (BarcodeData)attributes.fguc(AttributeKeys.eswz);
            int size = (int)attributes.fguc(AttributeKeys.esxa);
            return auqk.bntl(data, size, data.altd()).ednu();
        }

        return null;
    }

    private void CreateElement(ElementKind2 kind, PointF position, SizeF size, ImageSource2 image, string name, float centerY)
    {
        // The kind is recorded before the switch, so it changes even when no element is produced.
        dlzk = kind;

        // All kinds except PR_ROLE and PR_RETRIEVE_CLASS_NAME are centred vertically on centerY.
        // For example, centerY 20 and height 10 give y = 15.
        if (kind != ElementKind2.PR_ROLE && kind != ElementKind2.PR_RETRIEVE_CLASS_NAME)
        {
            position = new PointF(position.X, centerY - size.Height / 2);
        }

        switch (kind)
        {
            case ElementKind2.PR_RETRIEVE_CLASS_NAME:
            {
                ShapeElement shape = new ShapeElement(position, name, size, false);
                shape.azdi(image);
                    dlzh = shape;
                    break;
                }

            case ElementKind2.PR_ROLE:
            {
                // A zero-height role field produces no element.
                if (size.Height == 0)
                {
                    dlzh = null;
                }
                else
                {
                    FormField field = new FormField(position, name, size);
                    // The new field's doaj() entry gets a fixed pair of string-table values before
                    // any image is attached.
                    field.doaj().dvsc(StringTable.aavq(244264033), StringTable.aavq(243331260));
                    if (image != null)
                    {
                        field.fluu(image);
                    }
                    dlzh = field;
                }
                break;
            }

            case ElementKind2.PR_RETRIEVE_POSITION:
                {
                    PositionElement positionElement = new PositionElement(position, name, 10);
                    dlzh = positionElement;
                    break;
                }
                case ElementKind2.PR_RICHNESS:
                {
                    RichTextElement richText = new RichTextElement(position, name, new List<string>(), 0);
                    richText.ejpb(image);
                    richText.ejph(size);
                    dlzh = richText;
                    break;
                }
                case ElementKind2.PR_RETRIEVE_POSITION_WITHIN_TABLE:
                {
                    TableElement table = new TableElement(position, name, 10);
                    dlzh = table;
                    break;
                }
                case ElementKind2.FO_LEADER:
                {
                    dlzh = null;
                    break;
                }
                // PR_RIGHT, like any unlisted kind, leaves dlzh as it was.
                case ElementKind2.PR_RIGHT:
                    break;
            }
        // Whatever element is current after the switch is handed to efcf() through byfn.
        if (dlzh!=null)
            efcf().byfn(dlzh);
    }

    /// <summary>
    /// Concatenates only TextRun entries and skips other run types; an empty list gives an empty
    /// string.
    /// </summary>
    private static string CollectText(List<low> runs)
    {

        StringBuilder text = new StringBuilder();

        foreach (low run in runs)
        {
            TextRun textRun = run as TextRun;
            if (textRun == null)
            {
                continue;
            }
            text.Append(textRun.__n078e74160cf04b34ec4ce791());
        }
        return text.ToString();
    }

    private static bool IsSelected(ElementAttributes attributes)
    {
        // True only when the esyp attribute is present and equals PR_MARGIN_LEFT.
        if (attributes.fgud(AttributeKeys.esyp))
        {
            return (ElementKind2)attributes.fguc(AttributeKeys.esyp) == ElementKind2.PR_MARGIN_LEFT;
        }

        return false;
    }

    protected override void OnBlockStart(BlockInfo info)
    {
        // During capture, each block after the first marks the current ShapeElement through
        // azdq(true) and starts a new line in the buffer. The first block adds no leading newline.
        if (dlzi && dlzj.Length != 0)
        {
            (dlzh as ShapeElement).azdq(true);
            dlzj.Append('\n');
        }
        base.OnBlockStart(info);
    }

    protected override void OnTextRun(TextRun run)
    {
        // While capturing, run text goes into the buffer instead of being rendered by the base
        // class.
        if (dlzi)
        {
            dlzj.Append(run.__n078e74160cf04b34ec4ce791());
        }
        else
        {
            base.OnTextRun(run);
        }
    }

    protected override void RenderElement(ElementAttributes attributes)
    {RichTextElement richText = default;ElementKind2 kind = default,currentKind = default;string name, text;

        // Element bounds in units of 1/1000, taken from the pen position and the attribute's two
        // extents.
        RectangleF bounds = new RectangleF(dikl / 1000F, dikk.cryi() / 1000F, attributes.fgtd() / 1000F, attributes.__n3174dc091a81f94133e85d79() / 1000F);

        vim transform = new vim();
        // The bounds pass through a vim built with fkxt(0, diiy() / 1000) before centerY is taken
        // from them.
        transform.fkxt(0, attributes.diiy() / 1000F);
        bounds = transform.fkxr(bounds);

        // Vertical midpoint of the transformed bounds. For example, top 10 and height 4 give 12.
        float centerY = bounds.Top + bounds.Height / 2;

        name = efci(attributes);

        // efcd is paired with efce in the finally block, so efce runs on every exit, including the
        // early returns and exceptions.
        efcd(name, bounds);
        try
        {
            if (attributes.fgud(AttributeKeys.esyk))
            {
                kind = (ElementKind2)attributes.fguc(AttributeKeys.esyk);

                // FO_LEADER clears the current element. PR_RULE_THICKNESS leaves it untouched.
                if (kind == ElementKind2.FO_LEADER)
                {
                    dlzh = null;
                    dlzk = kind;
                }
                else if(kind!=ElementKind2.PR_RULE_THICKNESS)
                {
                    // A new element is created only when none is current or the current one has a
                    // different name. Consecutive attributes with the same name therefore keep
                    // filling one element, which is why doag stores the name.
                    if (dlzh == null || !(dlzh.doaf() == name))
                    {
                        CreateElement(kind, GetPosition(attributes), GetSize(attributes), GetImage(attributes), efcj(attributes), centerY);
                        if(dlzh!=null)
                        dlzh.doag(name);
                    }
                }
            }
            if (attributes.fgud(AttributeKeys.esyo))
            {
                currentKind = (ElementKind2)attributes.fguc(AttributeKeys.esyo);

                switch (currentKind)
                {
                    case ElementKind2.PR_MARGIN_LEFT:
                        {
                            // The text's meaning depends on the current element's kind, not on the
                            // attribute itself.
                            currentKind = dlzk;

                            switch (currentKind)
                            {
                                case ElementKind2.PR_RICHNESS:
                                    {
                                        richText = dlzh as RichTextElement;
                                        if (richText != null)
                                        {
                                            if (richText.ejpc() == null)
                                            {
                                                richText.ejpd(new List<string>());
                                            }
                                            text = CollectText(attributes.emdr);
                                            // One string-table value is stored as an empty option
                                            // rather than as its literal text.
                                            if (StringTable.aavq(244264054).Equals(text))
                                            {
                                                text = string.Empty;
                                            }
                                            richText.ejpc().Add(text);

                                            if (IsSelected(attributes))
                                            {
                                                // The option just added becomes selected. For
                                                // example, the third option gives index 2.
                                                richText.ejpf(richText.ejpc().Count - 1);
                                            }
                                        }

                                        break;
                                    }
                                    case ElementKind2.PR_ROLE:
                                    {
                                        FormField field = dlzh as FormField;
                                        if (field != null)
                                        {
                                            field.flus(CollectText(attributes.emdr));
                                        }
                                        break;
                                    }
                                    case ElementKind2.PR_RETRIEVE_POSITION_WITHIN_TABLE:
                                    {
                                        TableElement table = dlzh as TableElement;
                                        if (table != null)
                                        {
                                            table.diic(CollectText(attributes.emdr));
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                    }
                }

            // Selection applies only to position and table elements; other kinds ignore it.
            if (IsSelected(attributes))
            {
                currentKind = dlzk;
                switch (currentKind)
                {
                    case ElementKind2.PR_RETRIEVE_POSITION:
                        {
                            PositionElement positionElement = dlzh as PositionElement;
                            if (positionElement != null)
                            {
                                positionElement.ajln(true);
                            }
                            break;
                        }
                    case ElementKind2.PR_RETRIEVE_POSITION_WITHIN_TABLE:
                        {
                            TableElement table = dlzh as TableElement;
                            if (table != null)
                            {
                                table.ajln(true);
                            }
                            break;
                        }
                }
            }

            if (attributes.fgud(AttributeKeys.esyk))
            {
                // For these two kind values, the element's content is laid out with the pen moved
                // to a local origin. The element takes efcf() through diie, the pen is restored,
                // and dikl advances past the element's width. The element then goes to
                // efcf().byfp, and the current element is reset.
                if ((int)attributes.fguc(AttributeKeys.esyk) == 214 || (int)attributes.fguc(AttributeKeys.esyk) == 212)
                {
                    if (dlzh != null)
                    {
                        __n7f2f3491227d68ea7d18013d();
                        // cryk before and cryl after, like the two paired calls around them,
                        // bracket the nested render.
                        dikk.cryk();
                        int savedX = dikl;
                        dikl = 0;
                        dikk.cryj(0);
                        base.RenderElement(attributes);
                        if (dlzh != null)
                        {
                            dlzh.diie(efcf());
                        }
                        __nbca4987d2a110f80f92add16();
                        dikk.cryl();
                        // For example, savedX 5000 and width 2000 leave dikl at 7000.
                        dikl = savedX + attributes.fgtd();
                        if (dlzh != null)
                        {
                            efcf().byfp(dlzh.diid());
                        }
                        dlzh = null;
                        dlzk = ElementKind2.FO_LEADER;
                        // Returning here skips the final base render, which has already run for
                        // this element.
                        return;
                    }
                }
            }

            if (attributes.fgud(AttributeKeys.esyk) && (int)attributes.fguc(AttributeKeys.esyk) == 207)
            {
                // Capture is on only while the base renders this element's content. The collected
                // text then goes to the ShapeElement through azde.
                dlzi = true;
                base.RenderElement(attributes);
                dlzi = false;
                ShapeElement shape = dlzh as ShapeElement;
                if (shape != null)
                {
                    shape.azde(dlzj.ToString());
                }
                // The buffer is emptied so the next captured element starts clean.
                dlzj.Length = 0;
                dlzh = null;
                dlzk = ElementKind2.FO_LEADER;
                return;
            }
            base.RenderElement(attributes);
        }
        finally
        {
            efce();
        }
    }
}
