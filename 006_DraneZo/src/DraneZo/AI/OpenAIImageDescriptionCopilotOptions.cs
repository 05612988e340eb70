using System;
using System.Collections.Generic;
using DraneZo.AI.Resources;

namespace DraneZo.AI
{
  /// <summary>
  /// Options for the OpenAI image description copilot, including model parameters and associated documents.
  /// </summary>
  public class OpenAIImageDescriptionCopilotOptions : OpenAIAssistantCopilotOptionsBase, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions>
  {
    #region Private fields

    /// <summary>
    /// Backing fields; a null or empty prompt or assistant name means the built-in default is used.
    /// </summary>
    private string _assistantName;
    private string _imageDescriptionPrompt;
    private string _imageDetail;
    /// <summary>
    /// Null leaves the token limit unset.
    /// </summary>
    private int? _maxPromptTokens;

    #endregion

    #region Constructors

    /// <summary>
    /// Private constructor for <see cref="OpenAIImageDescriptionCopilotOptions"/>
    /// </summary>
    private OpenAIImageDescriptionCopilotOptions()
    {
      // Default model; WithModel overrides it.
      Model = OpenAIModels.Gpt4O;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The detail level of the image processing.
    /// </summary>
    public string ImageDetail
    {
      get
      {
        return _imageDetail;
      }
      set
      {
        _imageDetail = value;
      }
    }

    /// <summary>
    /// The image description prompt.
    /// </summary>
    public string ImageDescriptionPrompt
    {
      // Setting null or an empty string restores the default, so the default cannot be replaced by
      // an empty prompt.
      get
      {
        if (string.IsNullOrEmpty(_imageDescriptionPrompt))
        {
          return InternalTextStorage.DefaultImageDescriptionPrompt;
        }

        return _imageDescriptionPrompt;
      }
      set
      {
        _imageDescriptionPrompt = value;
      }
    }

    #region OpenAI Assistant

    /// <summary>
    /// The name of the agent (assistant).
    /// </summary>
    public string AssistantName
    {
      // Same fallback as the prompt: null or empty yields the default assistant name.
      get
      {
        if (string.IsNullOrEmpty(_assistantName))
        {
          return InternalTextStorage.DefaultAssistantName;
        }

        return _assistantName;
      }
      set
      {
        _assistantName = value;
      }
    }

    #endregion

    #region Completion API

    /// <summary>
    /// The maximum number of tokens allowed for the generated answer.
    /// This is the limit for all input tokens plus all generated answer tokens.
    /// NOTE: Only works with certain OpenAI models, for example Gpt35Turbo16K0613.
    /// </summary>
    public int? MaxPromptTokens
    {
      get
      {
        return _maxPromptTokens;
      }
      set
      {
        _maxPromptTokens = value;
      }
    }

    #endregion

    #endregion

    /// <summary>
    /// Retrieves the current instance of the OpenAI image description copilot options.
    /// </summary>
    /// <returns>The current instance of <see cref="OpenAIImageDescriptionCopilotOptions"/>.</returns>
    public OpenAIImageDescriptionCopilotOptions GetOptions()
    {
      return this;
    }

    /// <summary>
    /// Creates a new instance of <see cref="OpenAIImageDescriptionCopilotOptions"/>.
    /// </summary>
    /// <returns>A new instance of <see cref="OpenAIImageDescriptionCopilotOptions"/>.</returns>
    public static OpenAIImageDescriptionCopilotOptions Create()
    {
      return new OpenAIImageDescriptionCopilotOptions();
    }

    /// <summary>
    /// Creates a new instance of <see cref="OpenAIImageDescriptionCopilotOptions"/>.
    /// </summary>
    /// <param name="config">The action to configure the options.</param>
    /// <returns>A new instance of <see cref="OpenAIImageDescriptionCopilotOptions"/>.</returns>
    public static OpenAIImageDescriptionCopilotOptions Create(Action<OpenAIImageDescriptionCopilotOptions> config)
    {
      var options = new OpenAIImageDescriptionCopilotOptions();
      config(options);

      return options;
    }

    #region With methods

    /// <summary>
    /// Sets the model to be used by the copilot.
    /// </summary>
    /// <param name="model">The model name.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithModel(string model)
    {
      Model = model;

      return this;
    }

    /// <summary>
    /// Sets the temperature for the model's output creativity.
    /// </summary>
    /// <param name="temperature">The temperature value.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithTemperature(double? temperature)
    {
      Temperature = temperature;

      return this;
    }

    /// <summary>
    /// Sets the nucleus sampling parameter for the model's output variation.
    /// </summary>
    /// <param name="topP">The nucleus sampling value.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithTopP(double? topP)
    {
      TopP = topP;

      return this;
    }

    /// <summary>
    /// Sets the maximum number of tokens allowed for the generated answer.
    /// This is the limit for all input tokens plus all generated answer tokens.
    /// NOTE: Only works with certain OpenAI models, for example Gpt35Turbo16K0613.
    /// </summary>
    /// <param name="maxPromptTokens">The maximum number of tokens.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
      MaxPromptTokens = maxPromptTokens;

      return this;
    }

    /// <summary>
    /// Sets the maximum number of tokens allowed for the generated assistant message response.
    /// This is the limit for all output tokens.
    /// NOTE: Currently not supported by gpt-4o and gpt-4-turbo.
    /// </summary>
    /// <param name="maxCompletionTokens">The maximum number of tokens.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
      MaxCompletionTokens = maxCompletionTokens;

      return this;
    }

    /// <summary>
    /// Sets the system prompt for instructions that the model should follow.
    /// </summary>
    /// <param name="instructions">The system prompt.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithInstructions(string instructions)
    {
      SystemInstructions = instructions;

      return this;
    }

    /// <summary>
    /// Sets the image description prompt.
    /// </summary>
    /// <remarks>
    /// The default prompt is defined in <see cref="InternalTextStorage.DefaultImageDescriptionPrompt"/>.
    /// </remarks>
    /// <param name="imageDescriptionPrompt">The system prompt.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithImageDescriptionPrompt(string imageDescriptionPrompt)
    {
      ImageDescriptionPrompt = imageDescriptionPrompt;

      return this;
    }

    /// <summary>
    /// Sets the documents to be used by the assistant.
    /// </summary>
    /// <param name="documentCollection">The document collection.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
      DocumentCollection = documentCollection;

      return this;
    }

    /// <summary>
    /// Adds a PDF document to the document collection.
    /// </summary>
    /// <param name="pdfDocument">The PDF document to add.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
      DocumentCollection.PdfDocuments.Add(pdfDocument);

      return this;
    }

    /// <summary>
    /// Adds a list of PDF documents to the document collection.
    /// </summary>
    /// <param name="pdfDocuments">The list of PDF documents to add.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
      DocumentCollection.PdfDocuments.AddRange(pdfDocuments);

      return this;
    }

    /// <summary>
    /// Adds a document path to the document collection.
    /// </summary>
    /// <param name="filePath">The file path of the document to add.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithDocument(string filePath)
    {
      DocumentCollection.DocumentPaths.Add(filePath);

      return this;
    }

    /// <summary>
    /// Adds a list of document paths to the document collection.
    /// </summary>
    /// <param name="filePaths">The list of file paths of the documents to add.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithDocuments(List<string> filePaths)
    {
      DocumentCollection.DocumentPaths.AddRange(filePaths);

      return this;
    }

    /// <summary>
    /// Sets the name of the agent (assistant).
    /// </summary>
    /// <param name="assistantName">The name of the agent (assistant).</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithAssistantName(string assistantName)
    {
      AssistantName = assistantName;

      return this;
    }

    /// <summary>
    /// Sets the detail level of the image processing.
    /// </summary>
    /// <param name="imageDetail">The detail level of the image processing.</param>
    /// <returns>The current instance of the copilot options.</returns>
    public OpenAIImageDescriptionCopilotOptions WithImageDetail(string imageDetail)
    {
      ImageDetail = imageDetail;

      return this;
    }

    #endregion
  }
}
