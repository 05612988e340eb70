/*
 * Loads a PowerPoint presentation from the request stream using options built from
 * PresentationLoadOptions, maps password failures to the converter's own exceptions and applies
 * font substitutes afterwards. Whether the file is password protected is read once from the stream
 * and cached, and DoLoad uses that answer to drop any supplied password for unprotected files.
 * Both DoLoad and the protection check rewind the shared Source stream before reading, so either
 * may run first. When SkipExternalResources is set, a nested callback limits external resource
 * loading to whitelisted entries.
 */
using Aspose.Slides;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Initializes an instance from PowerPoint presentation.
/// </summary>
internal sealed class ProtectedPresentationLoader
    : LoadedDocument<Presentation>,
        IDocumentLoader2,
        IArchiveDocument
{
    /// <summary>
    /// Holds the font directories given to the constructor, or an empty list when null was passed,
    /// and supplies the font folders at load time.
    /// </summary>
    private readonly List<string> resourceWhitelist;
    /// <summary>
    /// Stays null until IsPasswordProtected first reads the stream, then caches the answer.
    /// </summary>
    private bool? isPasswordProtected;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProtectedPresentationLoader"/> class.
    /// </summary>
    /// <param name="request">Request that provides the presentation.</param>
    /// <param name="fontDirectories">Font directories used for fonts searching.</param>
    internal ProtectedPresentationLoader(ConvertRequestBuilder request, List<string> fontDirectories)
        : this(request, fontDirectories, new ConverterRegistry())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProtectedPresentationLoader"/> class.
    /// </summary>
    /// <param name="request">Request that provides the presentation.</param>
    /// <param name="fontDirectories">The font directories.</param>
    /// <param name="settings">The load settings.</param>
    internal ProtectedPresentationLoader(
        ConvertRequestBuilder request,
        List<string> fontDirectories,
        LoadSettings settings)
        : base(request, settings)
    {
        this.resourceWhitelist = fontDirectories ?? new List<string>();
    }

    /// <summary>
    /// Performs loading.
    /// </summary>
    public override void DoLoad()
    {
        PresentationLoadOptions loadOptions = (PresentationLoadOptions)LoadOptions;
        Aspose.Slides.LoadOptions aLoadOptions = CreateLoadOptions(loadOptions, this.resourceWhitelist);
        // For an unprotected file any password from the options is cleared, so a password is only
        // used to open protected files.
        if (!IsPasswordProtected)
        {
            aLoadOptions.Password = null;
        }

        try
        {
            // Rewinds because IsPasswordProtected may already have read the stream.
            Source.Seek(0, SeekOrigin.Begin);
            document = DocumentLoader2.LoadCadWithOptions((Stream)Source, aLoadOptions);
        }
        catch (Aspose.Slides.InvalidPasswordException)
        {
            // InvalidPasswordException with no supplied password means one is required; with a
            // supplied password, that password was wrong.
            if (String.IsNullOrEmpty(loadOptions.Password))
            {
                throw new PasswordRequiredException(Source);
            }
            else
            {
                throw new IncorrectPasswordException();
            }
        }
        // Substitutes act on the loaded document, so they are applied only after a successful
        // load.
        ApplyFontSubstitutes(document, loadOptions);
    }

    /// <summary>
    /// IsPasswordProtected property implementation.
    /// </summary>
    public bool IsPasswordProtected
    {
        get
        {
            if (!isPasswordProtected.HasValue)
            {
                // Runs on first access only; later reads return the cached value without touching
                // the stream.
                Source.Seek(0, SeekOrigin.Begin);
                IPresentationInfo info = PresentationFactory.Instance.GetPresentationInfo((Stream)Source);
                isPasswordProtected = info.IsPasswordProtected;
            }

            return isPasswordProtected.Value;
        }
    }

    /// <summary>
    /// DocumentInfo property implementation.
    /// </summary>
    public override IDocumentInfo DocumentInfo
    {
        get
        {
            return new PresentationDocumentInfo(
                GetDocument(),
                Source,
                Source,
                IsPasswordProtected);
        }
    }

    /// <summary>
    /// Page count implementation.
    /// </summary>
    public override int GetPageCount2()
    {
        return GetDocument().Slides.Count;
    }

    /// <summary>
    /// Copies each optional setting only when present: the resource callback when
    /// SkipExternalResources is true, and the password and default font when non-empty. Font
    /// folders are always set, as an empty array when there are none.
    /// </summary>
    private static Aspose.Slides.LoadOptions CreateLoadOptions(PresentationLoadOptions loadOptions, IList<string> fontFolders)
    {
        var aLoadOptions = new Aspose.Slides.LoadOptions();

        if (loadOptions.SkipExternalResources)
        {
            var resourceLoadingCallback = new WhitelistResourceCallback(loadOptions);
            aLoadOptions.ResourceLoadingCallback = resourceLoadingCallback;
        }

        if (!string.IsNullOrEmpty(loadOptions.Password))
        {
            aLoadOptions.Password = loadOptions.Password;
        }

        if (!string.IsNullOrEmpty(loadOptions.DefaultFont))
        {
            // A single default font serves both regular and Asian text.
            aLoadOptions.DefaultRegularFont = loadOptions.DefaultFont;
            aLoadOptions.DefaultAsianFont = loadOptions.DefaultFont;
        }

        aLoadOptions.DocumentLevelFontSources.FontFolders = fontFolders.ToArray();

        return aLoadOptions;
    }
    
    private static void ApplyFontSubstitutes(Presentation result, PresentationLoadOptions loadOptions)
    {
        // A null FontSubstitutes list makes this comparison false, so nothing is replaced.
        if (loadOptions.FontSubstitutes?.Count > 0)
        {
            foreach (FontSubstitute fontSubstitute in loadOptions.FontSubstitutes)
            {
                IFontData originalFontData = new FontData(fontSubstitute.OriginalFontName);
                IFontData substitutedFontData = new FontData(fontSubstitute.SubstituteFontName);
                result.FontsManager.ReplaceFont(originalFontData, substitutedFontData);
            }
        }
    }

    private sealed class WhitelistResourceCallback : IResourceLoadingCallback
    {
        private readonly IList<string> whitelistedResources;

        public WhitelistResourceCallback(IResourceLoadingOptions options)
        {
            // A null whitelist becomes an empty list, which causes every resource to be skipped.
            whitelistedResources = options.WhitelistedResources ?? new List<string>();
        }
        
        public ResourceLoadingAction ResourceLoading(IResourceLoadingArgs args)
        {
            // A resource loads normally when any whitelist entry is a substring of its original
            // URI. For example, the entry images matches images/logo.png, while fonts/a.ttf is
            // skipped.
            if (whitelistedResources.Any(args.OriginalUri.Contains))
            {
                return ResourceLoadingAction.Default;
            }

            return ResourceLoadingAction.Skip;
        }
    }
}
