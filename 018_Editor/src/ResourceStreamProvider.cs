/*
 * Answers a loader's stream requests from the editable document's HTML resources. InitStream takes
 * the file name from the requested path and hands over the bytes of the first resource whose name
 * matches; otherwise it tells the loader to skip the resource. CloseStream has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss.Resources;

internal sealed class ResourceStreamProvider : IStreamProvider
{
    private readonly List<IHtmlResource> _resources;

    internal ResourceStreamProvider(EditableDocument document)
    {
        _resources = document.AllResources;
    }

    public void InitStream(StreamProviderOptions options)
    {
        string fileName = Path.GetFileName(options.DefaultPath);
        if (fileName == null)
        {
            throw new InvalidOperationException(string.Format("Unable to get the file name from the path '{0}'.", options.DefaultPath));
        }

        foreach (IHtmlResource resource in _resources)
        {
            if (resource != null)
            {
                // Matching ignores case and also accepts a requested name that ends with the
                // resource name, so a request for img_logo.png is served by logo.png.
                if (fileName.Equals(resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase)
                    || fileName.EndsWith(resource.FilenameWithExtension, StringComparison.OrdinalIgnoreCase))
                {
                    options.Stream = resource.ByteContent;
                    options.ResourceLoadingType = ResourceLoadingType.UserProvided;
                    return;
                }
            }
        }

        options.ResourceLoadingType = ResourceLoadingType.SkipLoading;
    }

    public void CloseStream(StreamProviderOptions options)
    {
    }
}
