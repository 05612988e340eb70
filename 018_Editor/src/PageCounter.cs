/*
 * Reads a zip package from a stream and indexes its file entries by relative path. It checks that
 * the default entry holds exactly the package MIME type and that the title entry exists. Both
 * LoadDocument and GetPageCount run that check, load the descriptor, and parse the descriptor's
 * first target as the manifest before using the metadata. Descriptor and metadata stay null until
 * one of them has run. Dispose releases the archive only once and raises Disposed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.Common.Helper;
using Aspose.Zip;

/// <summary>
/// Represents a reader of zipped document packages.
/// </summary>
internal sealed class PageCounter : IAuxDisposable
{
    private readonly Archive archive;
    private bool disposed;
    private ResultHolder _fileList;
    private ExportOptions _tree;

    private readonly Dictionary<string, ArchiveEntry> storage = new Dictionary<string, ArchiveEntry>();
    
    internal PageCounter(Stream stream)
    {
        archive = new Archive(stream);
        foreach (ArchiveEntry entry in archive.Entries)
        {
            if (!entry.IsDirectory)
            {
                // Directory entries are skipped. Dictionary.Add throws if two entries map to the
                // same relative path.
                storage.Add(PathUtil.GetRelativePath(entry.Name), entry);
            }
        }
    }

    /// <summary>
    /// The package is valid only when the default entry holds exactly the e-book package MIME
    /// type and the title entry exists.
    /// </summary>
    internal bool HasValidManifest()
    {
        if (!storage.ContainsKey(LabelStrings.DefaultLabel))
        {
            return false;
        }

        using (Stream content = storage[LabelStrings.DefaultLabel].Open())
        {
            using (StreamReader sr = new StreamReader(content))
            {
                var mime = sr.ReadToEnd();

                // The whole entry content must match, ignoring case; a trailing newline or space
                // makes the package invalid.
                if (!(mime.Equals("application/epub+zip",
                    StringComparison.InvariantCultureIgnoreCase)))
                {
                    return false;
                }
            }
        }          

        return storage.ContainsKey(LabelStrings.GetTitle());
    }

    internal ResultHolder GetDescriptor()
    {
        return _fileList;
    }

    private void SetDescriptor(ResultHolder value)
    {
        _fileList = value;
    }

    internal ExportOptions GetMetadata()
    {
        return _tree;
    }

    private void SetMetadata(ExportOptions value)
    {
        _tree = value;
    }

    internal HtmlCssDocument LoadDocument()
    {
        if (!HasValidManifest())
        {
            throw new FormatException(StringResources.FileTypeInvalid);
        }

        SetDescriptor(ManifestReader.LoadFromArchive(storage));
        // Only the first target of the descriptor is used as the manifest. An empty target list
        // fails at this index.
        string path = GetDescriptor().GetContent().GetTargets()[0];
        using (Stream manifest = storage[path].Open())
        {
            // The manifest's directory is passed along with its stream to ParseManifest.
            SetMetadata(XmlConfigReader.ParseManifest(manifest, System.IO.Path.GetDirectoryName(path)));
        }
        HtmlCssDocument document = HtmlResourceMerger.MergeHtmlDocument(GetMetadata().Fonts, GetMetadata().Styles, storage);

        // Without a license, the merged document is cut down and gets an added stylesheet and
        // banner before it is returned.
        if (!LicenseLoader2.IsLicensed())
        {
            ApplyEvaluationLimit(document);
        }
        
        return document;
    }

    internal int GetPageCount()
    {
        if (!HasValidManifest())
        {
            throw new FormatException(StringResources.FileTypeInvalid);
        }

        SetDescriptor(ManifestReader.LoadFromArchive(storage));
        string path = GetDescriptor().GetContent().GetTargets()[0];
        using (Stream manifest = storage[path].Open())
        {
            SetMetadata(XmlConfigReader.ParseManifest(manifest, System.IO.Path.GetDirectoryName(path)));
        }
        // The page count is the number of style items in the parsed manifest, and no document is
        // merged.
        return GetMetadata().Styles.Items.Count;
    }

    internal static int CountPages(Stream stream)
    {
        if (stream == null)
        {
            throw new ArgumentNullException("stream");
        }

        // The package is read from a copy. The caller's stream position is put back once the count
        // is known.
        long position = stream.Position;
        MemoryStream copy = new MemoryStream();
        StreamUtilities.CopyStream(stream, copy, false);
        int count;
        using (PageCounter counter = new PageCounter(copy))
        {
            count = counter.GetPageCount();
        }
        stream.Position = position;
        return count;
    }

    private static void ApplyEvaluationLimit(HtmlCssDocument document)
    {
        if (LicenseLoader2.IsLicensed())
        {
            return;
        }

        // The limit is 20% of the node count, including the root, rounded by Convert.ToInt32. For
        // example, 1000 nodes give a limit of 200, while fewer than 500 nodes give a limit under
        // 100 and leave the document unchanged.
        int limit = Convert.ToInt32(document.GetStyleFactory().TreeLink.CountDescendants(true) * 0.2);
        if (limit < 100)
        {
            return;
        }

        // Whole top-level children are subtracted from the limit in order. The first child that
        // reaches the remaining limit has its last node in depth-first order unwrapped repeatedly
        // until the counted traversal falls below that limit, and later children are not visited.
        foreach (NodeWrapper node in document.GetStyleFactory().ChildNodes())
        {
            int count = node.TreeLink.CountDescendants(true);
            if (limit <= count)
            {
                while (limit <= count)
                {
                    List<TreeNode<NodeWrapper>> nodes = node.TreeLink.TraverseFromSelf(TraversalStrategy.DepthFirst, ScanDirection.Forward);
                    count = nodes.Count;
                    nodes[nodes.Count - 1].Unwrap();
                }
                break;
            }
            limit -= count;
        }

        Guid guid = Guid.NewGuid();
        // A new GUID gives the added stylesheet a unique name.
        CssStylesheet stylesheet = new CssStylesheet(string.Concat(guid.ToString(), ".css"));
        document.GetSheets().Add(stylesheet);
        EvaluationBanner.Insert(document, stylesheet);
    }

    public void Dispose()
    {
        // The flag makes repeated calls do nothing, so the archive is disposed and the event
        // raised only once.
        if (disposed)
        {
            return;
        }

        archive.Dispose();
        disposed = true;
        // The handler is copied to a local first, so an unsubscribe between the null check and the
        // call cannot turn it null.
        EventHandler handler = Disposed;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    public bool IsDisposed { get { return disposed; } }

    public event EventHandler Disposed;
}
