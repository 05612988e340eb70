using DraneZo.Text;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using DraneZo.AI;

namespace DraneZo.AI;

/// <summary>
/// Represents an OpenAI image description copilot that extracts and processes images from PDF documents using the image description pattern.
/// </summary>
public class OpenAIImageDescriptionCopilot : IImageDescriptionCopilot
{
    /// <summary>
    /// Set only by the public constructor; the internal one leaves it null.
    /// </summary>
    private readonly IOpenAIClient? _openaiClient;
    private readonly OpenAIImageDescriptionCopilotOptions? _options;
    /// <summary>
    /// Set only by the internal constructor, where it replaces the describer that would otherwise
    /// be built from the client.
    /// </summary>
    private readonly IImageDescriber? _copilot;

    /// <summary>
    /// Initializes a new instance of the <see cref="OpenAIImageDescriptionCopilot"/> class.
    /// </summary>
    /// <param name="client">The OpenAI client.</param>
    /// <param name="options">Image description copilot options wrapping OpenAI-specific options.</param>
    public OpenAIImageDescriptionCopilot(IOpenAIClient client, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions> options) : base()
    {
        _openaiClient = client;
        // The options are read once, at construction, so later changes to the wrapper object are
        // not picked up.
        _options = options.GetOptions();
    }

    internal OpenAIImageDescriptionCopilot(IImageDescriber copilot, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions> options) : base()
    {
        _options = options.GetOptions();
        _copilot = copilot;
    }

    /// <summary>
    /// Extracts and processes images from PDF documents using the image description pattern.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Generated image descriptions.</returns>
    public async Task<List<ImageDescriptionResult>> GetImageDescriptionsAsync(System.Threading.CancellationToken? cancellationToken = null)
    {
        // The uploader and session are built on every call even when an injected describer is
        // used; with the internal constructor the client is null here and only the null-forgiving
        // operator lets this compile.
        CopilotFileUploader pce = new (_openaiClient!, StringDecoder2.GetString(1581214569), 512d, true);
        AssistantSession2 session = new (_openaiClient!);
        // An injected describer takes priority; otherwise one is built from this call's uploader,
        // session and options.
        IImageDescriber copilot = _copilot ?? new OpenAiImageDescriber(pce, session, _options!);

        // Assumes the options were set by a constructor; a wrapper that returns null would cause a
        // NullReferenceException here.
        return await copilot.DescribeImagesAsync(_options!.DocumentCollection, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Indicates whether the copilot is configured with a context.
    /// </summary>
    public bool HasContext => false;
}
