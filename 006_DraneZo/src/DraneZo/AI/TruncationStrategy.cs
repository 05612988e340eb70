using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the truncation strategy.
    /// </summary>
    public class TruncationStrategy
    {
        private string strategyType;
        /// <summary>
        /// Determines the strategy for truncating messages.
        /// </summary>
        [JsonPropertyName("type")]
        public string StrategyType { get => strategyType; set => strategyType = value; }

        private int? lastMessages;
        /// <summary>
        /// Represents the number of the most recent messages from the thread,
        /// when constructing the context for the run.
        /// </summary>
        [JsonPropertyName("last_messages")]
        public int? LastMessages { get => lastMessages; set => lastMessages = value; }
    }
}
