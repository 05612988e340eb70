using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the options for making a chat request using the PdfChatGpt service.
    /// </summary>
    public class PdfChatGptRequestOptions : PdfChatGptOptions
    {
        /// <summary>
        /// Represents the model identifier.
        /// </summary>
        private string model;

        /// <summary>
        /// Represents the number of choices for an operation.
        /// </summary>
        private int numberOfChoices;

        /// <summary>
        /// Represents the temperature value used in calculations.
        /// </summary>
        private double temperature;

        /// <summary>
        /// Represents the API key string.
        /// </summary>
        private string apiKey;

        /// <summary>
        /// A string that represents the API URL.
        /// </summary>
        private string apiUrl;

        /// <summary>
        /// Represents a query string.
        /// </summary>
        private string query;

        /// <summary>
        /// Represents a list of messages.
        /// </summary>
        private List<Message> messages;

        /// <summary>
        /// Represents the maximum number of tokens allowed.
        /// </summary> 
        private int? maxTokens;

        /// <summary>
        /// Constructs an instance of the PdfChatGptRequestOptions class without parameters.
        /// </summary>
        public PdfChatGptRequestOptions()
        {
            // Defaults: one choice, temperature 1, no message list, no token limit.
            this.model = "gpt-3.5-turbo";
            this.numberOfChoices = 1;
            this.temperature = 1;
            // Set through the property so Messages is never null by default.
            this.Messages = new List<Message>();
            this.MaxTokens = null;
        }

        /// <summary>
        /// Represents the constructor of the PdfChatGptRequestOptions class.
        /// Initializes the instance with the given api key, model, api url, and query.
        /// </summary>
        /// <param name="apiKey">The API key to use for the API.</param>
        /// <param name="model">The model to use for the chatbot.</param>
        /// <param name="apiUrl">The URL of the API.</param>
        /// <param name="query">The query or prompt for the chatbot.</param>
        public PdfChatGptRequestOptions(string apiKey, string model, string apiUrl, string query)
            : this()
        {
            this.ApiKey = apiKey;
            // Blank or whitespace values leave the default model in place.
            this.Model = model;
            this.ApiUrl = apiUrl;
            // An empty query is allowed when messages or inputs carry the content.
            this.Query = query;
        }

        /// <summary>
        /// Gets or sets the API key.
        /// </summary>
        /// <value>The API key.</value>
        public string ApiKey { get => this.apiKey; set => this.apiKey = value; }

        /// <summary>
        /// Gets or sets the API URL used for making the PDF chat request to GPT.
        /// </summary>
        /// <value>
        /// The API URL used for making the PDF chat request to GPT.
        /// </value>
        public string ApiUrl { get => this.apiUrl; set => this.apiUrl = value; }

        /// <summary>
        /// Gets or sets the query for the chatbot plugin.
        /// </summary>
        /// <value>The query string.</value>
        public string Query { get => this.query; set => this.query = value; }

        /// <summary>
        /// Represents a list of messages.
        /// </summary>
        public List<Message> Messages { get => this.messages; set => this.messages = value; }
              
        /// <summary>
        /// Represents the maximum number of tokens allowed.
        /// </summary>
        public int? MaxTokens { get => this.maxTokens; set => this.maxTokens = value; }  

        /// <summary>
        /// Gets or sets the model identifier. Empty or whitespace values are ignored.
        /// </summary>
        public string Model
        {
            get => this.model;
            set
            {
                // Whitespace is ignored without an error, so the last valid model stays.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this.model = value;
                }
            }
        }

        /// <summary>
        /// Represents the number of choices.
        /// </summary>
        /// <value>The number of choices.</value>
        public int NumberOfChoices
        {
            get => this.numberOfChoices;

            set
            {
                // Values that fail the check throw, and the old count is kept.
                this.numberOfChoices = SdkExtensions.ThrowIfLessOrEqual(value);
            }
        }

        /// <summary>
        /// Represents the temperature setting for generating text.
        /// </summary>
        /// <value>The temperature setting for generating text.</value>
        public double Temperature
        {
            get => this.temperature;

            set
            {
                // Values that fail the check throw, and the old temperature is kept.
                this.temperature = SdkExtensions.ThrowIfLessOrEqual(value);
            }
        }
    }
}
