/*
 * Holds the settings for an image-description assistant and lets callers build them fluently.
 * Instances come only from the static Create methods, which start from the GPT-4o model. Each With
 * method writes one setting on this instance or its base and returns the same object, so calls can
 * chain. The prompt and the assistant name fall back to built-in text when unset or empty. The
 * document methods append to the inherited document collection.
 */
using System;
using System.Collections.Generic;
namespace DraneZo.AI;

public class OpenAIImageDescriptionCopilotOptions : OpenAIAssistantCopilotOptionsBase, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions>
{
	private string assistantName = "";

	private string imageDescriptionPrompt = "";

	/// <summary>
	/// No default: this stays null until WithImageDetail or the setter assigns it.
	/// </summary>
	private string imageDetail;

	private int? maxPromptTokens;

	public string ImageDetail
	{
		get
		{
			return imageDetail;
		}
		set
		{
			imageDetail = value;
		}
	}

	public string ImageDescriptionPrompt
	{
		get
		{
			// Null and empty both fall back, so assigning "" restores the built-in prompt rather
			// than sending an empty one.
			if (!string.IsNullOrEmpty(imageDescriptionPrompt))
			{
				return imageDescriptionPrompt;
			}
			return "Describe the image";
		}
		set
		{
			imageDescriptionPrompt = value;
		}
	}

	public string AssistantName
	{
		get
		{
			// Same fallback rule as the prompt: a null or empty name yields the built-in name.
			if (!string.IsNullOrEmpty(assistantName))
			{
				return assistantName;
			}
			return "Document Image Describer v2";
		}
		set
		{
			assistantName = value;
		}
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

	/// <summary>
	/// Private, so the Create methods are the only way to get an instance; the model set here is a
	/// default that WithModel or a config action can replace.
	/// </summary>
	private OpenAIImageDescriptionCopilotOptions()
	{
		base.Model = OpenAIModels.Gpt4O;
	}

	public OpenAIImageDescriptionCopilotOptions GetOptions()
	{
		// Returns this same instance, not a copy, so later With calls change what earlier holders
		// of the result see.
		return this;
	}

	public static OpenAIImageDescriptionCopilotOptions Create()
	{
		return new OpenAIImageDescriptionCopilotOptions();
	}

	public static OpenAIImageDescriptionCopilotOptions Create(Action<OpenAIImageDescriptionCopilotOptions> config)
	{
		OpenAIImageDescriptionCopilotOptions openAIImageDescriptionCopilotOptions = new OpenAIImageDescriptionCopilotOptions();
		// Runs after the constructor, so anything the action sets overrides the defaults; a null
		// action throws here.
		config(openAIImageDescriptionCopilotOptions);
		return openAIImageDescriptionCopilotOptions;
	}

	public OpenAIImageDescriptionCopilotOptions WithModel(string model)
	{
		base.Model = model;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithTemperature(double? temperature)
	{
		base.Temperature = temperature;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithTopP(double? topP)
	{
		base.TopP = topP;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
	{
		MaxPromptTokens = maxPromptTokens;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
	{
		base.MaxCompletionTokens = maxCompletionTokens;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithInstructions(string instructions)
	{
		base.SystemInstructions = instructions;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithImageDescriptionPrompt(string imageDescriptionPrompt)
	{
		ImageDescriptionPrompt = imageDescriptionPrompt;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithDocuments(DocumentCollection documentCollection)
	{
		// Replaces the whole collection, so documents added earlier through WithDocument are no
		// longer in these options; call this before the adding methods.
		base.DocumentCollection = documentCollection;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithDocument(PdfDocument pdfDocument)
	{
		// Appends to whichever collection is current at the time of the call.
		base.DocumentCollection.PdfDocuments.Add(pdfDocument);
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
	{
		base.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithDocument(string filePath)
	{
		base.DocumentCollection.DocumentPaths.Add(filePath);
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithDocuments(List<string> filePaths)
	{
		base.DocumentCollection.DocumentPaths.AddRange(filePaths);
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithAssistantName(string assistantName)
	{
		AssistantName = assistantName;
		return this;
	}

	public OpenAIImageDescriptionCopilotOptions WithImageDetail(string imageDetail)
	{
		ImageDetail = imageDetail;
		return this;
	}
}
