/*
 * Shared context for one generation run. It hands out sequential ids and keeps the encoder
 * options, a graphics-state tracker and a source validator. It also forwards most lookups to the
 * signer it was built with. The constructor can pre-fill the id map: with capacity 3 it maps 0→1,
 * 1→2, 2→3 and leaves the last id at 3, so the next item gets 4.
 */
using System.Collections.Generic;

internal sealed class GenerationContext
{
    private readonly Dictionary<int, int> idMap = new Dictionary<int, int>();

    private int lastId;

    private readonly PdfSigner signer;

    private readonly GraphicsStateTracker stateTracker;

    private readonly TiffEncoderOptions options;

    private SourceValidator validator;

    /// <summary>
    /// The tracker receives `this` before `options` and `validator` are assigned, so anything it
    /// reads from this context during construction sees those fields as null.
    /// </summary>
    public GenerationContext(PdfSigner signer, TiffEncoderOptions options, int capacity = 0)
    {
        this.signer = signer;
        stateTracker = new GraphicsStateTracker(this);
        this.options = options;
        validator = new SourceValidator();
        for (int i = 0; i < capacity; i++)
        {
            idMap.Add(i, NextId());
        }
    }

    internal Dictionary<int, int> GetIdMap()
    {
        return idMap;
    }

    /// <summary>
    /// Pre-increment starts at 1, so an id from here is never 0; `IndexedItem6` treats 0 as "assign
    /// a new id".
    /// </summary>
    internal int NextId()
    {
        return ++lastId;
    }

    internal TiffEncoderOptions GetSettings()
    {
        return options;
    }

    internal FontCache7 GetCodeGen()
    {
        return signer.GetSignatureHash();
    }

    internal NameTable6 GetNameTable()
    {
        return signer.GetDocumentSettings();
    }

    internal ChannelRegistry GetWriter()
    {
        return signer.GetCatalog();
    }

    internal NodeTree3 GetReader()
    {
        return signer.GetResources();
    }

    internal RecordMetadata GetScope()
    {
        return signer.GetDocumentInfo();
    }

    internal ItemCollection9 GetRegistry()
    {
        return signer.GetAppearance();
    }

    internal PdfStandardSecurity GetLocator()
    {
        return signer.GetSignatureField();
    }

    internal GraphicsStateTracker GetSession()
    {
        return stateTracker;
    }

    /// <summary>
    /// Forwards to the options' `IsGrayscaleModel`, so this flag reflects the encoder options
    /// alone.
    /// </summary>
    internal bool IsEnabled()
    {
        return options.IsGrayscaleModel();
    }

    internal PdfSigner GetHost()
    {
        return signer;
    }

    internal SourceValidator GetState()
    {
        return validator;
    }
}
