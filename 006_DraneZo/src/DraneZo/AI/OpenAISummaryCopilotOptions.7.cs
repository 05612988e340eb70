/*
 * Holds the settings for a summary copilot and exposes them through a fluent builder: each With*
 * method writes one value, either its own or one inherited such as Model or Temperature, and
 * returns the same instance so calls can be chained. The constructor is private, so instances come
 * only from Create, and Create(config) runs the callback on the new object before handing it back.
 * SummaryPrompt and AssistantName fall back to string-table entries whenever their stored value is
 * null or empty. The document methods append to the lists of the inherited DocumentCollection.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
  public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
  {
    private string assistantName;
    private string summaryPrompt;
    private bool enabled;
    private int? maxPromptTokens;

    /// <summary>
    /// New instances start with summary enabled; a caller must call SetEnabled(false) to turn it
    /// off.
    /// </summary>
    private OpenAISummaryCopilotOptions()
    {
      this.SetEnabled(true);
    }

    internal bool GetEnabled() => this.enabled;

    internal void SetEnabled(bool forSummary) => this.enabled = forSummary;

    public int? MaxPromptTokens
    {
      get => this.maxPromptTokens;
      set => this.maxPromptTokens = value;
    }

    public string SummaryPrompt
    {
      // A null or empty stored prompt reads back as the string-table default, so setting "" cannot
      // produce an empty prompt.
      get => string.IsNullOrEmpty(this.summaryPrompt) ? StringTable.GetString(1487545218) : this.summaryPrompt;
      set => this.summaryPrompt = value;
    }

    public string AssistantName
    {
      // Same fallback as SummaryPrompt: an empty name is replaced by a string-table entry when
      // read.
      get => string.IsNullOrEmpty(this.assistantName) ? StringTable.GetString(1487549807) : this.assistantName;
      set => this.assistantName = value;
    }

    /// <summary>
    /// Returns this instance itself rather than a copy, so changes made through the result affect
    /// the same options.
    /// </summary>
    public OpenAISummaryCopilotOptions GetOptions() => this;

    public static OpenAISummaryCopilotOptions Create() => new OpenAISummaryCopilotOptions();

    public static OpenAISummaryCopilotOptions Create(
      Action<OpenAISummaryCopilotOptions> config)
    {
      OpenAISummaryCopilotOptions copilotOptions = new OpenAISummaryCopilotOptions();
      // The callback sees the fully constructed object, including enabled set to true, and may
      // change any setting before it is returned.
      config(copilotOptions);
      return copilotOptions;
    }

    public OpenAISummaryCopilotOptions WithModel(string model)
    {
      this.Model = model;
      return this;
    }

    public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
    {
      this.Temperature = temperature;
      return this;
    }

    public OpenAISummaryCopilotOptions WithTopP(double? topP)
    {
      this.TopP = topP;
      return this;
    }

    public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
      this.MaxPromptTokens = maxPromptTokens;
      return this;
    }

    public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
      this.MaxCompletionTokens = maxCompletionTokens;
      return this;
    }

    public OpenAISummaryCopilotOptions WithInstructions(string instructions)
    {
      this.SystemInstructions = instructions;
      return this;
    }

    public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
    {
      this.SummaryPrompt = summaryPrompt;
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocuments(
      DocumentCollection documentCollection)
    {
      // Replaces the whole collection, so documents added earlier through WithDocument stay with
      // the old collection and are no longer referenced here.
      this.DocumentCollection = documentCollection;
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
    {
      // Appends to whatever collection is current, which must be non-null; duplicates are not
      // checked and are added again.
      this.DocumentCollection.TextDocuments.Add(textDocument);
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocuments(
      List<TextDocument> textDocuments)
    {
      this.DocumentCollection.TextDocuments.AddRange((IEnumerable<TextDocument>) textDocuments);
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
      this.DocumentCollection.PdfDocuments.Add(pdfDocument);
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocuments(
      List<PdfDocument> pdfDocuments)
    {
      this.DocumentCollection.PdfDocuments.AddRange((IEnumerable<PdfDocument>) pdfDocuments);
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocument(string filePath)
    {
      // The path is only recorded here; no file is opened or checked at this point.
      this.DocumentCollection.DocumentPaths.Add(filePath);
      return this;
    }

    public OpenAISummaryCopilotOptions WithDocuments(
      List<string> filePaths)
    {
      this.DocumentCollection.DocumentPaths.AddRange((IEnumerable<string>) filePaths);
      return this;
    }

    public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
    {
      this.AssistantName = assistantName;
      return this;
    }
  }
}
