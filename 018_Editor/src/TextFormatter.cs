/*
 * Walks the paragraphs or portions of presentation text and hands each one to a helper that writes
 * it into the given element and stylesheet. Paragraphs are split by effective bullet type: plain
 * ones go to ParagraphCssExporter, and bulleted ones go to ParagraphHelpers.avu, which receives
 * the shared enumerator. Portions are filtered through PortionConverter and routed by whether
 * their effective format carries a click hyperlink.
 */
using System;
using System.Collections;
using Aspose.Slides;

/// <summary>
/// Applies the formatting of presentation text to the output element and stylesheet.
/// </summary>
internal static class TextFormatter
{
    internal static void ApplyToParagraphs(IParagraphCollection paragraphs, Element3 element, CssStylesheet stylesheet)
    {
        if (ValueValidator2.IsNull((object)paragraphs))
        {
            throw new ArgumentNullException(
                StringResolver.bsm(-1069180929),
                string.Format(StringResolver.bsm(-1069179805), StringResolver.bsm(-1069179855), StringResolver.bsm(-1069180940)));
        }

        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181052), StringResolver.bsm(-1069181779));
        }

        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181039), StringResolver.bsm(-1069181854));
        }

        // An empty collection does nothing, and it is checked only after all three arguments pass
        // validation.
        if (paragraphs.Count == 0)
        {
            return;
        }

        IEnumerator enumerator = paragraphs.AsIEnumerable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            IParagraph paragraph = (IParagraph)enumerator.Current;
            // Null entries in the collection are skipped without error.
            if (paragraph != null)
            {
                bool done;
                do
                {
                    // A paragraph whose effective bullet type sorts below BulletType.Symbol is
                    // exported on its own, and the break goes back to the outer MoveNext.
                    if (paragraph.ParagraphFormat.GetEffective().Bullet.Type < BulletType.Symbol)
                    {
                        ParagraphCssExporter.ExportParagraph(paragraph, element, stylesheet);
                        break;
                    }

                    // avu gets the same enumerator as this loop, so when it returns false the loop
                    // rereads Current and runs the bullet test again on that paragraph instead of
                    // calling MoveNext; a null Current ends the inner loop.
                    done = ParagraphHelpers.avu(enumerator, element, stylesheet);
                    if (!done)
                    {
                        paragraph = (IParagraph)enumerator.Current;
                        done = paragraph == null;
                    }
                }
                while (!done);
            }
        }
    }

    internal static void ApplyToPortions(IPortionCollection portions, Element3 element, CssStylesheet stylesheet)
    {
        if (ValueValidator2.IsNull((object)portions))
        {
            throw new ArgumentNullException(
                StringResolver.bsm(-1069181010),
                string.Format(StringResolver.bsm(-1069179805), StringResolver.bsm(-1069180997), StringResolver.bsm(-1069181109)));
        }

        if (element == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181115), StringResolver.bsm(-1069181779));
        }

        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181102), StringResolver.bsm(-1069181854));
        }

        // When CheckPortions returns false, no portion is written at all.
        if (!PortionConverter.CheckPortions(portions, element))
        {
            return;
        }

        IEnumerator enumerator = portions.AsIEnumerable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Entries that AsNonEmptyPortion turns into null are skipped.
            IPortion portion = PortionConverter.AsNonEmptyPortion(enumerator.Current, element);
            if (portion != null)
            {
                IPortionFormatEffectiveData format = portion.PortionFormat.GetEffective();
                if (format.HyperlinkClick != null)
                {
                    PortionConverter.ApplyHyperlinkFormat(portion, format, element, stylesheet);
                }
                else
                {
                    PortionConverter.ApplyFormatting(portion, format, element, stylesheet);
                }
            }
        }
    }
}
