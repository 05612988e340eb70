using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a set of options for configuring an OpenAI assistant used in summarization and question answering.
    /// </summary>
    public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
    {
        private string assistantName;
        private string summaryPrompt;
        private bool initialized;

        /// <summary>
        /// Private so instances come only from the Create overloads. Every instance is marked
        /// initialized before any caller configuration runs.
        /// </summary>
        private OpenAISummaryCopilotOptions()
        {
            SetInitialized(true);
        }

        internal bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Internal callers may clear the flag. Nothing in this class resets it after construction.
        /// </summary>
        internal void SetInitialized(bool value)
        {
            initialized = value;
        }

        /// <summary>
        /// Gets or sets the summary prompt for the assistant.
        /// </summary>
        /// <value>The summary prompt for the assistant.</value>
        public string SummaryPrompt
        {
            get
            {
                // Null and empty both fall back to the default prompt, so assigning an empty
                // string restores it. The getter never returns null or empty, though the field
                // keeps what was assigned.
                if (string.IsNullOrEmpty(summaryPrompt))
                {
                    return "Summarize these documents with all the essential information.";
                }

                return summaryPrompt;
            }
            set
            {
                summaryPrompt = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the assistant.
        /// </summary>
        /// <value>The name of the assistant.</value>
        public string AssistantName
        {
            get
            {
                // Null and empty both fall back to the default name, so assigning an empty string
                // restores it and the getter never returns null or empty.
                if (string.IsNullOrEmpty(assistantName))
                {
                    return "PDF Assistant";
                }

                return assistantName;
            }
            set
            {
                assistantName = value;
            }
        }

        /// <summary>
        /// Gets the options for configuring an OpenAI assistant.
        /// </summary>
        /// <returns>An instance of OpenAISummaryCopilotOptions.</returns>
        public OpenAISummaryCopilotOptions GetOptions()
        {
            // Returns this same instance, not a copy, so changes made through the result also
            // change these options.
            return this;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> with default options.
        /// </summary>
        /// <returns>A new <see cref="OpenAISummaryCopilotOptions"/> instance.</returns>
        public static OpenAISummaryCopilotOptions Create()
        {
            return new OpenAISummaryCopilotOptions();
        }

        /// <summary>
        /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> with custom configuration.
        /// </summary>
        /// <param name="config">An action to configure the options.</param>
        /// <returns>A <see cref="OpenAISummaryCopilotOptions"/> instance.</returns>
        public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
        {
            var copilotOptions = new OpenAISummaryCopilotOptions();
            // The initialized flag is already set when config runs. A null config throws
            // NullReferenceException on invocation, and an exception thrown by config propagates
            // with no instance returned.
            config(copilotOptions);
            return copilotOptions;
        }

        /// <summary>
        /// Sets the model for the OpenAI assistant.
        /// </summary>
        /// <param name="model">The model to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithModel(string model)
        {
            // Like every With method here, this changes this instance and returns it for chaining.
            // No value is validated at this level.
            Model = model;
            return this;
        }

        /// <summary>
        /// Sets the temperature for the assistant's output.
        /// </summary>
        /// <param name="temperature">The temperature value to set. Higher values make the output more random, lower values make it more deterministic.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
        {
            // Null is stored as is, leaving the value unset rather than zero.
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Sets the top-p sampling value for the assistant's output.
        /// </summary>
        /// <param name="topP">The top-p sampling value to set. It determines the cumulative probability of the tokens to sample from.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of prompt tokens for the assistant's input.
        /// </summary>
        /// <param name="maxPromptTokens">The maximum number of prompt tokens to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of completion tokens for the assistant's output.
        /// </summary>
        /// <param name="maxCompletionTokens">The maximum number of completion tokens to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Sets the instructions for the assistant.
        /// </summary>
        /// <param name="instructions">The instructions to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Sets the summary prompt for the assistant.
        /// </summary>
        /// <param name="summaryPrompt">The summary prompt to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
        {
            SummaryPrompt = summaryPrompt;
            return this;
        }

        /// <summary>
        /// Sets the documents for summarization and question answering.
        /// </summary>
        /// <param name="documentCollection">The documents to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // Replaces the whole collection reference, so any documents added earlier through the
            // WithDocument or list overloads are dropped. Call this before adding single
            // documents.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Takes a document of specific type for summarization and question answering.
        /// </summary>
        /// <param name="textDocument">The TextDocument to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Appends to whichever collection is current at the time of the call. The same
            // document added twice is held twice.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Takes a collection of documents of specific type for summarization and question answering.
        /// </summary>
        /// <param name="textDocuments">The collection of TextDocuments to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // Entries are appended in list order after any already present, with no duplicate
            // check.
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }
        /// <summary>
        /// Takes a document of specific type for summarization and question answering.
        /// </summary>
        /// <param name="pdfDocument">The PdfDocument to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Takes a collection of documents of specific type for summarization and question answering.
        /// </summary>
        /// <param name="pdfDocuments">The collection of PdfDocuments to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Takes a document path of specific type for summarization and question answering.
        /// </summary>
        /// <param name="filePath">The FilePath to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocument(string filePath)
        {
            // The path is stored exactly as given and is not checked for existence here.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Takes a collection of document paths of specific type for summarization and question answering.
        /// </summary>
        /// <param name="filePaths">The collection of FilePaths to set.</param>
        /// <returns>The updated instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }


        /// <summary>
        /// Sets the name of the assistant.
        /// </summary>
        /// <param name="assistantName">The name of the assistant.</param>
        /// <returns>A <see cref="OpenAISummaryCopilotOptions"/> instance.</returns>
        public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
        {
            // Passing null or empty makes AssistantName report the default name again.
            AssistantName = assistantName;
            return this;
        }
    }
}
