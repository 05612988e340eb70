/*
 * Holds the settings for the Llama summary copilot and offers a fluent builder. Each With method
 * changes this same instance and returns it, so calls can be chained. GetOptions returns the
 * instance itself, so a copilot built from it reads the live object. Model, sampling, instruction
 * and document settings are stored in the base class.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI;

public class LlamaSummaryCopilotOptions : LlamaCopilotOptionsBase, ISummaryCopilotOptions<LlamaSummaryCopilotOptions>
{
    private string? _summaryPrompt;

    public string SummaryPrompt
    {
        // An empty or null prompt falls back to the built-in one, so assigning "" restores the
        // default rather than sending an empty prompt.
        get => !string.IsNullOrEmpty(_summaryPrompt) ? _summaryPrompt! : "Produce a concise summary (3–7 bullet points or a short paragraph) of the key information in the provided document.";
        set => _summaryPrompt = value;
    }

    public LlamaSummaryCopilotOptions GetOptions() => this;

    public static LlamaSummaryCopilotOptions Create() => new LlamaSummaryCopilotOptions();

    public static LlamaSummaryCopilotOptions Create(Action<LlamaSummaryCopilotOptions> config)
    {
        var o = new LlamaSummaryCopilotOptions();
        // The callback changes the new instance in place before it is returned.
        config(o);
        return o;
    }

    public LlamaSummaryCopilotOptions WithModel(string model)
    {
        Model = model;
        return this;
    }

    /// <summary>
    /// A null value clears the setting rather than leaving it unchanged.
    /// </summary>
    public LlamaSummaryCopilotOptions WithTemperature(double? temperature)
    {
        Temperature = temperature;
        return this;
    }

    public LlamaSummaryCopilotOptions WithTopP(double? topP)
    {
        TopP = topP;
        return this;
    }

    public LlamaSummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    public LlamaSummaryCopilotOptions WithInstructions(string instructions)
    {
        SystemInstructions = instructions;
        return this;
    }

    public LlamaSummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
    {
        SummaryPrompt = summaryPrompt;
        return this;
    }

    /// <summary>
    /// Replaces the whole collection. Documents added earlier with WithDocument are dropped, so
    /// calling WithDocument(a) and then WithDocuments(collection) keeps only the collection, while
    /// the reverse order keeps both.
    /// </summary>
    public LlamaSummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        DocumentCollection = documentCollection;
        return this;
    }

    public LlamaSummaryCopilotOptions WithDocument(TextDocument textDocument)
    {
        // Appends to the current collection without checking for duplicates, so adding the same
        // document twice sends it twice.
        DocumentCollection.TextDocuments.Add(textDocument);
        return this;
    }

    public LlamaSummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        DocumentCollection.TextDocuments.AddRange(textDocuments);
        return this;
    }

    public LlamaSummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        DocumentCollection.PdfDocuments.Add(pdfDocument);
        return this;
    }

    public LlamaSummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    public LlamaSummaryCopilotOptions WithDocument(string filePath)
    {
        DocumentCollection.DocumentPaths.Add(filePath);
        return this;
    }

    public LlamaSummaryCopilotOptions WithDocuments(List<string> filePaths)
    {
        DocumentCollection.DocumentPaths.AddRange(filePaths);
        return this;
    }
}
