using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.AI;

namespace DraneZo.AI
{
    /// <summary>
    /// OpenAI-specific OCR copilot options.
    /// </summary>
    public class OpenAIOcrCopilotOptions : OpenAIAssistantCopilotOptionsBase,
        IOcrCopilotOptions<OpenAIOcrCopilotOptions>
    {
        /// <summary>
        /// Null or empty means "use the built-in OCR user prompt"; the getter substitutes it on
        /// every read, so clearing this restores the default.
        /// </summary>
        private string m_UserInstructions;
        /// <summary>
        /// Pages are rasterized at 300 DPI unless changed; higher values give larger images to send
        /// to the model.
        /// </summary>
        private int m_Resolution = 300;
        /// <summary>
        /// Left at the enum's default value until WithDetail or the Detail setter is called.
        /// </summary>
        private Detail m_Detail;

        /// <summary>
        /// Private so instances come only from Create, which guarantees the model and system prompt
        /// defaults below are set.
        /// </summary>
        private OpenAIOcrCopilotOptions()
        {
            Model = OpenAIModels.Gpt4OMini;
            SystemInstructions = CopilotMessages.GetMessage(CopilotMessages.Messages.OcrSystemMessage);
        }


        /// <summary>
        /// Gets or sets user instructions.
        /// </summary>
        public string UserInstructions
        {
            // An empty string counts as unset here, so a caller cannot send a blank user prompt;
            // the default message is returned instead.
            get { return string.IsNullOrEmpty(m_UserInstructions) ? CopilotMessages.GetMessage(CopilotMessages.Messages.OcrUserMessage) : m_UserInstructions; }
            set { m_UserInstructions = value; }
        }

        /// <summary>
        /// Gets or sets the image resolution (DPI) used when converting pages.
        /// </summary>
        public int Resolution
        {
            get { return m_Resolution; }
            set { m_Resolution = value; }
        }

        /// <summary>
        /// Gets or sets the image detail level used by the model.
        /// </summary>
        public Detail Detail
        {
            get { return m_Detail; }
            set { m_Detail = value; }
        }
        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <returns>Options object.</returns>
        public OpenAIOcrCopilotOptions GetOptions()
        {
            return this;
        }



        /// <summary>
        /// Constructs the OpenAI-specific OCR copilot options.
        /// </summary>
        public static OpenAIOcrCopilotOptions Create()
        {
            return new OpenAIOcrCopilotOptions();
        }


        /// <summary>
        /// Constructs the OpenAI-specific OCR copilot options using the specified configuration delegate.
        /// </summary>
        /// <param name="config">The configuration action for the OpenAIOcrCopilotOptions.</param>
        /// <returns>The constructed OpenAIOcrCopilotOptions instance.</returns>
        public static OpenAIOcrCopilotOptions Create(Action<OpenAIOcrCopilotOptions> config)
        {
            var options = new OpenAIOcrCopilotOptions();
            // The delegate runs after the constructor defaults are applied, so any value it sets
            // overrides them; an exception from it propagates and no instance is returned.
            config(options);
            return options;
        }

        /// <summary>
        /// Specifies the model to use (required).
        /// </summary>
        public OpenAIOcrCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        /// <summary>
        /// Specifies the sampling temperature. Number between 0 and 2. Defaults to 1.
        /// </summary>
        public OpenAIOcrCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Specifies the nucleus sampling probability mass. Number between 0 and 1. Defaults to 1.
        /// </summary>
        public OpenAIOcrCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Specifies the maximum number of completion tokens to generate.
        /// </summary>
        public OpenAIOcrCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Specifies the system instructions that guide the behavior of the OCR copilot.
        /// </summary>
        public OpenAIOcrCopilotOptions WithSystemInstructions(string text)
        {
            SystemInstructions = text;
            return this;
        }

        /// <summary>
        /// Provides specific instructions and prompts to guide the OCR assistant's processing of the input documents.
        /// </summary>
        /// <param name="text">Custom prompt</param>
        public OpenAIOcrCopilotOptions WithUserInstructions(string text)
        {
            // Writes the field directly, matching the property setter; passing null or empty falls
            // back to the default prompt on read.
            m_UserInstructions = text;
            return this;
        }

        /// <summary>
        /// Specifies the DocumentCollection to be used by the OpenAIOcrCopilotOptions.
        /// </summary>
        /// <param name="documentCollection">The document collection.</param>
        /// <returns>OpenAIOcrCopilotOptions.</returns>
        public OpenAIOcrCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // Replaces the whole collection, so documents added earlier through WithDocument are
            // dropped if this is called after them.
            DocumentCollection = documentCollection;
            return this;
        }


        /// <summary>
        /// Adds a single PdfDocument to the DocumentCollection.
        /// </summary>
        /// <param name="pdfDocument">The PdfDocument to add to the collection.</param>
        /// <returns>The updated OpenAIOcrCopilotOptions instance with the added PdfDocument.</returns>
        public OpenAIOcrCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            // Appends to the current DocumentCollection; if it is null this throws, so a
            // collection must already exist.
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds multiple PdfDocument instances to the DocumentCollection.
        /// </summary>
        /// <param name="pdfDocuments">The list of PdfDocument instances to add</param>
        /// <returns>The updated OpenAIOcrCopilotOptions instance with the added PdfDocument instances</returns>
        public OpenAIOcrCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            // Same ordering rule as the single-document overload: calling
            // WithDocuments(DocumentCollection) afterwards discards these entries.
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a single PDF file to the DocumentCollection.
        /// </summary>
        /// <param name="filePath">The file path of the PDF to add.</param>
        /// <returns>The updated OpenAIOcrCopilotOptions instance with the added document path.</returns>
        public OpenAIOcrCopilotOptions WithDocument(string filePath)
        {
            // Paths are stored as given and not checked for existence here.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds a multiple PDF file to the DocumentCollection.
        /// </summary>
        /// <param name="filePaths">The file paths of document to add</param>
        /// <returns>The updated OpenAIOcrCopilotOptions instance with the added document paths.</returns>
        public OpenAIOcrCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets the image conversion resolution (DPI) used to pre-process PDF pages.
        /// </summary>
        /// <param name="resolution">Resolution value (ex: 300).</param>
        /// <returns>Current instance.</returns>
        public OpenAIOcrCopilotOptions WithResolution(int resolution)
        {
            // No range check is applied; zero or negative values pass through unchanged.
            Resolution = resolution;
            return this;
        }

        /// <summary>
        /// Sets the image detail level used by the model when analyzing images.
        /// </summary>
        /// <param name="detail">Detail level (low/high/auto).</param>
        /// <returns>Current instance.</returns>
        public OpenAIOcrCopilotOptions WithDetail(Detail detail)
        {
            Detail = detail;
            return this;
        }

    }
}
