/*
 * Holds the state of one export run: where output goes, how files are named and encoded, which
 * handlers and serializers apply, and the component collections derived from a content source.
 * Those collections are built lazily from the content source and discarded whenever the source is
 * replaced, so they never outlive the source that produced them. The output location can be filled
 * from a URL, a plain path, or a URL plus a name suffix, and CloneWithLocator produces a shallow
 * per-URL copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Holds the settings and components used while exporting resources.
/// </summary>
internal sealed class ResourceContext3
{
    /// <summary>
    /// Lazily filled caches, one per component set; null means the set has not been built from the
    /// current content source yet.
    /// </summary>
    private ItemCollection2 primaryHandle;
    private ItemCollection2 secondaryHandle;
    private ItemCollection2 tertiaryHandle;
    private FeatureSetFactory contentSource;
    private IStringTransform2 layout;
    private LinkResolverBase theme;
    private IExporter profile;
    private ISerializer2 options;
    private MatchRule primaryHandler;
    private MatchRule secondaryHandler;
    private int itemCount;
    private TaggedElementBase session;
    private Url locator;
    private ReaderOptions2 metadata;
    private List<MediaType> attachments;
    private string outputDirectory;
    private string fileName;
    private string fileExtension;
    private bool isEmbedded;
    private bool isCompressed;
    private Encoding textEncoding;

    internal IStringTransform2 GetLayout()
    {
        return this.layout;
    }

    internal void SetLayout(IStringTransform2 value)
    {
        this.layout = value;
    }

    internal LinkResolverBase GetTheme()
    {
        return this.theme;
    }

    internal void SetTheme(LinkResolverBase value)
    {
        this.theme = value;
    }

    internal IExporter GetProfile()
    {
        return this.profile;
    }

    internal void SetProfile(IExporter value)
    {
        this.profile = value;
    }

    internal ISerializer2 GetOptions()
    {
        return this.options;
    }

    internal void SetOptions(ISerializer2 value)
    {
        this.options = value;
    }

    internal MatchRule GetPrimaryHandler()
    {
        return this.primaryHandler;
    }

    internal void SetPrimaryHandler(MatchRule value)
    {
        this.primaryHandler = value;
    }

    internal MatchRule GetSecondaryHandler()
    {
        return this.secondaryHandler;
    }

    internal void SetSecondaryHandler(MatchRule value)
    {
        this.secondaryHandler = value;
    }

    internal int GetItemCount()
    {
        return this.itemCount;
    }

    internal void SetItemCount(int value)
    {
        this.itemCount = value;
    }

    internal TaggedElementBase GetSession()
    {
        return this.session;
    }

    internal void SetSession(TaggedElementBase value)
    {
        this.session = value;
    }

    internal Url GetLocator()
    {
        return this.locator;
    }

    /// <summary>
    /// Private, so within this class only CloneWithLocator assigns the locator, and only on the
    /// copy.
    /// </summary>
    private void SetLocator(Url value)
    {
        this.locator = value;
    }

    internal ReaderOptions2 GetMetadata()
    {
        return this.metadata;
    }

    internal void SetMetadata(ReaderOptions2 value)
    {
        this.metadata = value;
    }

    internal List<MediaType> GetAttachments()
    {
        return this.attachments;
    }

    internal void SetAttachments(List<MediaType> value)
    {
        this.attachments = value;
    }

    internal string GetOutputDirectory()
    {
        return this.outputDirectory;
    }

    internal void SetOutputDirectory(string value)
    {
        this.outputDirectory = value;
    }

    internal string GetFileName()
    {
        return this.fileName;
    }

    internal void SetFileName(string value)
    {
        this.fileName = value;
    }

    internal string GetFileExtension()
    {
        return this.fileExtension;
    }

    internal void SetFileExtension(string value)
    {
        this.fileExtension = value;
    }

    internal bool GetIsEmbedded()
    {
        return this.isEmbedded;
    }

    internal void SetIsEmbedded(bool value)
    {
        this.isEmbedded = value;
    }

    internal bool GetIsCompressed()
    {
        return this.isCompressed;
    }

    internal void SetIsCompressed(bool value)
    {
        this.isCompressed = value;
    }

    internal Encoding GetTextEncoding()
    {
        return this.textEncoding;
    }

    internal void SetTextEncoding(Encoding value)
    {
        this.textEncoding = value;
    }

    internal FeatureSetFactory GetContentSource()
    {
        return this.contentSource;
    }

    internal void SetContentSource(FeatureSetFactory value)
    {
        // Dropping the three caches forces the next GetPrimaryHandle, GetSecondaryHandle or
        // GetTertiaryHandle call to rebuild from the new source, so components created by a
        // previous source are never returned.
        this.secondaryHandle = null;
        this.tertiaryHandle = null;
        this.primaryHandle = null;
        this.contentSource = value;
    }

    internal ItemCollection2 GetPrimaryHandle()
    {
        // Requires a content source to be set before the first call; the factory is then called
        // once and its result is reused until SetContentSource runs again.
        if (this.primaryHandle == null)
        {
            this.primaryHandle = this.GetContentSource().CreateDefaultComponents();
        }

        return this.primaryHandle;
    }

    internal ItemCollection2 GetSecondaryHandle()
    {
        if (this.secondaryHandle == null)
        {
            this.secondaryHandle = this.GetContentSource().CreateAlternateComponents();
        }

        return this.secondaryHandle;
    }

    internal ItemCollection2 GetTertiaryHandle()
    {
        if (this.tertiaryHandle == null)
        {
            this.tertiaryHandle = this.GetContentSource().CreateMinimalComponents();
        }

        return this.tertiaryHandle;
    }

    public void SetFromLocator(Url url)
    {
        // The comparison is ordinal, so the protocol must match exactly, including case; any other
        // protocol throws before the path fields change.
        if (!string.Equals(StringDecoder2.GetString(1580261927), url.Protocol, StringComparison.Ordinal))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580261947));
        }

        this.SetFromPath(url.Href);
    }

    public void SetFromPath(string path)
    {
        this.SetOutputDirectory(Path.GetDirectoryName(path));
        // Path.GetDirectoryName yields an empty string or null for a bare file name such as
        // "a.txt", so a path without a directory part is rejected here.
        if (string.IsNullOrEmpty(this.GetOutputDirectory()))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580261947));
        }

        // A fixed string is appended to the directory before it is stored, and the file name keeps
        // its extension.
        this.SetOutputDirectory(this.GetOutputDirectory() + StringDecoder2.GetString(1580711810));
        this.SetFileName(Path.GetFileName(path));
    }

    public ResourceContext3 CloneWithLocator(Url url)
    {
        // MemberwiseClone is shallow: the copy shares every reference field, including the cached
        // component collections and handlers. Attachments are reset so the copy starts without the
        // original's list.
        var clone = (ResourceContext3)this.MemberwiseClone();
        clone.SetLocator(url);
        clone.SetAttachments(null);
        return clone;
    }

    public void SetFromLocatorAndSuffix(Url url, string suffix)
    {
        // For this one protocol the Href is ignored, and the name and directory come from fixed
        // strings; Path.GetFullPath resolves the directory against the current working directory.
        if (url.Protocol == StringDecoder2.GetString(1580271860))
        {
            this.SetFileName(StringDecoder2.GetString(1580720089) + suffix);
            this.SetOutputDirectory(Path.GetFullPath(StringDecoder2.GetString(1580262108)));
            return;
        }

        // Example: an Href ending in "report.html" with suffix "_1" gives the file name
        // "report_1". An Href with no file part falls back to the same fixed name used above.
        string name = Path.GetFileNameWithoutExtension(url.Href);
        if (string.IsNullOrEmpty(name))
        {
            name = StringDecoder2.GetString(1580720089);
        }

        this.SetFileName(name + suffix);
        // There is no empty check here as in SetFromPath; a null directory concatenates as an
        // empty string.
        this.SetOutputDirectory(Path.GetDirectoryName(url.Href) + StringDecoder2.GetString(1580711810));
    }

    private MatchRule CreateMatchRule(ContentKind2 kind, Url url)
    {
        // Any accepts everything, Prefix and Origin build their rule from the given URL, and any
        // other kind throws ArgumentException.
        switch (kind)
        {
            case ContentKind2.Any:
                return new AcceptAllFilter3();

            case ContentKind2.Prefix:
                return new UrlPrefixRule(url);

            case ContentKind2.Origin:
                return new OriginMatcher(url);

            default:
                throw new ArgumentException(StringDecoder2.GetString(1580262103));
        }
    }
}
