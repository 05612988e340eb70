using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a response from the chat completions endpoint.
    /// </summary>
    public class LlamaChatCompletionResponse : BaseResponse
    {
        private string _id;
        private string _object;
        /// <summary>
        /// Kept as the raw long the service sends. No conversion to a date happens here.
        /// </summary>
        private long _created;
        private string _model;
        private List<Choice> _choices;
        /// <summary>
        /// Null when the reply has no usage object.
        /// </summary>
        private Usage _usage;
        /// <summary>
        /// Lets replies produced under different backend setups be told apart when the same request
        /// gives different output.
        /// </summary>
        private string _systemFingerprint;

        /// <summary>
        /// Gets or sets the unique identifier for the chat completion response.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Gets or sets the object type for the chat completion response.
        /// </summary>
        [JsonPropertyName("object")]
        public string Object { get { return _object; } set { _object = value; } }

        /// <summary>
        /// Gets or sets the timestamp indicating when this chat completion response was created.
        /// </summary>
        [JsonPropertyName("created")]
        public long Created { get { return _created; } set { _created = value; } }

        /// <summary>
        /// Gets or sets the model used to generate the response.
        /// </summary>
        [JsonPropertyName("model")]
        public string Model { get { return _model; } set { _model = value; } }

        /// <summary>
        /// Gets or sets a list of choices returned by the model.
        /// </summary>
        [JsonPropertyName("choices")]
        public List<Choice> Choices { get { return _choices; } set { _choices = value; } }

        /// <summary>
        /// Gets or sets info about the tokens used in this request.
        /// </summary>
        [JsonPropertyName("usage")]
        public Usage Usage { get { return _usage; } set { _usage = value; } }

        /// <summary>
        /// This fingerprint represents the backend configuration state used to generate the response.
        /// </summary>
        [JsonPropertyName("system_fingerprint")]
        public string SystemFingerprint { get { return _systemFingerprint; } set { _systemFingerprint = value; } }

        /// <summary>
        /// Provides a string reprensentation of the chat completion response.
        /// </summary>
        /// <returns>A string representation of the chat completion response.</returns>
        public override string ToString()
        {
            // Only the first choice is rendered, so further choices, usage and ids are left out.
            // An empty Choices list gives an empty string rather than an exception.
            if (Choices == null || Choices.Count == 0)
            {
                return string.Empty;
            }

            return Choices[0].ToString();
        }
    }
}
