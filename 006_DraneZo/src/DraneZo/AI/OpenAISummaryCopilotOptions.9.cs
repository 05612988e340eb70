using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
	/// <summary>
	/// Configuration options for OpenAI Summary Copilot
	/// </summary>
	public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
	{
		private string _assistantName;
		private string _summaryPrompt;
		/// <summary>
		/// Backs IsSummaryEnabled and SetSummaryEnabled, and starts as true.
		/// </summary>
		private bool disableFileSearch = true;

		/// <summary>
		/// Private constructor to enforce factory method usage.
		/// </summary>
		private OpenAISummaryCopilotOptions()
		{
			// Every instance starts with the summary flag on.
			this.SetSummaryEnabled(true);
		}

		internal bool IsSummaryEnabled()
		{
			return this.disableFileSearch;
		}

		internal void SetSummaryEnabled(bool value)
		{
			this.disableFileSearch = value;
		}

		/// <summary>
		/// Prompt for summarizing the provided text document
		/// </summary>
		public string SummaryPrompt
		{
			// A null or empty value falls back to the default prompt, so setting an empty string
			// restores the default even though that value is still stored.
			get => string.IsNullOrEmpty(_summaryPrompt) == true ? "Write a summary of the provided text" : _summaryPrompt;
			set => _summaryPrompt = value;
		}

		public string AssistantName
		{
			// Same fallback as SummaryPrompt: a null or empty value yields the default assistant
			// name.
			get => string.IsNullOrEmpty(_assistantName) == true ? "PDF API Summary Assistant" : _assistantName;
			set => _assistantName = value;
		}

		public OpenAISummaryCopilotOptions GetOptions()
		{
			// Returns this instance, not a copy, so changes made through the result affect these
			// options.
			return this;
		}

		/// <summary>
		/// Creates new summary options using the fluent builder pattern
		/// </summary>
		/// <returns>New options builder instance</returns>
		public static OpenAISummaryCopilotOptions Create()
		{
			return new OpenAISummaryCopilotOptions();
		}

		/// <summary>
		/// Creates and configures summary options using the provided configuration action
		/// </summary>
		/// <param name="config">Configuration action to apply</param>
		/// <returns>Configured options instance</returns>
		public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
		{
			var options = new OpenAISummaryCopilotOptions();
			// The delegate runs on the new instance before it is returned. A null config throws
			// NullReferenceException, and an exception from config means no options are returned.
			config(options);
			return options;
		}

		/// <summary>
		/// Sets the model to use for summary generation
		/// </summary>
		/// <param name="model">Model name (e.g., "gpt-3.5-turbo", "gpt-4")</param>
		/// <returns>Same options instance for method chaining</returns> 
		public OpenAISummaryCopilotOptions WithModel(string model)
		{
			// Stored as given; this method does no validation of the name.
			Model = model;
			return this;
		}

		/// <summary>
		/// Sets the temperature for response generation
		/// </summary>
		/// <param name="temperature">Temperature value (0.0 to 2.0)</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
		{
			// Stored as given, with no range check here, and null is accepted.
			Temperature = temperature;
			return this;
		}

		/// <summary>
		/// Sets the top-p value for response generation
		/// </summary>
		/// <param name="topP">Top-p value (0.0 to 1.0)</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithTopP(double? topP)
		{
			TopP = topP;
			return this;
		}

		/// <summary>
		/// Sets the maximum number of tokens allowed in the prompt
		/// </summary>
		/// <param name="maxPromptTokens">Maximum prompt tokens</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
		{
			MaxPromptTokens = maxPromptTokens;
			return this;
		}

		/// <summary>
		/// Sets the maximum number of tokens allowed in the completion
		/// </summary>
		/// <param name="maxCompletionTokens">Maximum completion tokens</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
		{
			MaxCompletionTokens = maxCompletionTokens;
			return this;
		}

		/// <summary>
		/// Sets the assistant instructions (system message)
		/// </summary>
		/// <param name="instructions">System instructions for the assistant</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithInstructions(string instructions)
		{
			SystemInstructions = instructions;
			return this;
		}

		/// <summary>
		/// Sets the prompt for summarizing documents
		/// </summary>
		/// <param name="summaryPrompt">Summary prompt</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
		{
			SummaryPrompt = summaryPrompt;
			return this;
		}

		/// <summary>
		/// Sets the document collection using an existing DocumentCollection
		/// </summary>
		/// <param name="documentCollection">Collection of documents</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
		{
			// Replaces the whole collection, so documents added earlier through the other
			// overloads are dropped. Call this first when combining it with them.
			DocumentCollection = documentCollection;
			return this;
		}

		/// <summary>
		/// Adds a single text document to the collection
		/// </summary>
		/// <param name="textDocument">Text document to add</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
		{
			// Appends to the current collection rather than replacing it; nothing here removes
			// duplicates.
			DocumentCollection.TextDocuments.Add(textDocument);
			return this;
		}

		/// <summary>
		/// Adds multiple text documents to the collection
		/// </summary>
		/// <param name="textDocuments">Text documents to add</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
		{
			DocumentCollection.TextDocuments.AddRange(textDocuments);
			return this;
		}

		/// <summary>
		/// Adds a single PDF document to the collection
		/// </summary>
		/// <param name="pdfDocument">PDF document to add</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
		{
			DocumentCollection.PdfDocuments.Add(pdfDocument);
			return this;
		}

		/// <summary>
		/// Adds multiple PDF documents to the collection
		/// </summary>
		/// <param name="pdfDocuments">PDF documents to add</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
		{
			DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
			return this;
		}

		/// <summary>
		/// Adds a single text document to the collection
		/// </summary>
		/// <param name="filePath">file path for the text document</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocument(string filePath)
		{
			// The path is stored as given; nothing here checks that the file exists or reads it.
			DocumentCollection.DocumentPaths.Add(filePath);
			return this;
		}

		/// <summary>
		/// Adds multiple text documents to the collection
		/// </summary>
		/// <param name="filePaths">file paths for the text documents</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
		{
			DocumentCollection.DocumentPaths.AddRange(filePaths);
			return this;
		}

		/// <summary>
		/// Name of the summary assistant
		/// </summary>
		/// <param name="assistantName">The name to assign to the assistant</param>
		/// <returns>Same options instance for method chaining</returns>
		public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
		{
			AssistantName = assistantName;
			return this;
		}
	}
}
