/*
 * Turns an input stream in one of several formats into an HtmlCssDocument with one "main"
 * stylesheet. The entry points check their options, build library load options and read a Document
 * through one of two FromStream overloads, both of which cut unlicensed documents to two pages.
 * XPS is first saved as PDF in memory and sent down the PDF path. Export then runs through
 * FromStreamCore, or through the same steps inlined in the Markdown and text loaders: update
 * layout, set UTF-8 and the title, add author metadata, merge with pagination or export each
 * section, and finally release per-document converter state.
 */
using System;
using System.IO;
using System.Text;
using ZenbeMex;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Textual;
using GalnoRas.Editor.Options;

internal static class DocumentLoader
{
    /// <summary>
    /// One shared style block, selector p with text-decoration none, which ExtractModeStyles adds
    /// to every stylesheet it is given.
    /// </summary>
    private static readonly StyleBlock P = new StyleBlock(SelectorGroup.FromSimple(new LiteralValue("p")), new DeclarationCollection(TextDecoration.None));

    /// <summary>
    /// Checks run in this order: a readable stream, non-null options, a known format, then options
    /// that fit the format. Each failure throws before the Document is built.
    /// </summary>
    internal static HtmlCssDocument LoadWithEditOptions(Stream stream, string password, IEditOptions options)
    {
        StreamUtilities.ValidateReadable(stream, false);

        if (options == null)
        {
            throw new ArgumentNullException("options", "Options cannot be null");
        }

        // Null and empty passwords both count as not supplied.
        bool passwordWasSupplied = !string.IsNullOrEmpty(password);

        // Some data loads correctly even if auto-detected format is incorrect
        // Explicitly define file format to prevent conversion errors
        long pos = stream.CanSeek ? stream.Position : 0;
        FileFormatInfo format = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
        // Format detection may move the stream, so a seekable stream is put back at its saved
        // position and the Document constructor reads from the same start. A non-seekable stream
        // keeps pos 0 and skips this step.
        if (stream.CanSeek && stream.Position != pos)
        {
            stream.Position = pos;
        }

        if (format.LoadFormat == LoadFormat.Unknown)
        {
            throw new InvalidFormatException("Unknown document format.");
        }

        // Markdown and Mobi input reject WordProcessingEditOptions. In the message, {2} is the
        // format, {1} the rejected type and {0} the suggested one.
        if (format.LoadFormat == LoadFormat.Markdown && options is WordProcessingEditOptions)
        {
            throw new InvalidFormatException(
                string.Format(
                    "To load {2} documents with options of type {1} use {0}",
                    "HtmlEditOptions",
                    typeof(WordProcessingEditOptions),
                    LoadFormat.Markdown.ToString()));
        }

        if (format.LoadFormat == LoadFormat.Mobi && options is WordProcessingEditOptions)
        {
            throw new InvalidFormatException(
                string.Format(
                    "To load {2} documents with options of type {1} use {0}",
                    "HtmlEditOptions",
                    typeof(WordProcessingEditOptions),
                    LoadFormat.Mobi.ToString()));
        }

        // MobiEditOptions fit only Mobi or Azw3 input, so any other detected format paired with
        // them throws here, and the message names Mobi.
        if (format.LoadFormat != LoadFormat.Mobi && format.LoadFormat != LoadFormat.Azw3 && options is MobiEditOptions)
        {
            throw new InvalidFormatException(
                                   string.Format(
                                       "To load {2} documents with options of type {1} use {0}",
                                       "Editor.Mobi",
                                       typeof(MobiEditOptions),
                                       LoadFormat.Mobi.ToString()));
        }

        // WordProcessingEditOptions are used as they are, MobiEditOptions are converted by
        // ToWordProcessingOptions, and any other type throws ArgumentException. The
        // password-required check belongs to the first branch, so it runs only when
        // WordProcessingEditOptions were passed.
        WordProcessingEditOptions currentOptions = options as WordProcessingEditOptions;
        if (currentOptions == null)
        {
            MobiEditOptions mobiOptions = options as MobiEditOptions;
            if (options is MobiEditOptions)
            {
                currentOptions = mobiOptions.ToWordProcessingOptions();
            }
            else
            {
                throw new ArgumentException(
                    string.Format(
                        "Unknown options type '{0}'. Word processing editable document cannot be created.",
                        options.GetType().FullName),
                    "options");
            }
        }
        else if (format.IsEncrypted && !passwordWasSupplied)
        {
            throw new PasswordRequiredException(
                "Document is secured with a password. Use 'password' argument to supply decryption password.");
        }

        // The detected format is set explicitly. The password is passed only for an encrypted
        // file, so a password given for a plain file is ignored.
        ZenbeMex.Loading.LoadOptions loadOptions = new ZenbeMex.Loading.LoadOptions();
        loadOptions.LoadFormat = format.LoadFormat;
        if (format.IsEncrypted)
        {
            loadOptions.Password = password;
        }

        // The license state is read once here and handed to FromStream, which uses it both to
        // configure loading and to decide whether to trim.
        return FromStreamCore(FromStream(stream, loadOptions, LicenseLoader2.IsLicensed()), currentOptions);
    }

    /// <summary>
    /// Only image skipping and the page range come from the caller's options: Pages.Start.Key
    /// becomes the first page index and Pages.Start.Value the page count. The export itself uses
    /// new WordProcessingEditOptions built from isPdfImageMode.
    /// </summary>
    internal static HtmlCssDocument LoadFixedLayoutDocument(Stream stream, string password, FixedLayoutEditOptionsBase options, bool isPdfImageMode)
    {
        if (options == null)
        {
            throw new ArgumentNullException("options", "Options cannot be null");
        }

        ZenbeMex.Loading.PdfLoadOptions loadOptions = new ZenbeMex.Loading.PdfLoadOptions();
        // The password is set only when it is non-empty, and the PDF FromStream relies on that to
        // tell a missing password from a wrong one.
        if (!string.IsNullOrEmpty(password))
        {
            loadOptions.Password = password;
        }

        loadOptions.SkipPdfImages = options.SkipImages;
        loadOptions.PageIndex = options.Pages.Start.Key;
        loadOptions.PageCount = options.Pages.Start.Value;

        Document document = FromStream(stream, loadOptions);

        WordProcessingEditOptions wpOptions = new WordProcessingEditOptions(isPdfImageMode);
        return FromStreamCore(document, wpOptions);
    }

    internal static HtmlCssDocument LoadXpsDocument(Stream stream, XpsEditOptions options)
    {
        // The XPS reader gets default load options; the XpsEditOptions are used only in the later
        // PDF step.
        DraneZo.XpsLoadOptions xpsLoadOptions = new DraneZo.XpsLoadOptions();

        // Load XPS document
        DraneZo.Document xpsDocument = PdfDocumentLoader.LoadWithOptions(stream, xpsLoadOptions, true, string.Empty);

        // Save it to PDF
        MemoryStream pdfStream = new MemoryStream();
        xpsDocument.Save(pdfStream, DraneZo.SaveFormat.Pdf);
        // Rewinding to 0 lets the PDF reader start at the first byte that Save wrote. A null
        // password and isPdfImageMode false are passed on.
        pdfStream.Position = 0;

        return LoadFixedLayoutDocument(pdfStream, null, options, false);
    }

    /// <summary>
    /// Accepts only Markdown input. Link-only images may be replaced with data supplied through
    /// options.Options(). The document is then exported like the non-paginated path of
    /// FromStreamCore, but without ExtractModeStyles, language handling or input-control handling.
    /// </summary>
    internal static HtmlCssDocument LoadWithLinkedImages(Stream stream, EditOptionsHolder options)
    {
        StreamUtilities.ValidateReadable(stream, false);

        if (options == null)
        {
            throw new ArgumentNullException("options", "Options cannot be null");
        }

        // Some data loads correctly even if auto-detected format is incorrect
        // Explicitly define file format to prevent conversion errors
        long pos = stream.CanSeek ? stream.Position : 0;
        FileFormatInfo format = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
        if (stream.CanSeek && stream.Position != pos)
        {
            stream.Position = pos;
        }

        if (format.LoadFormat != LoadFormat.Markdown || options == null)
        {
            throw new InvalidFormatException(
                string.Format(
                    "To load {2} documents with options of type {1} use {0}",
                    "Editor.File",
                    typeof(EditOptionsHolder),
                    LoadFormat.Markdown.ToString()));
        }

        ZenbeMex.Loading.LoadOptions loadOptions = new ZenbeMex.Loading.LoadOptions(format.LoadFormat, null, null);
        Document document = FromStream(stream, loadOptions, LicenseLoader2.IsLicensed());

        // Load image data
        if (options.Options() != null)
        {
            foreach (ZenbeMex.Drawing.Shape shape in document.GetChildNodes(NodeType.Shape, true))
            {
                // Images that are already embedded are skipped; only link-only ones are offered to
                // the handler.
                if (!shape.ImageData.IsLinkOnly)
                {
                    continue;
                }

                string imageFileName = shape.ImageData.SourceFullName;
                ImageResource resource = new ImageResource();
                resource.SetName(imageFileName);
                Uri uri;
                // The flag is true only for an absolute URI whose scheme is file or http. A
                // relative name such as "img/a.png" gives false, and so does an https address,
                // since only file and http are compared.
                resource.SetFlag(
                    Uri.TryCreate(imageFileName, UriKind.Absolute, out uri) &&
                    (uri.Scheme.Equals(Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase) ||
                     uri.Scheme.Equals(Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)));

                // When the handler supplies the image, its bytes are embedded, the source name is
                // cleared and the shape is named after the file, so "img/logo.png" gives the name
                // "logo".
                if (options.Options().ProcessImage(resource) == ImageMatchResult.UserProvided)
                {
                    shape.ImageData.ImageBytes = resource.GetData();
                    shape.ImageData.SourceFullName = string.Empty;
                    shape.Name = Path.GetFileNameWithoutExtension(imageFileName);
                }
            }
        }

        // Lists, page layout and table layout are updated before export, as FromStreamCore does.
        document.UpdateListLabels();
        document.UpdatePageLayout();
        document.UpdateTableLayout();

        HtmlCssDocument doc = new HtmlCssDocument();
        doc.GetElementFactory().SetEncoding(Encoding.UTF8);

        CssStylesheet stylesheet = new CssStylesheet("main");
        doc.GetSheets().Add(stylesheet);
        doc.GetElementFactory().SetTitle(document.BuiltInDocumentProperties.Title);
        ExtractDocumentProperties(document, doc);

        // Every section element goes inside this container, which carries the class body.
        FragmentElement container = doc.GetStyleFactory().PrependElement(new FragmentElement());
        container.GetAttributes().Add(new CssClassList("body", false));
        ExportSections(document, container, stylesheet);
        ReleaseState(doc, stylesheet);
        return doc;
    }

    /// <summary>
    /// Maps TextEditOptions onto text load options. Encoding falls back to UTF-8 when it is unset.
    /// An enum value that none of the switches names leaves the loader's own default in place.
    /// </summary>
    internal static HtmlCssDocument LoadPlainTextDocument(Stream stream, TextEditOptions options)
    {
        StreamUtilities.ValidateReadable(stream, false);

        if (options == null)
        {
            throw new ArgumentNullException("options", "Options cannot be null");
        }

        ZenbeMex.Loading.TxtLoadOptions loadOptions = new ZenbeMex.Loading.TxtLoadOptions();
        loadOptions.LoadFormat = LoadFormat.Text;

        if (options.Encoding != null)
        {
            loadOptions.Encoding = options.Encoding;
        }
        else
        {
            loadOptions.Encoding = Encoding.UTF8;
        }

        loadOptions.DetectNumberingWithWhitespaces = options.RecognizeLists;

        switch (options.LeadingSpaces)
        {
            case TextLeadingSpacesOptions.ConvertToIndent:
                loadOptions.LeadingSpacesOptions = ZenbeMex.Loading.TxtLeadingSpacesOptions.ConvertToIndent;
                break;
            case TextLeadingSpacesOptions.Trim:
                loadOptions.LeadingSpacesOptions = ZenbeMex.Loading.TxtLeadingSpacesOptions.Trim;
                break;
            case TextLeadingSpacesOptions.Preserve:
                loadOptions.LeadingSpacesOptions = ZenbeMex.Loading.TxtLeadingSpacesOptions.Preserve;
                break;
            default:
                break;
        }

        switch (options.TrailingSpaces)
        {
            case TextTrailingSpacesOptions.Trim:
                loadOptions.TrailingSpacesOptions = ZenbeMex.Loading.TxtTrailingSpacesOptions.Trim;
                break;
            case TextTrailingSpacesOptions.Preserve:
                loadOptions.TrailingSpacesOptions = ZenbeMex.Loading.TxtTrailingSpacesOptions.Preserve;
                break;
            default:
                break;
        }

        switch (options.Direction)
        {
            case GalnoRas.Editor.Options.TextDirection.LeftToRight:
                loadOptions.DocumentDirection = ZenbeMex.Loading.DocumentDirection.LeftToRight;
                break;
            case GalnoRas.Editor.Options.TextDirection.RightToLeft:
                loadOptions.DocumentDirection = ZenbeMex.Loading.DocumentDirection.RightToLeft;
                break;
            case GalnoRas.Editor.Options.TextDirection.Auto:
                loadOptions.DocumentDirection = ZenbeMex.Loading.DocumentDirection.Auto;
                break;
            default:
                break;
        }

        Document document = FromStream(stream, loadOptions, LicenseLoader2.IsLicensed());
        // Only list labels are updated here; unlike the other loaders, page and table layout are
        // not.
        document.UpdateListLabels();

        HtmlCssDocument doc = new HtmlCssDocument();
        doc.GetElementFactory().SetEncoding(Encoding.UTF8);

        CssStylesheet stylesheet = new CssStylesheet("main");
        doc.GetSheets().Add(stylesheet);
        doc.GetElementFactory().SetTitle(document.BuiltInDocumentProperties.Title);
        ExtractDocumentProperties(document, doc);

        FragmentElement container = doc.GetStyleFactory().PrependElement(new FragmentElement());
        container.GetAttributes().Add(new CssClassList("body", false));

        // With pagination, the merger imports the whole document and language information is
        // always off. Only list and name state are released here, so footnote and comment cleanup
        // runs only in the section path.
        if (options.EnablePagination)
        {
            DocumentMerger<WbrElement, LineBreak>.Create(document, stylesheet).Import(doc, false);
            ReleaseState(doc);
        }
        else
        {
            ExportSections(document, container, stylesheet);
            ReleaseState(doc, stylesheet);
        }

        return doc;
    }

    /// <summary>
    /// Load options are configured for the license state before the Document is built. The
    /// library's IncorrectPasswordException is rethrown as the editor's own type, with the same
    /// message that is used for a missing password.
    /// </summary>
    private static ZenbeMex.Document FromStream(Stream stream, ZenbeMex.Loading.LoadOptions loadOptions, bool isLicensed)
    {
        ServiceInvoker.ConfigureLoadOptions(loadOptions, isLicensed);
        ZenbeMex.Document documentInMemory;
        try
        {
            documentInMemory = new Document(stream, loadOptions);
        }
        catch (ZenbeMex.IncorrectPasswordException)
        {
            throw new GalnoRas.Editor.IncorrectPasswordException("Document is secured with a password. Use 'password' argument to supply decryption password.");
        }

        // Unlicensed documents longer than two pages are cut to two: a 5-page file yields 2 pages,
        // while a 2-page file is returned as it is.
        ZenbeMex.Document document = !isLicensed && documentInMemory.PageCount > 2 ? DocumentPageTrimmer.TrimToPageCount(documentInMemory, 2) : documentInMemory;
        return document;
    }

    private static void ExtractDocumentProperties(Document documentInMemory, HtmlCssDocument doc)
    {
        // A blank author adds no meta element.
        if (!StringHelpers.IsBlank(documentInMemory.BuiltInDocumentProperties.Author))
        {
            MetaElement2 metaTag = new MetaElement2();
            metaTag.SetName("Author");
            metaTag.SetContent(documentInMemory.BuiltInDocumentProperties.Author);
            doc.GetElementFactory().PrependElement(metaTag);
        }
    }

    private static void ExtractModeStyles(Document document, CssStylesheet stylesheet, WordProcessingEditOptions options)
    {
        // P is added before the extraction check, so even NotExtract gets the p rule.
        stylesheet.Add(P);
        if (options.FontExtraction == FontExtractionOptions.NotExtract)
        {
            return;
        }

        FontExtractor extractor = new FontExtractor();
        extractor.Extract(document, options.FontExtraction, stylesheet, options.ExtractOnlyUsedFont);
    }

    /// <summary>
    /// Full release for the section export path: list state, footnote rules, comment state and
    /// generated names, in this order.
    /// </summary>
    private static void ReleaseState(HtmlCssDocument document, CssStylesheet stylesheet)
    {
        ListConverter.ReleaseState(document);
        FootnoteConverter.TryRemoveNoteRules(document, stylesheet);
        CommentConverter.ReleaseCommentState(document, stylesheet);
        NameGenerator.Release(document);
    }

    /// <summary>
    /// Short release used after pagination: only list state and generated names.
    /// </summary>
    private static void ReleaseState(HtmlCssDocument document)
    {
        ListConverter.ReleaseState(document);
        NameGenerator.Release(document);
    }

    private static void ExtractCustomProperty(HtmlCssDocument document, string className)
    {
        foreach (NodeWrapper node in document.GetStyleFactory().GetDescendants())
        {
            HtmlNode tag = node as HtmlNode;
            if (tag == null)
            {
                continue;
            }

            // A tag qualifies only when its category has the FormAssociated flag set, and such
            // tags get className as their class value.
            if ((tag.GetCategory() & ElementCategory.FormAssociated) == ElementCategory.FormAssociated)
            {
                tag.GetAttributes().GetClassAttribute().SetValue(className);
            }
        }
    }

    private static void ExportSections(Document document, FragmentElement container, CssStylesheet stylesheet)
    {
        SectionCollection sections = document.Sections;
        for (int i = 0; i < sections.Count; i++)
        {
            Section section = sections[i];
            Body body = section.Body;
            FragmentElement sectionElement = container.PrependElement(new FragmentElement());
            string sectionName = string.Concat("section", (i + 1).ToString());
            sectionElement.GetAttributes().GetClassAttribute().SetValue(sectionName);

            PageRule2 pageRule = new PageRule2(
                new PageRule2.PageSelectorList(new PageRule2.PageSelector(sectionName)),
                CreatePageDeclarations(section.PageSetup));
            stylesheet.Add(pageRule);
            stylesheet.Add(new StyleBlock(SelectorParser.Parse(string.Concat(".", sectionName)), new DeclarationCollection(PageValue.FromKeyword(sectionName))));

            HeaderImageInserter.InsertHeaderImages(section, i, (Element3)sectionElement, stylesheet);
            HeaderFooterSynchronizer.CopyHeader(section, i, sectionElement, stylesheet);
            SectionColumns.ApplyColumns(section, sectionElement, stylesheet);
            NodeCollectionProcessor.ProcessNodes(body.GetChildNodes(NodeType.Any, false), sectionElement, stylesheet);
            // The footer copy is given the section index i as its second argument, as the header
            // calls above are.
            HeaderFooterSynchronizer.CopyFooter(section, i, sectionElement, stylesheet);
        }
    }

    private static DeclarationCollection CreatePageDeclarations(PageSetup pageSetup)
    {
        DeclarationCollection declarations = new DeclarationCollection();
        // A single margin shorthand is used only when all four margins are close to the top
        // margin. For example, 72, 72, 72, 72 gives one 72pt margin, while a 36pt bottom margin
        // gives four separate declarations.
        if (MathHelper.AreClose(pageSetup.TopMargin, pageSetup.BottomMargin)
            && MathHelper.AreClose(pageSetup.TopMargin, pageSetup.LeftMargin)
            && MathHelper.AreClose(pageSetup.TopMargin, pageSetup.RightMargin))
        {
            declarations.Add(MarginStyle.FromLength(Length.FromValueWithUnit(pageSetup.TopMargin, Length.Unit.Point)));
        }
        else
        {
            declarations.Add(MarginTop.FromLength(Length.FromValueWithUnit(pageSetup.TopMargin, Length.Unit.Point)));
            declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(pageSetup.RightMargin, Length.Unit.Point)));
            declarations.Add(MarginBottomValue.FromLength(Length.FromValueWithUnit(pageSetup.BottomMargin, Length.Unit.Point)));
            declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(pageSetup.LeftMargin, Length.Unit.Point)));
        }

        // The page size always follows, width then height, in points.
        declarations.Add(PageRule2.PageSize.Create(
            Length.FromValueWithUnit(pageSetup.PageWidth, Length.Unit.Point),
            Length.FromValueWithUnit(pageSetup.PageHeight, Length.Unit.Point)));
        return declarations;
    }

    /// <summary>
    /// Shared export for the option-driven loaders, and both arguments must be non-null. Layout is
    /// updated first, then the stylesheet gets P and any extracted fonts before content is added.
    /// </summary>
    private static HtmlCssDocument FromStreamCore(ZenbeMex.Document documentInMemory, WordProcessingEditOptions options)
    {
        if (documentInMemory == null)
        {
            throw new ArgumentNullException("documentInMemory", "Cannot initialize from null 'Document'");
        }

        if (options == null)
        {
            throw new ArgumentNullException("options", "Options cannot be null");
        }

        documentInMemory.UpdateListLabels();
        documentInMemory.UpdatePageLayout();
        documentInMemory.UpdateTableLayout();

        HtmlCssDocument doc = new HtmlCssDocument();
        doc.GetElementFactory().SetEncoding(Encoding.UTF8);

        CssStylesheet stylesheet = new CssStylesheet("main");
        doc.GetSheets().Add(stylesheet);

        doc.GetElementFactory().SetTitle(documentInMemory.BuiltInDocumentProperties.Title);
        ExtractDocumentProperties(documentInMemory, doc);

        ExtractModeStyles(documentInMemory, stylesheet, options);

        // With pagination, the merger imports the content, honouring EnableLanguageInformation,
        // and a pagination.css text resource is added. Otherwise the sections are exported into a
        // body container.
        if (options.EnablePagination)
        {
            DocumentMerger<WbrElement, LineBreak>.Create(documentInMemory, stylesheet).Import(doc, options.EnableLanguageInformation);
            ReleaseState(doc);
            doc.GetTextResources().Add(new CssText("pagination.css", ResourceStrings.GetMessage(), Encoding.UTF8));
        }
        else
        {
            FragmentElement container = doc.GetStyleFactory().PrependElement(new FragmentElement());
            container.GetAttributes().Add(new CssClassList("body", false));

            if (options.EnableLanguageInformation && documentInMemory.Styles.DefaultFont.LocaleId != 0x400)
            {
                container.GetAttributes().AddOrReplace(new Language(documentInMemory.Styles.DefaultFont.LocaleId));
            }

            ExportSections(documentInMemory, container, stylesheet);
            ReleaseState(doc, stylesheet);
        }

        // This runs after export so that it covers every node added by either path; null leaves
        // class attributes untouched.
        if (options.InputControlsClassName != null)
        {
            ExtractCustomProperty(doc, options.InputControlsClassName);
        }

        return doc;
    }

    /// <summary>
    /// Builds an empty Document, configured with true, and lets the PDF reader plugin fill it.
    /// </summary>
    private static ZenbeMex.Document FromStream(Stream stream, ZenbeMex.Loading.PdfLoadOptions loadOptions)
    {
        ZenbeMex.Document documentInMemory = new ZenbeMex.Document();
        ServiceInvoker.ConfigureDocument(documentInMemory, true);
        ZenbeMex.Pdf2Word.PdfDocumentReaderPlugin reader = new ZenbeMex.Pdf2Word.PdfDocumentReaderPlugin();
        try
        {
            reader.Read(stream, loadOptions, documentInMemory);
        }
        catch (ZenbeMex.Pdf2Word.Import.Decryption.PasswordProtectedFileException)
        {
            // A protection error is split by the password that was sent: none or empty gives
            // PasswordRequiredException, anything else gives IncorrectPasswordException.
            if (string.IsNullOrEmpty(loadOptions.Password))
            {
                throw new PasswordRequiredException("The PDF document is protected with a password. Use 'password' argument to supply decryption password.");
            }

            throw new GalnoRas.Editor.IncorrectPasswordException("The password supplied for the PDF document is incorrect.");
        }

        // Trims to two pages when unlicensed, as the other FromStream does, but reads the license
        // state itself.
        ZenbeMex.Document document = !LicenseLoader2.IsLicensed() && documentInMemory.PageCount > 2 ? DocumentPageTrimmer.TrimToPageCount(documentInMemory, 2) : documentInMemory;
        return document;
    }
}
