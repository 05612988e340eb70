/*
 * Writes an XML conversion report for a document and brings the document's trailer Zoom value down
 * to the target format. The options overload copies the image-stream mode flag. Only for
 * PdfFormat.v_2_0, it first runs the encryption check, strips entries from the fonts on every page
 * and clears signature data, and then it calls the writer overload. That overload writes the
 * report header and then lowers the Zoom value one tenth at a time, writing one child element per
 * step and running a new handler for each. It ends by storing the target value, updating the form
 * and closing the writer, so nothing may write to that writer afterwards.
 */
using System;
using DraneZo;
using DraneZo.Annotations;

internal sealed class ConversionReportWriter : IFormatConverter
{
    /// <summary>
    /// Stays false unless the options overload sets it at the start; each step handler in the loop
    /// receives it through SetCollecting.
    /// </summary>
    private bool isAsyncImageStreamsConversionMode = false;

    public bool Initialize(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool alternateSource, DraneZo.ConvertErrorAction errorAction)
    {
        // Every later trailer, font cache and AcroForm access goes through this one host.
        IAnnotationHost pdfinternal = document.rawDocument.__nc050ee848fb59bfe60683147().__n0cc8d59cfc24865b943fd857();
        // This root element and the element opened below are both left open here and are closed
        // only at the end, after the step loop has written its children into the inner one.
        writer.WriteStartElement(StringDecoder2.GetString(1581103371));
        writer.WriteAttributeString(StringDecoder2.GetString(1580722739), StringDecoder2.GetString(1581103386));
        writer.WriteAttributeString(StringDecoder2.GetString(1581103404), (alternateSource ? StringDecoder2.GetString(1581103420) : StringDecoder2.GetString(1581103480)));
        writer.WriteElementString(StringDecoder2.GetString(1581236023), StringDecoder2.GetString(1580670058));
        writer.WriteElementString(StringDecoder2.GetString(1580572469), StringDecoder2.GetString(1581103567));
        // The time is local and uses the current culture's default format.
        writer.WriteElementString(StringDecoder2.GetString(1580676530), DateTime.Now.ToString());
        writer.WriteStartElement(StringDecoder2.GetString(1580459718));
        writer.WriteAttributeString(StringDecoder2.GetString(1581236023), pdfinternal.Trailer().Zoom().ToString(StringDecoder2.GetString(1581157889)));
        writer.WriteAttributeString(StringDecoder2.GetString(1580722739), GetFileName(document));
        writer.WriteAttributeString(StringDecoder2.GetString(1580717382), pdfinternal.FontCache().__ncb23ac2ea1a944ea435979dd().ToString());
        // The target is read before the loop reassigns format, so it stays fixed while the loop
        // runs.
        double pageFormat = PdfUtility.GetVersionNumber(format);
        // The Zoom value is scaled to whole tenths, and Convert.ToInt32 rounds to the nearest
        // integer. This keeps a product such as 1.7 * 10 that is slightly off in floating point at
        // exactly 17.
        double pageCount = System.Convert.ToInt32(pdfinternal.Trailer().Zoom() * 10d);

        // Example: with Zoom 1.7 (17) and a target of 14, the loop runs for 17, 16 and 15. It
        // writes attribute pairs 1.7/1.6, 1.6/1.5 and 1.5/1.4. When the value is already at or
        // below the target, no step runs.
        while (pageCount > pageFormat)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1581103480));
            writer.WriteAttributeString(StringDecoder2.GetString(1581096575), (pageCount / 10d).ToString(StringDecoder2.GetString(1581157889)));
            writer.WriteAttributeString(StringDecoder2.GetString(1581096560), ((pageCount - 1d) / 10d).ToString(StringDecoder2.GetString(1581157889)));
            // The format for this step comes from the current upper value, not from the target.
            format = PdfUtility.FromVersionNumber(pageCount);

            // A new handler is created for each step and shares the same writer and document.
            DocumentEncryptor converter = PdfObjectFactory.CreateVersionHandler(format);
            converter.SetCollecting(isAsyncImageStreamsConversionMode);
            converter.Initialize(writer, format, document, alternateSource, errorAction);

            writer.WriteEndElement();
            // Each pass lowers the value by one tenth toward the fixed target, which ends the
            // loop.
            pageCount--;
        }

        // This runs whether or not any step ran, so the trailer always ends up at the target
        // value.
        pdfinternal.Trailer().__n5b9a3e97c8fa8ddaa4bebf20(pageFormat / 10d);

        // This reads Zoom after it was set above, and the invariant culture makes the decimal
        // separator a period whatever the thread culture is.
        pdfinternal.AcroForm().SetDefinition(new PathReference(pdfinternal.Trailer().Zoom().ToString(StringDecoder2.GetString(1581157889), System.Globalization.CultureInfo.InvariantCulture.NumberFormat)));

        // The ContainsKey guard means removal is only tried when the key is there.
        if (pdfinternal.AcroForm().__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1581096459)))
            pdfinternal.AcroForm().__na9da9eac0c02df734c1add76().RemoveChild(StringDecoder2.GetString(1581096459));

        // This closes the inner element and then the root opened at the start.
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.Close();

        return true;
    }
    /// <summary>
    /// The flag is copied before anything else so it is in place for the delegated call.
    /// CheckEncryption runs first, so if it throws, no page or signature has been changed yet. The
    /// writer, document and alternate-source flag are handed on by position.
    /// </summary>
    public bool Initialize(PdfFormatConversionOptions options)
    {
        isAsyncImageStreamsConversionMode = options.IsAsyncImageStreamsConversionMode;
        if (options.Format == PdfFormat.v_2_0)
        {
            CheckEncryption(options.hkhj());
            foreach (Page page in options.hkhj().Pages)
                RemoveFontEntries(page);
            ProcessSignatureFields(options.hkhj());
            RemoveSignatureReference(options.hkhj());
        }
        return Initialize(options.hkhi(), options.Format, options.hkhj(), options.hkhk(), options.ErrorAction);
    }

    /// <summary>
    /// Searching with an empty string and false walks every text state on the page. Each segment's
    /// font is checked against three wrapper types in turn, and each branch removes a dictionary
    /// key from the wrapped object only when that object is an AnnotationWrapper2 and holds the
    /// key. It then resets that object's format or text run to null.
    /// </summary>
    private void RemoveFontEntries(DraneZo.Page page)
    {
        var extractor = new TextExtractor(page, page.Resources, page.Contents);
        foreach (QueryState state in extractor.SearchText(string.Empty, false))
        {
            for (int i = 0; i < state.Items.Length; i++)
            {
                TextSegment3 segment = state.Items[i];
                IFontHost font = segment.GetGraphicsState().gdtx();
                if (font is PdfFontWrapper)
                {
                    if ((((PdfFontWrapper)font).__nd86d8eada2174952ac675c12() != null) && (((PdfFontWrapper)font).__nd86d8eada2174952ac675c12() is AnnotationWrapper2))
                    {
                        if (((AnnotationWrapper2)((PdfFontWrapper)font).__nd86d8eada2174952ac675c12()).GetDictionary().ContainsKey(StringDecoder2.GetString(1581146954)))
                        {
                            ((AnnotationWrapper2)((PdfFontWrapper)font).__nd86d8eada2174952ac675c12()).GetDictionary().RemoveChild(StringDecoder2.GetString(1581146954));
                            ((PdfFontWrapper)font).__nd86d8eada2174952ac675c12().SetFormat(null);
                        }
                    }
                }
                if (font is GlyphUsageTracker)
                {
                    if ((((GlyphUsageTracker)font).GetFont().__nd86d8eada2174952ac675c12() != null) && (((GlyphUsageTracker)font).GetFont().__nd86d8eada2174952ac675c12() is AnnotationWrapper2))
                    {
                        if (((AnnotationWrapper2)((GlyphUsageTracker)font).GetFont().__nd86d8eada2174952ac675c12()).GetDictionary().ContainsKey(StringDecoder2.GetString(1581146954)))
                        {
                            ((AnnotationWrapper2)((GlyphUsageTracker)font).GetFont().__nd86d8eada2174952ac675c12()).GetDictionary().RemoveChild(StringDecoder2.GetString(1581146954));
                            ((GlyphUsageTracker)font).GetFont().__nd86d8eada2174952ac675c12().SetFormat(null);
                        }
                    }
                }
                // This branch checks a different key than the two above and resets the text run
                // rather than the format.
                if (font is TextMeasurer7)
                {
                    if ((((TextMeasurer7)font).__nd86d8eada2174952ac675c12() != null) && (((TextMeasurer7)font).__nd86d8eada2174952ac675c12() is AnnotationWrapper2))
                    {
                        if (((AnnotationWrapper2)((TextMeasurer7)font).__nd86d8eada2174952ac675c12()).GetDictionary().ContainsKey(StringDecoder2.GetString(1581149274)))
                        {
                            ((AnnotationWrapper2)((TextMeasurer7)font).__nd86d8eada2174952ac675c12()).GetDictionary().RemoveChild(StringDecoder2.GetString(1581149274));
                            ((TextMeasurer7)font).__nd86d8eada2174952ac675c12().SetTextRun(null);
                        }
                    }
                }
                // The same key is also removed from the segment's own map.
                if (((INamedValueMap)segment.blul).ContainsKey(StringDecoder2.GetString(1580206002)))
                    ((INamedValueMap)segment.blul).RemoveChild(StringDecoder2.GetString(1580206002));
            }
            // This runs once per text state, but the guard turns every run after the first removal
            // into a no-op.
            if (((INamedValueMap)page.Resources.hknx()).ContainsKey(StringDecoder2.GetString(1580206002)))
                ((INamedValueMap)page.Resources.hknx()).RemoveChild(StringDecoder2.GetString(1580206002));
        }
    }

    /// <summary>
    /// Searches the form for signature fields.
    /// </summary>
    private void ProcessSignatureFields(DraneZo.Document document)
    {
        // This ends up holding the last signature field seen.
        DraneZo.Forms.SignatureField i_signatureField = null;
        foreach (DraneZo.Annotations.WidgetAnnotation item in document.Form)
        {
            DraneZo.Forms.SignatureField signatureField = item as DraneZo.Forms.SignatureField;
            if (signatureField == null)
                continue;

            i_signatureField = signatureField;

            // Fields without a signature are skipped. Every signature, of any type, still goes
            // through the reference check below, and only PKCS1 and PKCS7 ones also get hhzr
            // called first.
            if (i_signatureField.Signature != null)
            {
                DraneZo.Forms.Signature tmpSign = i_signatureField.Signature;
                if (tmpSign is DraneZo.Forms.PKCS1 || tmpSign is DraneZo.Forms.PKCS7)
                    tmpSign.hhzr();
                RemoveSignatureReference(tmpSign);
            }
        }
    }

    /// <summary>
    /// Does nothing when hhzj returns null. Otherwise hhzr is called once for each dictionary whose
    /// contents match, so it can run more than once for one signature.
    /// </summary>
    private void RemoveSignatureReference(DraneZo.Forms.Signature signature)
    {
        if (signature.hhzj() != null)
        {
            foreach (SignatureDictionary dictionary in signature.hhzj())
            {
                if (dictionary.GetContents().ToString() == StringDecoder2.GetString(1581096474))
                    signature.hhzr();
            }
        }
    }

    /// <summary>
    /// This overload is picked for a Document argument. It works on the AcroForm's previous map and
    /// only removes the key when that map exists and holds it.
    /// </summary>
    private void RemoveSignatureReference(DraneZo.Document document)
    {
        if (document.rawDocument.AcroForm().GetPrevious() != null)
        {
            if (document.rawDocument.AcroForm().GetPrevious().ContainsKey(StringDecoder2.GetString(1581096474)))
            {
                document.rawDocument.AcroForm().GetPrevious().RemoveChild(StringDecoder2.GetString(1581096474));
            }
        }
    }

    /// <summary>
    /// Unencrypted documents pass without checks. Three tests can throw DeprecatedFeatureException:
    /// a value under the first key below 5 (4 throws, 5 passes), a value under the second key other
    /// than 6, or an RC4 algorithm of either key length.
    /// </summary>
    private void CheckEncryption(DraneZo.Document document)
    {
        if (!document.IsEncrypted)
            return;
        if (document.rawDocument.AcroForm().__ndbfec7568912066a204e11eb().ContainsKey(StringDecoder2.GetString(1580565914)) && (document.rawDocument.AcroForm().__ndbfec7568912066a204e11eb()[StringDecoder2.GetString(1580565914)] as NumericValue4).IntValue() < 5)
            throw new DeprecatedFeatureException(StringDecoder2.GetString(1581096492));
        if (document.rawDocument.AcroForm().__ndbfec7568912066a204e11eb().ContainsKey(StringDecoder2.GetString(1580666656)) && (document.rawDocument.AcroForm().__ndbfec7568912066a204e11eb()[StringDecoder2.GetString(1580666656)] as NumericValue4).IntValue() != 6)
            throw new DeprecatedFeatureException(StringDecoder2.GetString(1581096603));
        CryptoAlgorithm cryptoAlgorithm = document.rawDocument.AcroForm().GetInnerValue().__ncb330346b86b8b5f2a235229();
        if (cryptoAlgorithm == CryptoAlgorithm.RC4x40 || cryptoAlgorithm == CryptoAlgorithm.RC4x128)
            throw new DeprecatedFeatureException(StringDecoder2.GetString(1581095174));
    }

    /// <summary>
    /// Returns an empty string for a null or empty name, and otherwise only the last path part, so
    /// "dir/report.pdf" gives "report.pdf".
    /// </summary>
    private string GetFileName(DraneZo.Document document)
    {
        if (string.IsNullOrEmpty(document.FileName))
            return string.Empty;
        return System.IO.Path.GetFileName(document.FileName);
    }
}
