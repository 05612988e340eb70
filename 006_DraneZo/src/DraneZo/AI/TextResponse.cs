using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the text content of a message.
    /// </summary>
    public class TextResponse
    {
        /// <summary>
        /// The accessors use this.value because the setter's implicit parameter is also called
        /// value.
        /// </summary>
        private string value;

        /// <summary>
        /// Null when no annotations were given; nothing here substitutes an empty list.
        /// </summary>
        private List<Annotation> annotations;

        /// <summary>
        /// Gets or sets the text content.
        /// </summary>
        [JsonPropertyName("value")]
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the annotations for citation.
        /// </summary>
        [JsonPropertyName("annotations")]
        public List<Annotation> Annotations
        {
            get
            {
                return annotations;
            }
            set
            {
                annotations = value;
            }
        }
    }
}
