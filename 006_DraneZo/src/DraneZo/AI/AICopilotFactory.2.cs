namespace DraneZo.AI
{
    /// <summary>
    /// Provides methods for creating specialized AI agents that leverage summary, chat, image description, and OCR features.
    /// </summary>
    public static class AICopilotFactory
    {
        /// <summary>
        /// Creates a summary copilot using the specified client and options.
        /// </summary>
        /// <typeparam name="TOptions">Type of options used to summarize a file.</typeparam>
        /// <param name="client">Client that is used for requests.</param>
        /// <param name="options"><see cref="ISummaryClient"/> options: used with certain <see cref="ISummaryCopilot"/> to configure it.</param>
        /// <returns>An <see cref="ISummaryCopilot"/> instance configured with the specified client and options, capable of generating summaries.</returns>
        public static ISummaryCopilot CreateSummaryCopilot<TOptions>(ISummaryClient<TOptions> client, ISummaryCopilotOptions<TOptions> options)
        {
            // Construction is left entirely to the client. The factory adds no checks or defaults,
            // and a null client throws NullReferenceException.
            return client.GetSummaryCopilot(options);
        }

        /// <summary>
        /// Creates a chat copilot using the specified client and options.
        /// </summary>
        /// <typeparam name="TOptions">Type of options used for chat copilot configuration.</typeparam>
        /// <param name="client">Client that is used for requests.</param>
        /// <param name="options"><see cref="IChatClient"/> options: used with certain <see cref="IChatCopilot"/> to configure it.</param>
        /// <returns>An <see cref="IChatCopilot"/> instance configured with the specified client and options.</returns>
        public static IChatCopilot CreateChatCopilot<TOptions>(IChatClient<TOptions> client, IChatCopilotOptions<TOptions> options)
        {
            // Which copilot is returned, and how the options apply, depends only on the client's
            // GetChatCopilot.
            return client.GetChatCopilot(options);
        }

        /// <summary>
        /// Creates an image description copilot using the specified client and options.
        /// </summary>
        /// <typeparam name="TOptions">Type of options used to describe an image.</typeparam>
        /// <param name="client">Client that is used for requests.</param>
        /// <param name="options"><see cref="IImageDescriptionClient"/> options: used with certain <see cref="IImageDescriptionCopilot"/> to configure it.</param>
        /// <returns>An <see cref="IImageDescriptionCopilot"/> instance configured with the specified client and options.</returns>
        public static IImageDescriptionCopilot CreateImageDescriptionCopilot<TOptions>
            (IImageDescriptionClient<TOptions> client, IImageDescriptionCopilotOptions<TOptions> options)
        {
            // The options type must match the client's TOptions; the compiler enforces this
            // through the shared type parameter.
            return client.GetImageDescriptionCopilot(options);
        }

        /// <summary>
        /// Creates an OCR copilot using the specified client and options.
        /// </summary>
        /// <typeparam name="TOptions">Type of options used to recognize file content.</typeparam>
        /// <param name="client">Client that is used for requests</param>
        /// <param name="options"><see cref="IOcrClient"/> options: used with certain <see cref="IOcrCopilot"/> to configure it.</param>
        /// <returns>an <see cref="IOcrCopilot"/> instance configured with the specified client and options.</returns>
        public static IOcrCopilot CreateOcrCopilot<TOptions>(IOcrClient<TOptions> client, IOcrCopilotOptions<TOptions> options)
        {
            // Delegates to the client, so any validation of options happens inside GetOcrCopilot.
            return client.GetOcrCopilot(options);
        }
    }
}
