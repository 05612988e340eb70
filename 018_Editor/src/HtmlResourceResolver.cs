/*
 * Turns HTML markup into an HtmlCssDocument and binds stylesheets, images, fonts and MP3 audio to
 * it, taking them either from caller-supplied resource objects or from files on disk. Every public
 * entry point first parses the markup with HtmlTreeParser and HtmlTreeBuilder. It then attaches
 * linked CSS, then inline style element CSS, and then images, background images, fonts and audio,
 * in that order. Resources passed in are matched by file name through a ushort use counter per
 * resource, which LoadResourceFromList and TryFindBackgroundImages increment. RemoveForDisposal
 * then disposes every image or audio resource whose counter stayed at zero. The file-based entry
 * points instead locate files next to the HTML through LoadResourceFromPathOrDirectory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.HtmlCss.Resources.Audio;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;
using GalnoRas.Editor.HtmlCss.Resources.Textual;
using GalnoRas.Editor.Resources;

/// <summary>
/// Loader of various markups to HTML DOM
/// </summary>
internal static class HtmlResourceResolver
{
    /// <summary>
    /// Load <see cref="HtmlCssDocument"/> from provided HTML string with options to load external resources
    /// </summary>
    /// <param name="html">The provided HTML string to be loaded into <see cref="HtmlCssDocument"/></param>
    /// <param name="htmlResources">Collection of external HTML resources which should be injected into HTML document</param>
    /// <param name="logger">The logger</param>
    /// <returns>Returns <see cref="HtmlCssDocument"/> instance</returns>
    [SuppressMessage("ReSharper", "ParameterTypeCanBeEnumerable.Global")]
    [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
    internal static HtmlCssDocument ResolveHtmlResources(string html, IEnumerable<IHtmlResource> htmlResources, ILogSink logger)
    {
        // Only null is rejected here; an empty or whitespace HTML string still goes on to the
        // parser.
        if (html == null)
            throw new ArgumentNullException(Resource.ArgumentNull_html);

        // Computed once and reused as the guard for every resource pass below. htmlResources is
        // enumerated several times later, so it must be a sequence that yields the same items on
        // each pass.
        bool resCollectionEmpty = CollectionHelpers.IsEmpty(htmlResources);

        //parse HTML String and deserialize to HTML document
        var htmlDocument = HtmlTreeBuilder.BuildTreeWithHandler(HtmlTreeParser.ParseDocument(html, 0, HtmlTreeParser.ParseOptions.Complete), null);

        //If resources collection present all of External CSS files, search in it 
        //and create stylesheets
        if (!resCollectionEmpty)
        {
            // Only CssText items are used for linked stylesheets; other resource kinds are picked
            // out by later passes over the same sequence.
            List<CssText> cssResources = new List<CssText>();
            foreach (var resource in htmlResources)
            {
                // A type test, so an item that is both CssText and another resource kind would
                // take part in more than one pass.
                if (resource is CssText cssText)
                    cssResources.Add(cssText);
            }

            // GetStyleSheets disposes every CssText in this list once it finishes, matched or not,
            // so callers must not reuse these objects afterwards.
            if (cssResources.Count > 0)
                GetStyleSheets(htmlDocument, cssResources, new MergeSettings(MergeSettings.MergeMode.Prohibit), logger);
        }


        //load styles of <style></style> tags
        GetStyleSheets(htmlDocument, logger);

        //all of images present in html
        Dictionary<IImageResource, ushort> images = null;
        // The counter for each image starts at 0. TryFindSourceImages and TryFindBackgroundImages
        // raise it on each match, and RemoveForDisposal later disposes every image whose counter
        // is still 0.
        if (!resCollectionEmpty)
        {
            images = new Dictionary<IImageResource, ushort>();
            foreach (var resourceBase in htmlResources)
            {
                if (resourceBase is IImageResource imageResource)
                {
                    // A disposed image aborts the whole load with InvalidOperationException,
                    // before any image has been bound to the tree.
                    if (imageResource.IsDisposed)
                        throw new InvalidOperationException(string.Format(Resource.ArgumentNull_diposed_resource, imageResource.GetType().FullName, imageResource.FilenameWithExtension));
                    
                    // Dictionary.Add throws ArgumentException if an equal image resource is
                    // already present, so the same instance must not appear twice in
                    // htmlResources.
                    images.Add(imageResource, 0);
                }
            }
        }

        // Linked and inline stylesheets were added before this point, so the background image
        // search below also sees rules from style elements.
        if (!resCollectionEmpty)
            TryFindSourceImages(htmlDocument.GetTree().FindElementsByTypeName<ImageElement2>(), images);

        // Runs over every sheet attached so far, linked and inline. Each url that matches a
        // resource adds that resource to the value's image list and increments its counter.
        if (!resCollectionEmpty)
            TryFindBackgroundImages(htmlDocument.GetSheets(), images);

        //fonts
        if (!resCollectionEmpty)
        {
            // Although named cssResources, this list holds only FontResourceBase items.
            var cssResources = new List<FontResourceBase>();
            foreach (var resource in htmlResources)
            {
                if (resource is FontResourceBase fontResource)
                    cssResources.Add(fontResource);
            }

            // TryFindFonts is called only when at least one font was supplied. It does not touch
            // the image or audio counters.
            if (cssResources.Count > 0)
                TryFindFonts(htmlDocument.GetSheets(), cssResources);
        }

        //dispose images which are not used
        RemoveForDisposal(images);

        //audios
        Dictionary<Mp3Audio, ushort> audios = null;
        // Audio follows the same counting scheme as images: each MP3 starts at 0, and those still
        // at 0 after matching are disposed.
        if (!resCollectionEmpty)
        {
            audios = new Dictionary<Mp3Audio, ushort>();
            foreach (var resourceBase in htmlResources)
            {
                if (resourceBase is Mp3Audio mp3)
                {
                    // As with images, a disposed MP3 aborts the load with
                    // InvalidOperationException.
                    if (mp3.IsDisposed)
                        throw new InvalidOperationException(string.Format(Resource.ArgumentNull_diposed_resource, mp3.GetType().FullName, mp3.FilenameWithExtension));

                    // Dictionary.Add throws on a duplicate, so each MP3 instance may appear only
                    // once.
                    audios.Add(mp3, 0);
                }
            }
        }

        // When the collection held no Mp3Audio, audios is empty and no audio element is visited.
        if (!CollectionHelpers.IsEmpty(audios))
            TryFindAudios(htmlDocument.GetTree().FindElementsByTypeName<AudioElement>(), audios);

        //dispose audios which are not used
        RemoveForDisposal(audios);

        // Images and MP3s that no element or rule matched have been disposed by this point; the
        // returned document holds references only to the ones it uses.
        return htmlDocument;
    }


    /// <summary>
    /// Load <see cref="HtmlCssDocument"/> from provided context, which holds HTML markup, stylesheets, images and fonts
    /// </summary>
    /// <param name="context">The context with HTML markup and its resources</param>
    /// <param name="logger">The logger</param>
    /// <returns>Returns <see cref="HtmlCssDocument"/> instance</returns>
    internal static HtmlCssDocument ResolveDocumentResources(HtmlCssContext context, ILogSink logger)
    {
        // Rejects only a null context; the context's own collections are read without further
        // checks.
        if (context == null)
            throw new ArgumentNullException(Resource.ArgumentNull_context);

        //parse HTML String and deserialize to HTML document
        var htmlDocument = HtmlTreeBuilder.BuildTreeWithHandler(HtmlTreeParser.ParseDocument(context.ReadText(), 0, HtmlTreeParser.ParseOptions.Complete), null);

        //append styles in Document
        GetStyleSheets(htmlDocument, context.GetCssTexts(), context.GetPolicy(), logger);

        //load styles of <style></style> tags
        GetStyleSheets(htmlDocument, logger);

        //all of images present in html
        List<ImageElement2> imageElements = htmlDocument.GetTree().FindElementsByTypeName<ImageElement2>();
        // Presized from the context's image count. Every image starts with a use count of 0, so
        // any image not matched by the two passes below is disposed.
        Dictionary<IImageResource, ushort> images = new Dictionary<IImageResource, ushort>(context.GetImages().Count);
        foreach (IImageResource image in context.GetImages())
        {
            // A duplicate image instance in the context makes Dictionary.Add throw. Unlike
            // ResolveHtmlResources, there is no check here for images that are already disposed.
            images.Add(image, 0);
        }

        // Source images are matched before background images. An image used by both an img tag and
        // a CSS rule therefore ends with a counter of 2.
        TryFindSourceImages(imageElements, images);
        // Scans every attached sheet, including the ones GetStyleSheets created from style
        // elements just above.
        TryFindBackgroundImages(htmlDocument.GetSheets(), images);

        //fonts
        if (!CollectionHelpers.IsEmpty(context.GetFonts()))
            TryFindFonts(htmlDocument.GetSheets(), context.GetFonts());

        //dispose images which are not used
        RemoveForDisposal(images);

        return htmlDocument;
    }

    /// <summary>
    /// Load HTML document from provided physical path with HTML document which contains external CSS files as links (href)
    /// The linked resources will be loaded from provided HTML document also from same directory
    /// </summary>
    /// <param name="filepath">
    /// Absolute physical file path to the HTML document to load
    /// </param>
    /// <param name="logger">The logger</param>
    /// <returns>Returns <see cref="HtmlCssDocument"/> instance</returns>
    internal static HtmlCssDocument ResolveHtmlFile(string filepath, ILogSink logger)
    {
        // Rejects null and blank paths before any file access; a missing file still surfaces as an
        // exception from File.ReadAllText.
        if (StringHelpers.IsBlank(filepath))
            throw new ArgumentException(string.Format(Resource.ArgumentNull_or_empty_resource, Resource.VarName_filepath), nameof(filepath));

        string directory;
        
        // The document is parsed before the directory checks below, so a path with no directory
        // part fails only after the file has been read.
        HtmlCssDocument htmlDocument = HtmlTreeBuilder.BuildTreeWithHandler(HtmlTreeParser.ParseDocument(File.ReadAllText(filepath), 0, HtmlTreeParser.ParseOptions.Complete), null);

        //get directory
        directory = Path.GetDirectoryName(filepath);

        // Path.GetDirectoryName returns null for a root path or a null input. Resources are
        // resolved against this directory, so the load cannot go on without it.
        if (directory == null)
            throw new InvalidOperationException(string.Format(Resource.Local_file_path_cant_be_null_from_directory, filepath));

        //get DirectoryInfo from directory
        DirectoryInfo dirInfo = new DirectoryInfo(directory);

        //check exist
        if (!dirInfo.Exists)
            throw new DirectoryNotFoundException(string.Format(Resource.Local_directory_hasnt_been_found, directory));

        {
            //get FileInfo of all files in directory
            var allFiles = dirInfo.GetFiles();

            //storage
            var loadedResources = new List<KeyValuePair<string, CssStylesheet>>();

            //linked href CSS
            foreach (LinkElement link in htmlDocument.GetTree().FindElementsByTypeName<LinkElement>())
            {
                // A link is skipped when SecondAttribute is present and does not contain
                // Resource.name_stylesheet in any letter case. A missing SecondAttribute counts as
                // a stylesheet.
                if (link.SecondAttribute() != null && link.SecondAttribute().IndexOf(Resource.name_stylesheet, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                // A present ThirdAttribute must equal the CSS MIME code ignoring case; when it is
                // absent the link is still accepted.
                if (link.ThirdAttribute() != null &&
                    !link.ThirdAttribute().Equals(TextType.Css.MimeCode, StringComparison.OrdinalIgnoreCase))
                    continue;

                // A blank FirstAttribute leaves the link unchanged and adds no sheet.
                if (!StringHelpers.IsBlank(link.FirstAttribute()))
                {
                    // The prefix test is a plain "http" comparison, so both http and https values
                    // take the branch that searches the local directory.
                    bool startsWithHttp = link.FirstAttribute().StartsWith(@"http", StringComparison.OrdinalIgnoreCase);

                    CssStylesheet href = null;
                    string localpath = null;

                    #region internal href

                    // Local references try two locations in order: the path exactly as written
                    // (resolved against the process working directory when relative), then the
                    // same path under the HTML file's directory.
                    if (!startsWithHttp)
                    {
                        // Separators are normalized before the File.Exists test. For
                        // "/css/site.css", the fallback below trims the leading separator and
                        // looks for directory\css\site.css.
                        string fileRelativeToHtml = PathChecks.NormalizeDirectorySeparators(link.FirstAttribute());

                        //if file exists by it's absolute (windows) path try to load and parse it
                        if (File.Exists(fileRelativeToHtml))
                        {
                            href = HtmlCssDocumentLoader.LoadFromFile(fileRelativeToHtml, new MergeSettings(MergeSettings.MergeMode.Prohibit), logger);
                            localpath = fileRelativeToHtml;
                        }

                        // Reached when the first location did not exist or LoadFromFile returned
                        // null.
                        if (href == null)
                        {
                            //get path of file to be opened
                            string fileInDirectoryOfHtmlDocument = Path.Combine(directory, fileRelativeToHtml.TrimStart(Path.DirectorySeparatorChar));

                            //if file which opened from html document directory exists
                            if (File.Exists(fileInDirectoryOfHtmlDocument))
                            {
                                //try load it
                                href = HtmlCssDocumentLoader.LoadFromFile(fileInDirectoryOfHtmlDocument, new MergeSettings(MergeSettings.MergeMode.Prohibit), logger);
                                localpath = fileInDirectoryOfHtmlDocument;
                            }
                        }
                    }
                    #endregion

                    #region from internet

                    else
                    {
                        //search the file with the same name in the directory of html document
                        foreach (var file in allFiles)
                        {
                            if (link.FirstAttribute().EndsWith(file.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                // localpath is recorded so that EmbedFontFiles later receives the
                                // location of the local copy rather than the URL.
                                localpath = file.FullName;
                                href = HtmlCssDocumentLoader.LoadFromFile(localpath, new MergeSettings(MergeSettings.MergeMode.Prohibit), logger);
                                break;
                            }
                        }
                    }
                    #endregion

                    //if resource loaded add it to loaded resources collection, for cross-binding with image handling
                    if (href != null)
                    {
                        // The pair is kept in loadedResources so that the background image pass
                        // and font embedding run only on sheets loaded from files in this method.
                        loadedResources.Add(new KeyValuePair<string, CssStylesheet>(localpath, href));
                        htmlDocument.GetSheets().Add(href);
                        ((NodeWrapper)link).As();
                    }
                }
            }

            //styles of <style></style> tags
            foreach (MetaElement3 styleElement in htmlDocument.GetTree().FindElementsByTypeName<MetaElement3>())
            {
                // Same rule as the link TYPE check: a present GetNameValue must be the CSS MIME
                // code, while a missing one is accepted.
                if (styleElement.GetNameValue() != null &&
                    !styleElement.GetNameValue().Equals(TextType.Css.MimeCode, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Both null and blank text are skipped, so an empty style element produces no
                // sheet.
                if (styleElement.GetText() != null && !StringHelpers.IsBlank(styleElement.GetText()))
                {
                    // The name is built from the current sheet count, so names stay distinct while
                    // sheets are only ever appended. For example, with two sheets already attached
                    // it is the prefix + "2" + the CSS extension.
                    string styleName = string.Concat(Resource.inline_style_name_prefix, htmlDocument.GetSheets().Count.ToString(), Resource.css_file_extension);

                    CssStylesheet inlineStyle = HtmlCssDocumentLoader.LoadDocument(styleElement.GetText(), styleName, new MergeSettings(MergeSettings.MergeMode.Prohibit), logger);

                    if (inlineStyle != null)
                    {
                        // Inline sheets are keyed by the HTML file path, which EmbedFontFiles
                        // later receives as the location for that sheet.
                        loadedResources.Add(new KeyValuePair<string, CssStylesheet>(filepath, inlineStyle));
                        htmlDocument.GetSheets().Add(inlineStyle);
                        ((NodeWrapper)styleElement).As();
                    }
                }
            }

            //images
            foreach (ImageElement2 img in htmlDocument.GetTree().FindElementsByTypeName<ImageElement2>())
            {
                // Only img elements that have no resource yet and have a non-blank source are
                // handled.
                if (img.GetResource() == null && !StringHelpers.IsBlank(img.GetSource()))
                {
                    // Sources that start with the base64 prefix are decoded in place and never
                    // touch the directory.
                    if (img.GetSource().StartsWith(Resource.start_with_base64, StringComparison.OrdinalIgnoreCase))
                    {
                        // A fresh GUID serves as the name for a decoded image, since a base64
                        // source has no file name of its own.
                        var image = ImageLoader.LoadImage(img.GetSource(), Guid.NewGuid().ToString(), false);

                        if (image != null)
                            img.SetResource(image);
                    }
                    else
                    {
                        // Other sources go through the path, directory and http-suffix search.
                        // When nothing of type IImageResource is found, the element is left
                        // without a resource.
                        var image = LoadResourceFromPathOrDirectory<IImageResource>(img.GetSource(), directory);

                        if (image != null)
                            img.SetResource(image);
                    }
                }
            }

            //background images of loaded stylesheets
            foreach (var resource in loadedResources)
            {
                // Every value in every block of the file-loaded sheets is examined; anything that
                // is not a BackgroundImageValue is passed over.
                foreach (StyleBlock block in resource.Value.GetBlocks())
                {
                    foreach (IOptionalValue value in block.GetContents())
                    {
                        BackgroundImageValue background = value as BackgroundImageValue;
                        if (background == null)
                            continue;

                        foreach (string uri in background.GetUrls())
                        {
                            // Each url is resolved on its own, so a background value with several
                            // urls can collect several images.
                            string uriPath = PathChecks.NormalizeDirectorySeparators(uri);

                            // A rooted path is used unchanged; anything else is taken relative to
                            // the HTML directory. For example, "img/bg.png" first becomes
                            // directory\img\bg.png.
                            string targetPath = Path.IsPathRooted(uriPath)
                                ? uriPath
                                : Path.Combine(directory, uriPath);

                            // When the first candidate does not exist, only the file name is kept
                            // and looked up directly in the HTML directory, so "img/bg.png" falls
                            // back to directory\bg.png.
                            if (!File.Exists(targetPath))
                            {
                                //take only the filename
                                targetPath = Path.Combine(directory, Path.GetFileName(uriPath));
                            }
                            
                            //get FileInfo
                            var imageFileInfo = new FileInfo(targetPath);

                            //if file exists
                            if (imageFileInfo.Exists)
                            {
                                #region vector image

                                //create vector image
                                if (imageFileInfo.Extension.TrimStart('.')
                                    .Equals(ImageType.Svg.FileExtension, StringComparison.OrdinalIgnoreCase))
                                {
                                    // The open read stream is handed to SvgImage and is not closed
                                    // here. SVG is chosen by file extension alone, compared
                                    // without regard to case.
                                    var svgImage = new SvgImage(imageFileInfo.Name, imageFileInfo.OpenRead());

                                    //append image to image collection
                                    background.GetImages().Add(svgImage);
                                }
                                #endregion

                                #region image resource
                                else
                                {
                                    //create image resource
                                    var image = ImageLoader.LoadImage(targetPath);

                                    //if resource created
                                    if (image != null)
                                    {
                                        //append image to image collection
                                        background.GetImages().Add(image);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }

            //finally
            //embed fonts of loaded stylesheets
            foreach (var resource in loadedResources)
            {
                // Runs after images so that fonts are embedded for every loaded sheet. Each call
                // gets the path recorded for that sheet: the CSS file path, or the HTML path for
                // inline sheets.
                HtmlCssDocumentLoader.EmbedFontFiles(resource.Value, resource.Key);
            }
        }

        //audios
        foreach (AudioElement audio in htmlDocument.GetTree().FindElementsByTypeName<AudioElement>())
        {
            // Audio elements that already have audio are left as they are.
            if (audio.GetAudio() == null)
            {
                if (!StringHelpers.IsBlank(audio.GetSource()))
                {
                    var mp3 = LoadResourceFromPathOrDirectory<Mp3Audio>(audio.GetSource(), directory);

                    if (mp3 != null)
                        audio.SetAudio(mp3);
                }

                // The child search runs only when the element's own source was blank or could not
                // be loaded as Mp3Audio.
                if (audio.GetAudio() == null)
                {
                    // Children are tried in document order and the first one that loads wins. A
                    // child of another node type, or with a blank GetClassName, is skipped.
                    foreach (HtmlNode child in audio.ChildElements())
                    {
                        var sourceElement = child as StyleAttributesElement;
                        // GetClassName supplies the path that is handed to the loader.
                        if (sourceElement != null && !StringHelpers.IsBlank(sourceElement.GetClassName()))
                        {
                            var mp3 = LoadResourceFromPathOrDirectory<Mp3Audio>(sourceElement.GetClassName(), directory);

                            if (mp3 != null)
                            {
                                audio.SetAudio(mp3);
                                break;
                            }
                        }
                    }
                }
            }
        }

        //return resulting document with css loaded from providing document and external resources (stylesheets)
        return htmlDocument;
    }

    /// <summary>
    /// Load HTML document from provided HTML string and its external resources from provided directory
    /// </summary>
    /// <param name="html">The HTML string to load</param>
    /// <param name="directory">Absolute physical directory path where external CSS files are located</param>
    ///<param name="logger">The logger</param>
    /// <returns>Returns <see cref="HtmlCssDocument"/> instance</returns>
    internal static HtmlCssDocument ResolveHtmlDirectory(string html, string directory, ILogSink logger)
    {
        // Blank markup is rejected here, unlike ResolveHtmlResources, which only rejects null.
        if (StringHelpers.IsBlank(html))
            throw new ArgumentException(string.Format(Resource.ArgumentNull_or_empty_resource, Resource.VarName_html));

        //get DirectoryInfo from directory
        DirectoryInfo dirInfo = new DirectoryInfo(directory);

        //check exist
        if (!dirInfo.Exists)
            throw new DirectoryNotFoundException(string.Format(Resource.Local_directory_hasnt_been_found, directory));

        // Parsing happens only after the directory has been confirmed to exist.
        HtmlCssDocument htmlDocument = HtmlTreeBuilder.BuildTreeWithHandler(HtmlTreeParser.ParseDocument(html, 0, HtmlTreeParser.ParseOptions.Complete), null);

        //images
        foreach (ImageElement2 img in htmlDocument.GetTree().FindElementsByTypeName<ImageElement2>())
        {
            // Images are resolved first, against the directory only; no caller-supplied resources
            // and no counters are involved.
            if (img.GetResource() == null && !StringHelpers.IsBlank(img.GetSource()))
            {
                if (img.GetSource().StartsWith(Resource.start_with_base64, StringComparison.OrdinalIgnoreCase))
                {
                    var image = ImageLoader.LoadImage(img.GetSource(), Guid.NewGuid().ToString(), false);

                    if (image != null)
                        img.SetResource(image);
                }
                else
                {
                    // The generic loader throws DirectoryNotFoundException if the directory
                    // disappears between checks.
                    var image = LoadResourceFromPathOrDirectory<IImageResource>(img.GetSource(), directory);
                
                    if (image != null)
                        img.SetResource(image);
                }
            }
        }

        //get all of file infos from directory
        FileInfo[] fileInfos = dirInfo.GetFiles(Resource.all_CSS_files_pattern);

        //create collection for performing and replacing styles
        var performedCss = new Dictionary<string, CssStylesheet>(fileInfos.Length);

        // Every file that matches Resource.all_CSS_files_pattern is read and parsed, whether or
        // not the markup links to it.
        foreach (var file in fileInfos)
        {
            // The reader is closed in the finally block below, so it is released even when reading
            // or parsing throws.
            StreamReader sr = file.OpenText();
            try
            {
                string styleText = sr.ReadToEnd();

                CssStylesheet style = null;
                // A parse failure in one file is contained here. That file is left out, and the
                // others are still loaded.
                try
                {
                    style = HtmlCssDocumentLoader.LoadDocument(styleText, file.Name, new MergeSettings(MergeSettings.MergeMode.Prohibit), logger);
                }
                catch (Exception ex)
                {
                    // The warning is written only when a logger is given; without one the failure
                    // is silent.
                    if (logger != null)
                        logger.Warn(string.Format("{0} script cannot be parsed (exception of type {1} was generated). Signifying message: {2}", file.FullName, ex.GetType().Name, ex.Message));
                }
                // The key is the file's full path, which is unique per file, so Add cannot hit a
                // duplicate here.
                if(style!=null)
                    performedCss.Add(file.FullName, style);
            }
            finally
            {
                // Runs whether or not parsing succeeded.
                sr.Close();
            }
        }

        // Background images are resolved for every parsed CSS file before any sheet is attached to
        // the document.
        foreach(var styleSheet in performedCss)
        {
            foreach (StyleBlock block in styleSheet.Value.GetBlocks())
            {
                foreach (IOptionalValue value in block.GetContents())
                {
                    BackgroundImageValue background = value as BackgroundImageValue;
                    if (background == null)
                        continue;

                    foreach (string uri in background.GetUrls())
                    {
                        string uriPath = PathChecks.NormalizeDirectorySeparators(uri);
                        // Only the last path segment is kept for the first lookup; a url that ends
                        // in a separator yields a blank name and is skipped.
                        string filename = Path.GetFileName(uriPath);

                        // Urls without a usable file name are skipped outright.
                        if (filename == null || StringHelpers.IsBlank(filename))
                            continue;

                        // The lookup order is the reverse of ResolveHtmlFile: the bare file name
                        // in the directory comes first.
                        string targetPath = Path.Combine(directory, filename);

                        // For "../img/bg.png", directory\bg.png is tried first and
                        // directory\..\img\bg.png second. A url is dropped when neither exists.
                        if (!File.Exists(targetPath))
                        {
                            // The normalized url is joined to the directory as written.
                            targetPath = Path.Combine(directory, uriPath);

                            if (!File.Exists(targetPath))
                                continue;
                        }

                        var imageFileInfo = new FileInfo(targetPath);

                        //create vector image
                        if (imageFileInfo.Extension.TrimStart('.')
                            .Equals(ImageType.Svg.FileExtension, StringComparison.OrdinalIgnoreCase))
                        {
                            // As in ResolveHtmlFile, the stream goes to SvgImage unclosed, and
                            // other extensions go through ImageLoader.LoadImage, which may return
                            // null.
                            var svgImage = new SvgImage(imageFileInfo.Name, imageFileInfo.OpenRead());

                            background.GetImages().Add(svgImage);
                        }
                        else
                        {
                            var image = ImageLoader.LoadImage(targetPath);

                            if (image != null)
                                background.GetImages().Add(image);
                        }
                    }
                }
            }
        }

        //embed fonts and append stylesheets to document
        foreach (var styleSheet in performedCss)
        {
            // Each sheet receives its own CSS file path for font embedding. It is then appended to
            // the document's sheets in the dictionary's enumeration order.
            HtmlCssDocumentLoader.EmbedFontFiles(styleSheet.Value, styleSheet.Key);
            htmlDocument.GetSheets().Add(styleSheet.Value);
        }

        //audios
        foreach (AudioElement audio in htmlDocument.GetTree().FindElementsByTypeName<AudioElement>())
        {
            // Audio resolution repeats ResolveHtmlFile: the element's source first, then child
            // elements, with the first loadable Mp3Audio winning.
            if (audio.GetAudio() == null)
            {
                if (!StringHelpers.IsBlank(audio.GetSource()))
                {
                    var mp3 = LoadResourceFromPathOrDirectory<Mp3Audio>(audio.GetSource(), directory);

                    if (mp3 != null)
                        audio.SetAudio(mp3);
                }

                if (audio.GetAudio() == null)
                {
                    foreach (HtmlNode child in audio.ChildElements())
                    {
                        var sourceElement = child as StyleAttributesElement;
                        if (sourceElement != null && !StringHelpers.IsBlank(sourceElement.GetClassName()))
                        {
                            var mp3 = LoadResourceFromPathOrDirectory<Mp3Audio>(sourceElement.GetClassName(), directory);

                            if (mp3 != null)
                            {
                                audio.SetAudio(mp3);
                                break;
                            }
                        }
                    }
                }
            }
        }

        return htmlDocument;
    }

    /// <summary>
    /// Finds a file for resourceName and returns it as TResource when ResourceTypeDetector yields
    /// that type. Otherwise it returns null, closing the stream it opened. It throws
    /// DirectoryNotFoundException when directoryPath does not exist, even if resourceName is an
    /// absolute path that would exist.
    /// </summary>
    private static TResource LoadResourceFromPathOrDirectory<TResource>(string resourceName, string directoryPath) where TResource : class, IHtmlResource
    {
        //get DirectoryInfo from directory
        DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);

        //check exist
        if (!dirInfo.Exists)
            throw new DirectoryNotFoundException(string.Format(Resource.DirectoryNotFound, directoryPath));

        // Remains null until a detected resource of the requested type is found; a resource of
        // another type is not returned.
        TResource loadedResource = null;

        //if there is no HTTP protocol
        if (!resourceName.StartsWith(@"http", StringComparison.OrdinalIgnoreCase))
        {
            // The non-http path tries the name as given first (resolved against the process
            // working directory when relative) and falls back to the directory only if that yields
            // nothing of type TResource.
            string targetFilename = PathChecks.NormalizeDirectorySeparators(resourceName);

            //via absolute
            if (File.Exists(targetFilename))
            {
                FileInfo fileInfo = new FileInfo(targetFilename);
                Stream streamInFile = fileInfo.OpenRead();

                // The stream stays open on success and is owned by the returned resource from then
                // on; it is closed only when detection fails or gives another type.
                var res = ResourceTypeDetector.TryDetectResource(streamInFile, fileInfo.Name, null);
                if (res != null && res is TResource)
                {
                    loadedResource = (TResource)res;
                }
                else
                {
                    // After a type mismatch on the direct path, control still falls through to the
                    // relative lookup below.
                    streamInFile.Close();
                }
            }

            //via relative
            if (loadedResource is null)
            {
                // Two candidates follow: the full relative path under the directory with leading
                // separators trimmed, then just the file name. "/media/a.mp3" yields
                // directory\media\a.mp3 and then directory\a.mp3.
                string filename = Path.GetFileName(targetFilename);
                string combinedPath = Path.Combine(directoryPath, targetFilename.TrimStart('/', '\\'));
                string secondPath = Path.Combine(directoryPath, filename.TrimStart('/', '\\'));

                //get FileInfo of the first existing file
                var file = PathChecks.FirstExistingFile(combinedPath, secondPath, null, null);

                // Nothing exists at either candidate, so the method ends here without a resource.
                if (file == null)
                    return null;

                Stream stream = file.OpenRead();
                var loaded = ResourceTypeDetector.TryDetectResource(stream, file.Name, null);

                if (loaded != null && loaded is TResource)
                {
                    loadedResource = (TResource)loaded;
                }
                else
                {
                    // A file found in the directory that is not of the requested type ends the
                    // search with null. The http-style suffix search is not tried.
                    stream.Close();
                    return null;
                }
            }
        }
        //http
        else
        {
            //foreach file
            foreach (var file in dirInfo.GetFiles())
            {
                // A suffix match on the URL. The first file whose detected type fits is returned;
                // files that match by name but not by type are closed and the search continues.
                if (resourceName.EndsWith(file.Name, StringComparison.OrdinalIgnoreCase))
                {
                    var stream = file.OpenRead();

                    var loaded = ResourceTypeDetector.TryDetectResource(stream, file.Name, null);

                    if (loaded != null && loaded is TResource)
                    {
                        loadedResource = (TResource)loaded;
                        break;
                    }
                    else
                    {
                        stream.Close();
                    }
                }
            }
        }

        return loadedResource;
    }

    /// <summary>
    /// Binds link elements to caller-supplied CssText resources by name. It parses each matched
    /// resource with mergeSettings, appends the sheet and disposes the resource. Finally it
    /// disposes every resource in the list, so none of them can be reused by the caller.
    /// </summary>
    private static void GetStyleSheets(HtmlCssDocument doc, List<CssText> resources, MergeSettings mergeSettings, ILogSink logger)
    {
        string filename;
        CssStylesheet style;
        bool isMatch;
        bool startsWithHttp;

        // Link elements are visited in tree order, and each one consumes at most one resource
        // because of the breaks below.
        foreach (LinkElement lnk in doc.GetTree().FindElementsByTypeName<LinkElement>())
        {
            //skip if REL not contains "stylesheet"
            if (lnk.SecondAttribute() != null && !(lnk.SecondAttribute().IndexOf(Resource.name_stylesheet, StringComparison.OrdinalIgnoreCase) > -1))
                continue;

            //if TYPE present, check it's value is css
            if (lnk.ThirdAttribute() != null)
            {
                // A present ThirdAttribute must be the CSS MIME code ignoring case; otherwise the
                // link is ignored.
                if (!lnk.ThirdAttribute().Equals(TextType.Css.MimeCode, StringComparison.OrdinalIgnoreCase))
                    continue;
            }

            //skip if href is empty
            if (StringHelpers.IsBlank(lnk.FirstAttribute()))
                continue;

            // Here the prefix comes from Resource.http_protocol_name_lowercase rather than a
            // literal; it decides whether the suffix test below is allowed.
            startsWithHttp = lnk.FirstAttribute().StartsWith(Resource.http_protocol_name_lowercase, StringComparison.OrdinalIgnoreCase);

            // The normalized form lets "css\site.css" and "css/site.css" both compare equal to a
            // resource of the same name.
            filename = PathChecks.NormalizeDirectorySeparators(lnk.FirstAttribute());

            //search in resources
            foreach (var resource in resources)
            {
                //check if this resource equals to resource specified by link
                isMatch = string.Equals(lnk.FirstAttribute(), resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(filename, resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase) || 
                    string.Equals(Path.GetFileName(lnk.FirstAttribute()), resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase) || 
                    string.Equals(Path.GetFileName(filename), resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase);

                // Exact-name tests come first: the raw value, the normalized value, and the file
                // name of each. For "css/site.css", a resource named "site.css" matches on the
                // file name.
                if(!isMatch)
                {
                    if (startsWithHttp)
                    {
                        isMatch = lnk.FirstAttribute().EndsWith(resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase) || lnk.FirstAttribute().EndsWith(resource.Name, StringComparison.OrdinalIgnoreCase);
                    }
                }

                // The first matching resource in list order wins, and later resources are not
                // considered for this link.
                if (isMatch)
                {
                    //check disposal
                    if (resource.IsDisposed)
                    {
                        // A disposed resource whose name is already among the document's sheets
                        // only logs a warning and ends the search for this link.
                        if (doc.GetSheets().Contains(resource.FilenameWithExtension))
                        {
                            if(logger!=null)
                                logger.Warn(string.Format("Linked resource {0} was already disposed, but already laoded into document, and will be ignored.", resource.FilenameWithExtension));

                            ((NodeWrapper)lnk).As();
                            
                            break;
                        }

                        // A disposed resource whose name is not already among the sheets stops the
                        // whole load.
                        throw new InvalidOperationException(string.Format(Resource.LinkedResourceAlreadyittered, resource.FilenameWithExtension));
                    }

                    //parse resource
                    style = HtmlCssDocumentLoader.LoadDocument(resource.TextContent, resource.FilenameWithExtension, mergeSettings, logger);

                    //if style successfully parsed
                    if (style != null)
                    {
                        //add style to loaded CSSs
                        doc.GetSheets().Add(style);

                        //remove link
                        ((NodeWrapper)lnk).As();
                    }

                    //dispose CSS resource
                    resource.Dispose();

                    break;
                }
            }
        }

        //dispose all CSS resources
        foreach (var resource in resources)
        {
            // Matched resources were disposed above already, so this loop disposes them a second
            // time along with all unmatched ones.
            resource.Dispose();
        }
    }

    /// <summary>
    /// Turns the text of each style element into a stylesheet and appends it after any linked
    /// sheets. Inline sheets are parsed with MergeLastWins, whereas linked CSS is parsed with
    /// Prohibit.
    /// </summary>
    private static void GetStyleSheets(HtmlCssDocument loadedDocument, ILogSink logger)
    {
        CssStylesheet style;
        string styleName;

        foreach (MetaElement3 stylesheet in loadedDocument.GetTree().FindElementsByTypeName<MetaElement3>())
        {
            if (stylesheet.GetNameValue() != null)
            {
                if (!stylesheet.GetNameValue().Equals(TextType.Css.MimeCode, StringComparison.OrdinalIgnoreCase))
                    continue;
            }

            //skip if content is empty
            if (stylesheet.GetText() == null || StringHelpers.IsBlank(stylesheet.GetText()))
                continue;

            // Named from the current sheet count, so the first inline sheet after three linked
            // ones gets the number 3.
            styleName = string.Concat(Resource.inline_style_name_prefix, loadedDocument.GetSheets().Count.ToString(), Resource.css_file_extension);

            // A null result leaves the style element in the tree and adds no sheet.
            style = HtmlCssDocumentLoader.LoadDocument(stylesheet.GetText(), styleName, new MergeSettings(MergeSettings.MergeMode.MergeLastWins), logger);

            if (style != null)
            {
                //add style to loaded CSSs
                loadedDocument.GetSheets().Add(style);

                //remove style element
                ((NodeWrapper)stylesheet).As();
            }
        }
    }
    
    /// <summary>
    /// Binds img elements that have no resource yet. It decodes base64 sources directly and matches
    /// every other source against the resource dictionary, which increments the counter of the
    /// matched resource.
    /// </summary>
    private static void TryFindSourceImages(List<ImageElement2> imageList, Dictionary<IImageResource, ushort> resources)
    {
        // Returns before any work when there are no img elements or no resources.
        if (CollectionHelpers.IsEmpty(imageList) || CollectionHelpers.IsEmpty(resources))
            return;

        //loop through every source resource (by reference) decide whether it is the same
        foreach (ImageElement2 image in imageList)
        {
            // Elements that already have a resource are not counted, so their resources can still
            // be disposed if nothing else uses them.
            if (image.GetResource() != null)
                continue;

            //if source is not empty
            if (!StringHelpers.IsBlank(image.GetSource()))
            {
                #region start with Base64
                // Decoded base64 images are new objects that are not in the dictionary, so no
                // counter changes for them.
                if (image.GetSource().StartsWith(Resource.start_with_base64, StringComparison.OrdinalIgnoreCase))
                {
                    //try to create image from Base64 stream
                    var created = ImageLoader.LoadImage(image.GetSource(), Guid.NewGuid().ToString(), false);

                    //if image has been created and loaded successfully
                    if (created != null)
                    {
                        //add resource, replace if exists
                        image.SetResource(created);
                    }
                }
                #endregion

                #region not start with Base64
                else
                {
                    // A successful match increments that resource's counter inside
                    // LoadResourceFromList, which keeps it from being disposed.
                    var resource = LoadResourceFromList(image.GetSource(), resources);

                    if (resource != null)
                    {
                        image.SetResource(resource);
                    }
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// Binds audio elements to supplied MP3 resources by the element's source and then by its
    /// children's GetClassName values. Each successful match increments that MP3's counter.
    /// </summary>
    private static void TryFindAudios(List<AudioElement> audioList, Dictionary<Mp3Audio, ushort> resources)
    {
        if (CollectionHelpers.IsEmpty(audioList) || CollectionHelpers.IsEmpty(resources))
            return;

        foreach (AudioElement audio in audioList)
        {
            // An element that already has audio is skipped, and no counter moves for it.
            if (audio.GetAudio() != null)
                continue;

            //by source attribute
            if (!StringHelpers.IsBlank(audio.GetSource()))
            {
                // A miss on the element's source leaves it unbound so the child search below can
                // run.
                var resource = LoadResourceFromList(audio.GetSource(), resources);

                if (resource != null)
                    audio.SetAudio(resource);
            }

            //by nested elements
            if (audio.GetAudio() == null)
            {
                // Only the first child that matches is used; each earlier child that misses costs
                // only a name comparison.
                foreach (HtmlNode child in audio.ChildElements())
                {
                    var sourceElement = child as StyleAttributesElement;
                    if (sourceElement != null && !StringHelpers.IsBlank(sourceElement.GetClassName()))
                    {
                        var resource = LoadResourceFromList(sourceElement.GetClassName(), resources);

                        if (resource != null)
                        {
                            audio.SetAudio(resource);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Search for fonts in style rules and replace the rules with font face rules bound to the fonts
    /// </summary>
    /// <param name="stylesheets">Stylesheets which are searched for fonts</param>
    /// <param name="fonts">Fonts to be bound</param>
    private static void TryFindFonts(CssTextCollection stylesheets, IEnumerable<FontResourceBase> fonts)
    {
        // Every stylesheet in the collection is rewritten, not just the ones that reference a
        // supplied font.
        foreach (CssStylesheet stylesheet in stylesheets)
        {
            //get every rule in style
            for (int i = 0; i < stylesheet.GetRules().Count; i++)
            {
                // Rules that are not StyleSheetBlock are left at their position unchanged.
                StyleSheetBlock styleRule = stylesheet.GetRules()[i] as StyleSheetBlock;

                if (styleRule != null)
                {
                    //bind fonts
                    FontFaceRule fontFaceRule = FontFaceRule.BuildFrom(styleRule, fonts, null);

                    //replace in stylesheet
                    stylesheet.GetRules().RemoveAt(i);
                    // RemoveAt followed by Insert at the same index keeps the rule count constant,
                    // so the index loop still visits every original rule exactly once.
                    stylesheet.GetRules().Insert(i, fontFaceRule);
                }
            }
        }
    }



    /// <summary>
    /// Try to find background images in document stylesheets
    /// </summary>
    /// <param name="stylesheets">StyleSheets collection of document</param>
    /// <param name="resources">Resources with images</param>
    private static void TryFindBackgroundImages(CssTextCollection stylesheets, Dictionary<IImageResource, ushort> resources)
    {
        // Matching runs against every supplied image, so an image shared by several rules or urls
        // is added to each and counted once per match.
        StringComparison compare;

        //find every image in CSS rule set properties
        foreach (CssStylesheet css in stylesheets)
        {
            foreach (StyleBlock block in css.GetBlocks())
            {
                foreach (IOptionalValue value in block.GetContents())
                {
                    BackgroundImageValue background = value as BackgroundImageValue;
                    if (background == null)
                        continue;

                    //for every background url of style
                    foreach (var uri in background.GetUrls())
                    {
                        // Four forms of each url are compared: raw, normalized, file name, and
                        // file name without extension. "img/bg.png" yields "img/bg.png", the
                        // normalized path, "bg.png" and "bg".
                        string source = PathChecks.NormalizeDirectorySeparators(uri);

                        //get filename
                        string filename = Path.GetFileName(source);

                        string filenameWithoutExtension = Path.GetFileNameWithoutExtension(source);

                        // A url with no file name part is skipped before any comparison.
                        if (filename == null || StringHelpers.IsBlank(filename))
                            continue;

                        //for every resouce
                        foreach (var pair in resources)
                        {
                            // Every comparison ignores case.
                            compare = StringComparison.OrdinalIgnoreCase;

                            // Both FilenameWithExtension and Name are checked against all four
                            // forms; the first matching resource wins.
                            if (string.Equals(pair.Key.FilenameWithExtension, uri, compare) ||
                                string.Equals(pair.Key.FilenameWithExtension, source, compare) || 
                                string.Equals(pair.Key.FilenameWithExtension, filename, compare) || 
                                string.Equals(pair.Key.FilenameWithExtension, filenameWithoutExtension, compare) || 
                                string.Equals(pair.Key.Name, uri, compare) || 
                                string.Equals(pair.Key.Name, source, compare) || 
                                string.Equals(pair.Key.Name, filename, compare) || 
                                string.Equals(pair.Key.Name, filenameWithoutExtension, compare))
                            {
                                background.GetImages().Add(pair.Key);

                                // The increment keeps this image from being disposed by
                                // RemoveForDisposal. A ushort counter holds values 0 to 65535.
                                resources[pair.Key]++;

                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Find and load resource from resources
    /// </summary>
    /// <typeparam name="TResource">Type of resource to be loaded</typeparam>
    /// <param name="sourceName">Name of resorce to be loaded</param>
    /// <param name="resources">Collection of resources in which resource will be finded</param>
    /// <returns></returns>
    private static TResource LoadResourceFromList<TResource>(string sourceName, Dictionary<TResource, ushort> resources) where TResource : class, IHtmlResource
    {
        // Returns the first resource whose name matches sourceName in one of several forms and
        // increments its counter. It returns null when nothing matches, leaving every counter
        // unchanged.
        StringComparison ignorecase = StringComparison.OrdinalIgnoreCase;
        TResource loadedResource;
        bool isMatch;

        string currActualPath;
        string actfilename;
        string actNoExt;

        bool startsWithHttp;

        //detect whether source value starts with HTTP protocol
        startsWithHttp = sourceName.StartsWith(Resource.http_protocol_name_lowercase, ignorecase);

        //normalize directory separators
        currActualPath = PathChecks.NormalizeDirectorySeparators(sourceName);

        //get filename and filename without extension from source
        actfilename = Path.GetFileName(currActualPath);

        actNoExt = Path.GetFileNameWithoutExtension(currActualPath);

        //foreach suitable resource
        loadedResource = null;
        // Enumeration follows the dictionary's order, so when two resources share a name the first
        // one enumerated is chosen.
        foreach (var itemInSuitable in resources)
        {
            // Name is compared only with the file name forms, whereas FilenameWithExtension is
            // compared with the raw and normalized source as well.
            isMatch = String.Equals(itemInSuitable.Key.FilenameWithExtension, sourceName, ignorecase) ||
                string.Equals(itemInSuitable.Key.FilenameWithExtension, currActualPath, ignorecase) ||
                string.Equals(itemInSuitable.Key.FilenameWithExtension, actfilename, ignorecase) ||
                string.Equals(itemInSuitable.Key.FilenameWithExtension, actNoExt, ignorecase) ||
                string.Equals(itemInSuitable.Key.Name, actfilename, ignorecase) ||
                string.Equals(itemInSuitable.Key.Name, actNoExt, ignorecase);

            if (!isMatch)
            {
                if (startsWithHttp)
                {
                    isMatch = sourceName.EndsWith(itemInSuitable.Key.FilenameWithExtension, ignorecase) || sourceName.EndsWith(itemInSuitable.Key.Name, ignorecase);
                }
            }

            if (isMatch)
            {
                //resource is found, immediately increment resource occurance counter by 1
                resources[itemInSuitable.Key] += 1;

                // The counter has already been raised, so two img elements that share one resource
                // leave it at 2.
                loadedResource = itemInSuitable.Key;
                break;
            }
        }

        return loadedResource;
    }

    /// <summary>
    /// Dispose all resources which are not used in the document
    /// </summary>
    /// <typeparam name="TResource">Resource type</typeparam>
    /// <param name="resources">Resources</param>
    private static void RemoveForDisposal<TResource>(Dictionary<TResource, ushort> resources) where TResource : class, IHtmlResource
    {
        // Returns early when there is nothing to release.
        if(CollectionHelpers.IsEmpty(resources))
            return;

        // loop through each resource. if any of the resources is not used in a
        // tag or in CSS, dispose it manually.
        foreach (var pair in resources)
        {
            // A count of 0 means no element or CSS rule matched the resource during this load, so
            // it is disposed.
            if(pair.Value == 0)
            {
                pair.Key.Dispose();
            }
        }
    }
}
