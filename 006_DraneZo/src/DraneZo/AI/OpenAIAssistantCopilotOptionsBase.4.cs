/*
 * Adds assistant settings to the base copilot options, each kept in a private backing field.
 * Temperature, TopP and MaxCompletionTokens stay null until assigned, so unset can be told apart
 * from a chosen value. Reads of SystemInstructions and DocumentCollection fall back to a default
 * text or a new empty collection.
 */
namespace DraneZo.AI
{
    /// <summary>
    /// Provides configuration options for OpenAI Assistant-based copilot.
    /// </summary>
    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        private DocumentCollection documentCollection;
        private string _systemInstructions;
        private double? _temperature;
        private double? _topP;
        private int? _maxCompletionTokens;

        /// <summary>
        /// Temperature
        /// </summary>
        public double? Temperature
        {
            get => _temperature;
            set => _temperature = value;
        }

        /// <summary>
        /// TopP.
        /// </summary>
        public double? TopP
        {
            get => _topP;
            set => _topP = value;
        }

        /// <summary>
        /// MaxCompletionTokens
        /// </summary>
        public int? MaxCompletionTokens
        {
            get => _maxCompletionTokens;
            set => _maxCompletionTokens = value;
        }

        /// <summary>
        /// SystemInstructions
        /// </summary>
        public string SystemInstructions
        {
            // Null and empty strings both count as unset, so assigning an empty string reads back
            // as the default.
            get => string.IsNullOrEmpty(_systemInstructions) ? Constants.DefaultSystemInstructions : _systemInstructions;
            set => _systemInstructions = value;
        }


        /// <summary>
        /// Document collection.
        /// </summary>
        public DocumentCollection DocumentCollection
        {
            get
            {
                // Created on first read, and again after null is assigned, so this getter never
                // returns null; later reads return the same instance.
                if (documentCollection == null)
                {
                    documentCollection = new DocumentCollection();
                }
                return documentCollection;
            }
            set => documentCollection = value;
        }
    }
}
