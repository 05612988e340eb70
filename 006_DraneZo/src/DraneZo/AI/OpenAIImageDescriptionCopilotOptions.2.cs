/*
 * Holds the settings for an image-description assistant, combining its own fields with those
 * inherited from the base options. Instances come only from the two Create factories, since the
 * constructor is private, and start with the model set to gpt-4o. Each With method assigns one
 * setting and returns the same instance, so calls chain, but document additions go into whichever
 * collection is current when they run.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class OpenAIImageDescriptionCopilotOptions : OpenAIAssistantCopilotOptionsBase, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions>
    {
        /// <summary>
        /// The name and prompt getters substitute defaults for null or empty values, while detail
        /// and token limit are returned as stored, with null meaning unset.
        /// </summary>
        private string _assistantName;
        private string _imageDescriptionPrompt;
        private string _imageDetail;
        private int? _maxPromptTokens;

        /// <summary>
        /// Private so callers must use Create; assigning Model here means an instance that never
        /// calls WithModel still names a model.
        /// </summary>
        private OpenAIImageDescriptionCopilotOptions()
        {
            Model = OpenAIModels.Gpt4O;
        }

        public string ImageDetail
        {
            get
            {
                return _imageDetail;
            }
            set { _imageDetail = value; }
        }

        public string ImageDescriptionPrompt
        {
            // An unset, null or empty value reads back as the fixed default, so assigning an empty
            // string restores the default rather than clearing the prompt.
            get { return string.IsNullOrEmpty(_imageDescriptionPrompt) ? "You are an expert consultant in describing images." : _imageDescriptionPrompt; }
            set { _imageDescriptionPrompt = value; }
        }

        public string AssistantName
        {
            // Same fallback as the prompt: null or empty reads as the default name.
            get { return string.IsNullOrEmpty(_assistantName) ? "Image assistant" : _assistantName; }
            set { _assistantName = value; }
        }

        public int? MaxPromptTokens 
        {
            get
            {
                return _maxPromptTokens;
            }
            set { _maxPromptTokens = value; }
        }

        /// <summary>
        /// Returns this instance itself, so later With calls also change an object a caller already
        /// obtained.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions GetOptions()
        {
            return this;
        }
        public static OpenAIImageDescriptionCopilotOptions Create()
		{
            return new OpenAIImageDescriptionCopilotOptions();
		}

        /// <summary>
        /// Runs config on the new instance before returning it; a null config throws
        /// NullReferenceException when invoked.
        /// </summary>
        public static OpenAIImageDescriptionCopilotOptions Create(Action<OpenAIImageDescriptionCopilotOptions> config)
        {
            var result = new OpenAIImageDescriptionCopilotOptions();
            config(result);
            return result;
        }

        public OpenAIImageDescriptionCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithImageDescriptionPrompt(string imageDescriptionPrompt)
        {
            ImageDescriptionPrompt = imageDescriptionPrompt;
            return this;
        }

        /// <summary>
        /// Replaces the whole collection reference, so documents added earlier through WithDocument
        /// stay in the previous collection unless that same object is passed.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            this.DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Appends to the current collection's list, so it relies on DocumentCollection being
        /// non-null and only lands in the final collection if it follows any
        /// WithDocuments(DocumentCollection) call.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            this.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithDocument(string filePath)
        {
            this.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public OpenAIImageDescriptionCopilotOptions WithDocuments(List<string> filePaths)
        {
            this.DocumentCollection.DocumentPaths.AddRange(filePaths);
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
}
