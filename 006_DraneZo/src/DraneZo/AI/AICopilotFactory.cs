namespace DraneZo.AI;

/// <summary>
/// Factory for creating AI copilot instances from AI clients.
/// </summary>
public static class AICopilotFactory
{
    /// <summary>
    /// Creates a summary copilot from the specified client and configuration.
    /// </summary>
    /// <typeparam name="TOptions">The options type used by the client.</typeparam>
    /// <param name="client">The AI client.</param>
    /// <param name="options">The summary copilot configuration.</param>
    /// <returns>A configured <see cref="ISummaryCopilot"/> instance.</returns>
    public static ISummaryCopilot CreateSummaryCopilot<TOptions>(ISummaryClient<TOptions> client, ISummaryCopilotOptions<TOptions> options) => client.GetSummaryCopilot(options);

    /// <summary>
    /// Creates a chat copilot from the specified client and configuration.
    /// </summary>
    /// <typeparam name="TOptions">The options type used by the client.</typeparam>
    /// <param name="client">The AI client.</param>
    /// <param name="options">The chat copilot configuration.</param>
    /// <returns>A configured <see cref="IChatCopilot"/> instance.</returns>
    public static IChatCopilot CreateChatCopilot<TOptions>(IChatClient<TOptions> client, IChatCopilotOptions<TOptions> options) => client.GetChatCopilot(options);

    /// <summary>
    /// Creates an image description copilot from the specified client and configuration.
    /// </summary>
    /// <typeparam name="TOptions">The options type used by the client.</typeparam>
    /// <param name="client">The AI client.</param>
    /// <param name="options">The image description copilot configuration.</param>
    /// <returns>A configured <see cref="IImageDescriptionCopilot"/> instance.</returns>
    public static IImageDescriptionCopilot CreateImageDescriptionCopilot<TOptions>(IImageDescriptionClient<TOptions> client, IImageDescriptionCopilotOptions<TOptions> options) => client.GetImageDescriptionCopilot(options);

    /// <summary>
    /// Creates an OCR copilot from the specified client and configuration.
    /// </summary>
    /// <typeparam name="TOptions">The options type used by the client.</typeparam>
    /// <param name="client">The AI client.</param>
    /// <param name="options">The OCR copilot configuration.</param>
    /// <returns>A configured <see cref="IOcrCopilot"/> instance.</returns>
    public static IOcrCopilot CreateOcrCopilot<TOptions>(IOcrClient<TOptions> client, IOcrCopilotOptions<TOptions> options) => client.GetOcrCopilot(options);
}
