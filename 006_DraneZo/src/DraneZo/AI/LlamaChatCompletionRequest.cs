using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a request to the Llama chat completion API.
    /// </summary>
    public class LlamaChatCompletionRequest
    {
        private string _model;
        private List<ChatMessage> _messages;
        /// <summary>
        /// These options are nullable so that an unset option differs from zero or false. Whether
        /// an unset value is omitted or sent as null depends on the serializer options used for the
        /// post.
        /// </summary>
        private int? _maxTokens;
        /// <summary>
        /// Sent under the short JSON key "n", not under the property name.
        /// </summary>
        private int? _numberOfChoices;
        /// <summary>
        /// The 0 to 2 range in the summary is not enforced here, so out-of-range values reach the
        /// service unchanged.
        /// </summary>
        private double? _temperature;
        /// <summary>
        /// The penalties are float while temperature is double, but each is written as a plain JSON
        /// number either way.
        /// </summary>
        private float? _presencePenalty;
        private float? _frequencyPenalty;
        /// <summary>
        /// Typed as object, so System.Text.Json writes it by its runtime type. A dictionary, for
        /// example, becomes a JSON object keyed by its keys.
        /// </summary>
        private object _logitBias;
        private bool? _stream;

        /// <summary>
        /// Gets or sets the type of model to use
        /// </summary>
        [JsonPropertyName("model")]
        public string Model { get { return _model; } set { _model = value; } }

        /// <summary>
        /// Gets or sets the messages in JSON format.
        /// </summary>
        [JsonPropertyName("messages")]
        public List<ChatMessage> Messages { get { return _messages; } set { _messages = value; } }

        /// <summary>
        /// Gets or sets the maximum number of tokens.
        /// </summary>
        [JsonPropertyName("max_tokens")]
        public int? MaxTokens { get { return _maxTokens; } set { _maxTokens = value; } }

        /// <summary>
        /// Gets or sets the number of message choices to generate for each input message.
        /// </summary>
        [JsonPropertyName("n")]
        public int? NumberOfChoices { get { return _numberOfChoices; } set { _numberOfChoices = value; } }

        /// <summary>
        /// Gets or sets the temperature for sampling, between 0 and 2.
        /// </summary>
        [JsonPropertyName("temperature")]
        public double? Temperature { get { return _temperature; } set { _temperature = value; } }

        /// <summary>
        /// Gets or sets the "presence penalty" which influences whether new tokens get penalized based on whether they appear in the text so far.
        /// </summary>
        [JsonPropertyName("presence_penalty")]
        public float? PresencePenalty { get { return _presencePenalty; } set { _presencePenalty = value; } }

        /// <summary>
        /// Gets or sets the "frequency penalty" which influences whether new tokens get penalized based on whether they appear in the text so far.
        /// </summary>
        [JsonPropertyName("frequency_penalty")]
        public float? FrequencyPenalty { get { return _frequencyPenalty; } set { _frequencyPenalty = value; } }

        /// <summary>
        /// Gets or sets the logit_bias dictionary.
        /// </summary>
        [JsonPropertyName("logit_bias")]
        public object LogitBias { get { return _logitBias; } set { _logitBias = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to stream responses via Server Side Events.
        /// </summary>
        [JsonPropertyName("stream")]
        public bool? Stream { get { return _stream; } set { _stream = value; } }
    }
}
