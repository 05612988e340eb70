using System;
using System.Collections.Generic;
namespace DraneZo.AI
{
    /// <summary>
    /// Options for describing images in documents, set fluently: each With method changes this
    /// instance and returns it, so calls chain on one shared object.
    /// </summary>
    public class OpenAIImageDescriptionCopilotOptions : OpenAIAssistantCopilotOptionsBase, IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions>
    {
        string gvfj;
        string gvfk;
        string gvfl;
        /// <summary>
        /// Null means no prompt-token limit has been set.
        /// </summary>
        int? gvfm;
        /// <summary>
        /// The constructor is private, so instances come only from Create; gpt-4o is the default
        /// model until WithModel or a config action replaces it.
        /// </summary>
        OpenAIImageDescriptionCopilotOptions()
        {
            Model = OpenAIModels.Gpt4O;
        }

        /// <summary>
        /// Gets or sets the image detail. Possible values: auto, low, high.
        /// </summary>
        public string ImageDetail
        {
            get
            {
                // Returns the stored value unchanged, with no default; the documented values auto,
                // low and high are not checked, so any string or null passes through.
                return gvfl;
            }
            set
            {
                gvfl = value;
            }
        }
        /// <summary>
        /// Gets or sets the prompt used to generate image description.
        /// </summary>
        public string ImageDescriptionPrompt
        {
            get
            {
                // Null and empty both fall back to the default prompt, so setting "" restores the
                // default rather than sending an empty prompt.
                if (string.IsNullOrEmpty(gvfk))
                    return "What's in this image?";
                return gvfk;
            }
            set
            {
                gvfk = value;
            }
        }

        /// <summary>
        /// Gets or sets the assistant name with clear instructions.
        /// </summary>
        public string AssistantName
        {
            get
            {
                // Null and empty both fall back to the default name; the field keeps what was set,
                // and only the getter substitutes.
                if (string.IsNullOrEmpty(gvfj))
                    return "Image Description Assistant";
                return gvfj;
            }
            set
            {
                gvfj = value;
            }
        }
        /// <summary>
        /// Gets or sets the maximum number of prompt tokens.
        /// </summary>
        public int? MaxPromptTokens
        {
            get
            {
                return gvfm;
            }
            set
            {
                gvfm = value;
            }
        }

        /// <summary>
        /// Returns this same instance, not a copy, so changes made through the result change these
        /// options.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions GetOptions()
        {
            return this;
        }

        /// <summary>
        /// Creates new instance of OpenAIImageDescriptionCopilotOptions.
        /// </summary>
        public static OpenAIImageDescriptionCopilotOptions Create()
        {
            return new OpenAIImageDescriptionCopilotOptions();
        }

        /// <summary>
        /// Creates new instance of OpenAIImageDescriptionCopilotOptions and runs the config action.
        /// </summary>
        public static OpenAIImageDescriptionCopilotOptions Create(Action<OpenAIImageDescriptionCopilotOptions> config)
        {
            var opt = new OpenAIImageDescriptionCopilotOptions();
            // The action runs after the constructor, so anything it sets overrides the gpt-4o
            // default. A null action throws NullReferenceException, and if the action throws, no
            // instance is returned.
            config(opt);
            return opt;
        }

        /// <summary>
        /// Configures a model. 
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        /// <summary>
        /// Configures a temperature.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Configures a top_p.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Configures a max_prompt_tokens.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Configures a max_completion_tokens.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Configures a system instructions.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithInstructions(string instructions)
        {
            // Stores into the base SystemInstructions property; the method name differs from the
            // property name.
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Configures a image description prompt.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithImageDescriptionPrompt(string imageDescriptionPrompt)
        {
            ImageDescriptionPrompt = imageDescriptionPrompt;
            return this;
        }

        /// <summary>
        /// Configures a document collection.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // Replaces the whole collection reference, so documents or paths added earlier with
            // WithDocument are no longer in it. Call this before the adding methods, not after.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds a document.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            // Adds to whatever collection DocumentCollection holds when this runs; a later
            // WithDocuments(DocumentCollection) call discards it.
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds documents.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a document file path.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocument(string filePath)
        {
            // Paths are kept apart from in-memory documents in DocumentPaths; a later
            // WithDocuments(DocumentCollection) call also discards what is added here.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds documents file paths.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Configures a assistant name 
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }
        /// <summary>
        /// Configures an image detail.
        /// </summary>
        public OpenAIImageDescriptionCopilotOptions WithImageDetail(string imageDetail)
        {
            ImageDetail = imageDetail;
            return this;
        }
    }
}

namespace DraneZo.AI
{
    /// <summary>
    /// Contains OpenAI models.
    /// </summary>
    public static class OpenAIModels
    {
        /// <summary>
        /// GPT-3.5-Turbo model. GPT-3.5 Turbo models can understand and generate natural language or code. Most capable and cost-effective model in the GPT-3.5 family is gpt-3.5-turbo, which has been optimized for chat and works well for traditional completions tasks as well.
        /// <para/>
        /// gpt-3.5-turbo context: 16.385K
        /// </summary>
        public static string Gpt35Turbo => "gpt-3.5-turbo";

        /// <summary>
        /// GPT-3.5-Turbo 0125 model. GPT-3.5 Turbo models can understand and generate natural language or code. Most capable and cost-effective model in the GPT-3.5 family is gpt-3.5-turbo, which has been optimized for chat and works well for traditional completions tasks as well.
        /// <para/>
        /// gpt-3.5-turbo-0125 context: 16.385K
        /// </summary>
        public static string Gpt35Turbo0125 => "gpt-3.5-turbo-0125";

        /// <summary>
        /// GPT-3.5-Turbo 1106 model. GPT-3.5 Turbo models can understand and generate natural language or code. Most capable and cost-effective model in the GPT-3.5 family is gpt-3.5-turbo, which has been optimized for chat and works well for traditional completions tasks as well.
        /// <para/>
        /// gpt-3.5-turbo-1106 context: 16.385K
        /// </summary>
        public static string Gpt35Turbo1106 => "gpt-3.5-turbo-1106";

        /// <summary>
        /// GPT-3.5-Turbo 16K0613 model. GPT-3.5 Turbo models can understand and generate natural language or code. Most capable and cost-effective model in the GPT-3.5 family is gpt-3.5-turbo, which has been optimized for chat and works well for traditional completions tasks as well.
        /// <para/>
        /// gpt-3.5-turbo-16k-0613 context: 16.385K
        /// </summary>
        public static string Gpt35Turbo16K0613 => "gpt-3.5-turbo-16k-0613";
        /// <summary>
        /// GPT-4o model. GPT-4o (“o” for “omni”) is our most advanced model. It is multimodal (accepting text or image inputs and outputting text), and it has the same high intelligence as GPT-4 Turbo but is much more efficient—it generates text 2x faster and is 50% cheaper.
        /// <para/>
        /// gpt-4o context: 128.000K
        /// </summary>
        public static string Gpt4O => "gpt-4o";
        /// <summary>
        /// GPT-4 Turbo and GPT-4 models are the next generation of GPT-4 which provides more capabilities as it can understand and generate natural language and code. GPT-4 Turbo is more capable and cost-efficient model. GPT-4 and GPT-4 Turbo models support 128,00 tokens. GPT-4 model is currently not available in this version. 
        /// <para/>
        /// gpt-4-turbo context: 128.000K
        /// </summary>

        public static string Gpt4Turbo => "gpt-4-turbo";

        /// <summary>
        /// GPT-4o mini model. GPT-4o mini (“o” for “omni”) is our most advanced model. It is multimodal (accepting text or image inputs and outputting text), and it has the same high intelligence as GPT-4 Turbo but is much more efficient—it generates text 2x faster and is 50% cheaper.
        /// <para/>
        /// gpt-4o-mini context: 128.000K
        /// </summary>
        public static string Gpt4OMini => "gpt-4o-mini";
    }
}
