/*
 * Adds OCR text to document pages. A caller-supplied callback turns a bitmap into an hOCR string,
 * and each word node it lists becomes a text fragment placed over the matching page area.
 * ProcessDocument walks the pages: it first wraps content whose first operator is not a GSave,
 * then either renders the whole page to one bitmap or OCRs each placed image, and finally wraps
 * the collected text operators in invisible rendering mode. AddOcrTextFragments does the XML
 * parsing and the coordinate mapping, and extractHocr calls whichever of the two callbacks the
 * constructor stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed class HocrTextLayer
{
    /// <summary>
    /// Exactly one of the two callbacks is set, by whichever constructor ran. Both constructors
    /// reject null, and extractHocr relies on this.
    /// </summary>
    private readonly Document.CallBackGetHocr _callback;
    private readonly Document.CallBackGetHocrWithPage _callbackWithPage;

    internal HocrTextLayer(Document.CallBackGetHocr callback)
    {
        if (callback == null)
        {
            throw new ArgumentException(StringTable2.eqpa(734349925));
        }

        _callback = callback;
    }

    internal HocrTextLayer(Document.CallBackGetHocrWithPage callback)
    {
        if (callback == null)
        {
            throw new ArgumentException(StringTable2.eqpa(734349925));
        }

        _callbackWithPage = callback;
    }

    private static double[] getBoundingBox(string[] _ar)
    {
        double[] boundingBox = new double[4];
        for (int i = 0; i <= 3; i++)
        {
            boundingBox[i] = Convert.ToDouble(_ar[i + 1]);
        }

        return boundingBox;
    }

    internal static void AddOcrTextFragments(string hocr, Rectangle pageRectangle, System.Drawing.Image imagePage, Page page, TextBuilder textBuilder, float rotation)
    {
        if (string.IsNullOrEmpty(hocr))
        {
            return;
        }

        // A pattern from the string table is removed from the markup before it is loaded as XML.
        hocr = RegexManager.gzvx(StringTable2.eqpa(734349851)).Replace(hocr, string.Empty);

        pac hocrDocument = new pac();
        hocrDocument.LoadXml(hocr);

        XmlNamespaceManager nsmgr = new XmlNamespaceManager(hocrDocument.NameTable);
        nsmgr.AddNamespace(StringTable2.eqpa(734852734), StringTable2.eqpa(734825370));
        // The namespaced query runs first. If it finds nothing, a second query runs without the
        // namespace manager.
        XmlNodeList list = hocrDocument.SelectNodes(StringTable2.eqpa(734349873), nsmgr);
        if (list == null || list.Count == 0)
        {
            list = hocrDocument.SelectNodes(StringTable2.eqpa(734350293));
        }

        // This is paired with the edwv call in the finally block, so the pair stays balanced even
        // when a fragment throws.
        textBuilder.hata().cyup().edwu();
        try
        {
            textBuilder.hatc().Add(new GSave());
            foreach (XmlNode node in list)
            {
                // Nodes without text would produce empty fragments, so they are skipped before
                // their box is read.
                if (node.InnerText == string.Empty)
                {
                    continue;
                }

                double[] boundingBox = getBoundingBox(node.Attributes[StringTable2.eqpa(734841325)].Value.Split(new char[] { ' ', ';' }));
                DraneZo.Text.TextFragment fragment = new DraneZo.Text.TextFragment(node.InnerText);
                fragment.TextState.ForegroundColor = DraneZo.Color.Red;
                fragment.TextState.StrokingColor = DraneZo.Color.Red;
                Rectangle pageRectangleWithRotation = page.RotationMatrix.Transform(pageRectangle);
                // Page units per image pixel. For example, a 600 by 800 rotated area and a 1200 by
                // 1600 bitmap give 0.5 in each direction.
                double pageUnitWidth = pageRectangleWithRotation.Width / imagePage.Width;
                double pageUnitHeight = pageRectangleWithRotation.Height / imagePage.Height;
                // Image y grows downward, so y values are subtracted from URY. With LLX 0, URY 800
                // and a scale of 0.5, the box 100 200 300 240 maps to LLX 50, LLY 680, URX 150 and
                // URY 700.
                var rectangle = new Rectangle(pageRectangleWithRotation.LLX + boundingBox[0] * pageUnitWidth, pageRectangleWithRotation.URY - boundingBox[3] * pageUnitHeight, pageRectangleWithRotation.LLX + boundingBox[2] * pageUnitWidth, pageRectangleWithRotation.URY - boundingBox[1] * pageUnitHeight, true);

                fragment.TextState.FontSize = Convert.ToInt32(fragment.TextState.__nc2f0f65d658261372fcbc862(node.InnerText, rectangle));
                fragment.Position = new DraneZo.Text.Position(rectangle.LLX, rectangle.LLY);
                textBuilder.AppendText(fragment);
            }

            textBuilder.hatc().Add(new GRestore());
        }
        finally
        {
            textBuilder.hata().cyup().edwv();
        }
    }

    internal static void WrapWithInvisibleText(OperatorCollection operators, Page page)
    {
        List<Operator> wrappedOperators = new List<Operator>();
        wrappedOperators.Add(Operator.gyva(new SaveGraphicsState()));
        wrappedOperators.Add(Operator.gyva(new who(TextRenderingMode.Invisible)));
        wrappedOperators.AddRange(operators.__n1076cac388af0b8aceb6a353());
        wrappedOperators.Add(Operator.gyva(new RestoreGraphicsState()));
        page.gzkg().bcnz(wrappedOperators);
        page.gzkg().bcoe();
    }

    public bool ProcessDocument(Document document, bool checkImages)
    {
        foreach (Page page in document.Pages)
        {
            if (page == null)
            {
                continue;
            }

            if (page.Contents.Count != 0)
            {
                // DraneZo operator collections are indexed from 1, so this reads the first
                // operator. If the page does not already open with a save, its whole content is
                // wrapped in one, so the appended OCR operators start from the default graphics
                // state.
                const int shiftTotextOperatorToAddGSaveOne = 1;
                var originalPageOpsWithoutGSavePart = page.Contents[shiftTotextOperatorToAddGSaveOne];
                if (!(originalPageOpsWithoutGSavePart is GSave))
                {
                    page.gzkg().bcoa(new GSave());
                    page.gzkg().bcnz(new GRestore());
                }

                // This new collection, not page.Contents, receives the text that tb builds. It is
                // wrapped as invisible text and handed to the page at the end.
                using (OperatorCollection originalPageOps = new OperatorCollection(page.Resources.gzxq(), (IDocumentNode)null))
                {
                    TextBuilder tb = new TextBuilder(page, originalPageOps);
                    ImagePlacementAbsorber imageAbsorb = new ImagePlacementAbsorber();
                    page.Accept(imageAbsorb);
                    if (imageAbsorb.ImagePlacements.Count == 0)
                    {
                        // A page with content but no placed images stops the whole walk and
                        // returns false. Earlier pages keep their changes, and this page keeps any
                        // GSave wrapper added above.
                        return false;
                    }

                    // checking images in document
                    bool hasWords = false;
                    // A single image whose hbzg() result has a marker, reports IsReady or has a
                    // parent is enough to set hasWords.
                    foreach (var image in imageAbsorb.ImagePlacements)
                    {
                        var img = image.Image.hbzg();
                        if (img.GetMarker() != null
                            || img.IsReady() || img.GetParent() != null)
                        {
                            hasWords = true;
                            break;
                        }
                    }

                    // selecting algorithm
                    if (checkImages && hasWords)
                    {
                        // On this path one render and one callback call cover the whole page. The
                        // else branch calls the callback once for each image placement.
                        AddOCRTextByOCRHandler(originalPageOps, page, tb);
                    }
                    else
                    {
                        AddOCRTextByImagePlacement(originalPageOps, page, tb, imageAbsorb);
                    }

                    WrapWithInvisibleText(originalPageOps, page);
                }
            }
        }

        return true;
    }

    private void AddOCRTextByOCRHandler(OperatorCollection operators, Page page, TextBuilder textBuilder)
    {
        var device = new BmpDevice();
        using (RenderContext2 context = device.gvim(page))
        {
            using (System.Drawing.Bitmap image2 = context.__n409b659ba2eaf17c085ef435().__n89875bac1b8e7a75e282c144())
            {
                var hocrString2 = extractHocr(image2, page);
                // The boxes from the whole-page bitmap are mapped onto the rectangle from
                // page.gzjp(), with a rotation of zero.
                var rect2 = page.gzjp();
                AddOcrTextFragments(hocrString2, rect2, image2, page, textBuilder, 0);
            }
        }
    }

    private void AddOCRTextByImagePlacement(OperatorCollection operators, Page page, TextBuilder textBuilder, ImagePlacementAbsorber absorber)
    {
        foreach (var imagePlacement in absorber.ImagePlacements)
        {
            using (MemoryStream memoryImage = new MemoryStream())
            {
                // Each placement is saved to memory and decoded as a Bitmap, so its boxes are in
                // that image's own pixels and are mapped onto the placement's rectangle.
                imagePlacement.Save(memoryImage);
                using (System.Drawing.Bitmap imageOcr = new System.Drawing.Bitmap(memoryImage))
                {
                    AddOcrTextFragments(extractHocr(imageOcr, page), imagePlacement.Rectangle, imageOcr, page, textBuilder, imagePlacement.Rotation);
                }
            }
        }
    }

    private string extractHocr(System.Drawing.Bitmap image, Page page)
    {
        string hocrString;
        // _callback is used when it is set; otherwise the page-aware callback also receives the
        // page.
        if (_callback != null)
        {
            hocrString = _callback(image);
        }
        else
        {
            hocrString = _callbackWithPage(image, page);
        }

        return hocrString;
    }
}
