/*
 * Answers each load request by finding the bytes in the document's stylesheets, images or other
 * resources and handing them over with SetData, or by returning Skip when nothing is found. The
 * resource type chooses which list is searched, and the original URI chooses the entry. The stream
 * that is found is read from its start every time.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Textual;

/// <summary>
/// Supplies stylesheets, images and other resources from the edited document when ZenbeMex asks
/// for them during loading. The lists are the document's own, so later changes to them are seen
/// here.
/// </summary>
internal sealed class ResourceLoader : ZenbeMex.Loading.IResourceLoadingCallback
{
    private readonly EditableDocument document;
    private readonly List<CssText> stylesheets;
    private readonly List<IImageResource> images;
    private readonly List<IHtmlResource> resources;

    internal ResourceLoader(EditableDocument editableDocument)
    {
        document = editableDocument;
        stylesheets = document.Css;
        images = document.Images;
        resources = document.AllResources;
    }

    public ZenbeMex.Loading.ResourceLoadingAction ResourceLoading(ZenbeMex.Loading.ResourceLoadingArgs e)
    {
        System.IO.Stream stream;
        ZenbeMex.Loading.ResourceType resourceType = e.ResourceType;
        string originalUri = e.OriginalUri;
        // A blank URI throws rather than returning Skip.
        if (StringHelpers.IsBlank(originalUri))
        {
            throw new System.InvalidOperationException("LittleCssUri is empty");
        }

        // Absolute image URIs with the data or base64 scheme are skipped without searching the
        // images list; relative or unparsable URIs fall through to the lookup.
        if ((resourceType == ZenbeMex.Loading.ResourceType.Image) && 
            System.Uri.TryCreate(originalUri, UriKind.Absolute, out Uri url))
        {
            if (url.Scheme == "data" || url.Scheme == "base64")
            {
                return ZenbeMex.Loading.ResourceLoadingAction.Skip;
            }
        }

        stream = null;
        if (resourceType == ZenbeMex.Loading.ResourceType.CssStyleSheet)
        {
            // With exactly one stylesheet, that stylesheet is returned for every stylesheet
            // request, whatever the URI.
            if (stylesheets.Count == 1)
            {
                stream = stylesheets[0].ByteContent;
            }
            else
            {
                foreach (CssText textuals in stylesheets)
                {
                    // Otherwise the first stylesheet whose file name ends the URI wins, ignoring
                    // case; for example .../css/main.css matches main.css.
                    if (originalUri.EndsWith(textuals.FilenameWithExtension, System.StringComparison.OrdinalIgnoreCase))
                    {
                        stream = textuals.ByteContent;
                        break;
                    }
                }
            }
        }
        else if (resourceType == ZenbeMex.Loading.ResourceType.Image)
        {
            // Images, and below them other resources, match only when their LittleCssUri equals
            // the whole URI, ignoring case.
            IImageResource imageResource = CollectionHelpers.Find<IImageResource>(images, resource =>
                string.Equals(resource.LittleCssUri, originalUri, StringComparison.OrdinalIgnoreCase), null);
            if (imageResource != null)
            {
                stream = imageResource.ByteContent;
            }
        }
        else
        {
            IHtmlResource htmlResource = CollectionHelpers.Find<IHtmlResource>(resources, resource =>
                String.Equals(resource.LittleCssUri, originalUri, StringComparison.OrdinalIgnoreCase), null);
            if (htmlResource != null)
            {
                stream = htmlResource.ByteContent;
            }
        }

        if (stream == null)
        {
            return ZenbeMex.Loading.ResourceLoadingAction.Skip;
        }

        // The stream belongs to the document and may have been read before, so it is rewound
        // first; setting Position needs a seekable stream.
        stream.Position = 0;
        var streamInBytes = StreamUtilities.ReadAllBytes(stream, false);
        e.SetData(streamInBytes);
        return ZenbeMex.Loading.ResourceLoadingAction.UserProvided;
    }
}
