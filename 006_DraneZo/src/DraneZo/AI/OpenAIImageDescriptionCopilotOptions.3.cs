using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Options for configuring the OpenAI image description functionality.
    /// </summary>
    public class OpenAIImageDescriptionCopilotOptions : OpenAIAssistantCopilotOptionsBase, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions>
    {
        private string? _assistantName;
        private string? _imageDescriptionPrompt;
        /// <summary>
        /// Null means no detail level is set. The value is stored as given without validation.
        /// </summary>
        private string? _imageDetail;
        /// <summary>
        /// Null leaves the prompt token limit unset.
        /// </summary>
        private int? _maxPromptTokens;
        /// <summary>
        /// The constructor is private so instances come only from Create. The model default is
        /// assigned after the base constructor runs, so gpt-4o replaces any base default.
        /// </summary>
        private OpenAIImageDescriptionCopilotOptions() : base()
        {
            Model = OpenAIModels.Gpt4O;
        }

        /// <summary>
        /// Gets or sets the image detail level to use when describing the image.
        /// </summary>
        public string? ImageDetail
        {
            get => _imageDetail;
            set => _imageDetail = value;
        }
        
        /// <summary>
        /// Gets or sets the assistant's name.
        /// </summary>
        public string AssistantName
        {
            // A null or empty value reads back as "Support", so setting "" cannot store an empty
            // name. Callers always get a non-empty name.
            get => string.IsNullOrEmpty(_assistantName) ? "Support": _assistantName;
            set => _assistantName = value;
        }
        
        /// <summary>
        /// Gets or sets additional instructions for image description.
        /// </summary>
        public string ImageDescriptionPrompt
        {
            // Null and empty both fall back to "Describe the image.", so clearing the prompt
            // restores the default rather than sending an empty prompt.
            get => string.IsNullOrEmpty(_imageDescriptionPrompt) ? "Describe the image." : _imageDescriptionPrompt;
            set => _imageDescriptionPrompt = value;
        }

        /// <summary>
        /// Gets or sets the max prompt tokens for processing the image.
        /// </summary>
        public int? MaxPromptTokens
        {
            get => _maxPromptTokens;
            set => _maxPromptTokens = value;
        }

        /// <inheritdoc />
        public OpenAIImageDescriptionCopilotOptions GetOptions()
        {
            // This returns this same instance, not a copy, so later changes through either
            // reference affect both.
            return this;
        }

        /// <inheritdoc />
        public static OpenAIImageDescriptionCopilotOptions Create()
        {
            return new OpenAIImageDescriptionCopilotOptions();
        }

        /// <inheritdoc />
        public static OpenAIImageDescriptionCopilotOptions Create(Action<OpenAIImageDescriptionCopilotOptions> config)
        {
            var options = new OpenAIImageDescriptionCopilotOptions();
            // The callback runs after the defaults are set, so it can override the model. A null
            // callback throws when invoked, and an exception from the callback means no instance
            // is returned.
            config(options);
            return options;
        }

        /// <summary>
        /// Configures the model to use for image description.
        /// </summary>
        /// <param name="model">The model identifier.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        /// <summary>
        /// Configures the temperature parameter controlling randomness in generation.
        /// </summary>
        /// <param name="temperature">The temperature value.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithTemperature(double? temperature)
        {
            // Passing null clears a previously set temperature. The same applies to the other
            // nullable With methods.
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Configures the nucleus sampling parameter.
        /// </summary>
        /// <param name="topP">The top-p value.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Configures the maximum number of prompt tokens used.
        /// </summary>
        /// <param name="maxPromptTokens">The maximum prompt tokens value.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Configures the maximum number of completion tokens generated.
        /// </summary>
        /// <param name="maxCompletionTokens">The maximum completion tokens value.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Configures the system instructions for the copilot.
        /// </summary>
        /// <param name="instructions">The instructions text.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithInstructions(string instructions)
        {
            // This sets the base SystemInstructions, which is separate from
            // ImageDescriptionPrompt.
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Configures the image description prompt for the copilot.
        /// </summary>
        /// <param name="imageDescriptionPrompt">The image description prompt.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithImageDescriptionPrompt(string imageDescriptionPrompt)
        {
            ImageDescriptionPrompt = imageDescriptionPrompt;
            return this;
        }

        /// <summary>
        /// Configures the document collection for the copilot.
        /// </summary>
        /// <param name="documentCollection">The document collection.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the whole collection, so paths or documents added earlier through
            // WithDocument or the list overloads are dropped. Call this overload first if you
            // combine them.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Configures a single PdfDocument to use as input.
        /// </summary>
        /// <param name="pdfDocument">The PDF document.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            // This appends to the current collection instead of replacing it. Nothing here checks
            // for duplicates, so adding the same document twice adds it twice.
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Configures multiple PdfDocuments to use as inputs.
        /// </summary>
        /// <param name="pdfDocuments">A list of PDF documents.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Configures a single document file path to use as input.
        /// </summary>
        /// <param name="filePath">The file path to the document.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithDocument(string filePath)
        {
            // Paths are stored as given and are not checked for existence here.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Configures multiple document file paths to use as inputs.
        /// </summary>
        /// <param name="filePaths">A list of file paths to documents.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Configures the assistant's name.
        /// </summary>
        /// <param name="assistantName">The assistant name.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Configures the image detail level to use when describing the image.
        /// </summary>
        /// <param name="imageDetail">The image detail level.</param>
        /// <returns>The configured options instance.</returns>
        public OpenAIImageDescriptionCopilotOptions WithImageDetail(string imageDetail)
        {
            ImageDetail = imageDetail;
            return this;
        }
    }
}
