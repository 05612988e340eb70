/*
 * Holds the settings for an OpenAI chat copilot and lets callers build them by chaining calls.
 * Instances come only from the static Create methods, because the constructor is private;
 * Create(config) runs the caller's callback on a fresh instance before returning it. Each With
 * method writes one property, on this class or on the base class, and returns the same instance so
 * calls can be chained. Two getters substitute defaults when read: an empty assistant name and a
 * zero expiry.
 */
using System;
using System.Collections.Generic;
namespace DraneZo.AI;

public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
{
    private string assistantName;
    private int vectorStoreExpireDays;
    private TruncationStrategy truncationStrategy;
    private bool restoreContextFromBackup;
    private string contextBackupJsonPath;
    /// <summary>
    /// Read and written only through the internal IsInitialized and SetInitialized methods.
    /// </summary>
    private bool isInitialized;
    private int? maxPromptTokens;
    /// <summary>
    /// Every instance made by Create starts with IsInitialized returning true, until
    /// SetInitialized(false) is called.
    /// </summary>
    private OpenAIChatCopilotOptions()
    {
        SetInitialized(initialized: true);
    }

    public string AssistantName
    {
        get
        {
            // Both null and "" fall through to the default name from StringDecoder2, so assigning
            // an empty string is the same as leaving the name unset.
            if (!string.IsNullOrEmpty(assistantName))
            {
                return assistantName;
            }

            return StringDecoder2.GetString(1581214093);
        }
        set
        {
            assistantName = value;
        }
    }

    public int VectorStoreExpireDays
    {
        get
        {
            // Zero is also the field's starting value, so an unset expiry reads as 1 day;
            // WithVectorStoreExpireDays(0) also reads back as 1, while negative values are
            // returned unchanged.
            if (vectorStoreExpireDays == 0)
            {
                return 1;
            }

            return vectorStoreExpireDays;
        }
        set
        {
            vectorStoreExpireDays = value;
        }
    }

    public TruncationStrategy TruncationStrategy
    {
        get
        {
            return truncationStrategy;
        }
        set
        {
            truncationStrategy = value;
        }
    }

    /// <summary>
    /// Returns this instance, not a copy, so later changes the caller makes are seen by anyone
    /// holding it.
    /// </summary>
    public OpenAIChatCopilotOptions GetOptions()
    {
        return this;
    }

    public bool RestoreContextFromBackup
    {
        get
        {
            return restoreContextFromBackup;
        }
        set
        {
            restoreContextFromBackup = value;
        }
    }

    public string ContextBackupJsonPath
    {
        get
        {
            return contextBackupJsonPath;
        }
        set
        {
            contextBackupJsonPath = value;
        }
    }

    internal bool IsInitialized()
    {
        return isInitialized;
    }

    internal void SetInitialized(bool initialized)
    {
        isInitialized = initialized;
    }

    public int? MaxPromptTokens
    {
        get
        {
            return maxPromptTokens;
        }
        set
        {
            maxPromptTokens = value;
        }
    }

    public static OpenAIChatCopilotOptions Create()
    {
        return new OpenAIChatCopilotOptions();
    }

    public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
    {
        OpenAIChatCopilotOptions openAIChatCopilotOptions = new OpenAIChatCopilotOptions();
        // The callback runs after the constructor has set the initialized flag; if it throws, the
        // exception propagates and no instance is returned.
        config(openAIChatCopilotOptions);
        return openAIChatCopilotOptions;
    }

    public OpenAIChatCopilotOptions WithModel(string model)
    {
        Model = model;
        return this;
    }

    public OpenAIChatCopilotOptions WithTemperature(double? temperature)
    {
        Temperature = temperature;
        return this;
    }

    public OpenAIChatCopilotOptions WithTopP(double? topP)
    {
        TopP = topP;
        return this;
    }

    /// <summary>
    /// Unlike most With methods, this one stores its value in a field of this class rather than on
    /// the base class.
    /// </summary>
    public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
        MaxPromptTokens = maxPromptTokens;
        return this;
    }

    public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    public OpenAIChatCopilotOptions WithInstructions(string instructions)
    {
        SystemInstructions = instructions;
        return this;
    }

    public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        DocumentCollection = documentCollection;
        return this;
    }

    /// <summary>
    /// The single-item and list overloads append to the lists of whatever DocumentCollection is
    /// current, with no duplicate check. A later WithDocuments(DocumentCollection) call replaces
    /// that collection, dropping anything added before it.
    /// </summary>
    public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
    {
        DocumentCollection.TextDocuments.Add(textDocument);
        return this;
    }

    public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        DocumentCollection.TextDocuments.AddRange(textDocuments);
        return this;
    }

    public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        DocumentCollection.PdfDocuments.Add(pdfDocument);
        return this;
    }

    public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    public OpenAIChatCopilotOptions WithDocument(string filePath)
    {
        DocumentCollection.DocumentPaths.Add(filePath);
        return this;
    }

    public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
    {
        DocumentCollection.DocumentPaths.AddRange(filePaths);
        return this;
    }

    public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
    {
        AssistantName = assistantName;
        return this;
    }

    public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
    {
        TruncationStrategy = truncationStrategy;
        return this;
    }

    /// <summary>
    /// The value is stored as given; only the getter maps 0 to 1.
    /// </summary>
    public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
    {
        VectorStoreExpireDays = days;
        return this;
    }

    public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
    {
        RestoreContextFromBackup = restoreContext;
        return this;
    }

    /// <summary>
    /// The path is stored without any check that it exists.
    /// </summary>
    public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
    {
        ContextBackupJsonPath = filePath;
        return this;
    }
}
