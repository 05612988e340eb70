/*
 * Describes one returned choice: its position, its message, why generation stopped and its log
 * probabilities, with ToString giving just the message text.
 */
namespace DraneZo.AI
{
    using System.Text.Json.Serialization;

    public class Choice
    {
        [JsonPropertyName("index")]
        public int Index { get; set; }

        [JsonPropertyName("message")]
        public ChatMessageResponse Message { get; set; }

        [JsonPropertyName("finish_reason")]
        public string FinishReason { get; set; }

        [JsonPropertyName("logprobs")]
        public Logprobs Logprobs { get; set; }

        public override string ToString()
        {
            // Either a missing message or null content yields an empty string, so callers never
            // get null text.
            if (this.Message == null || this.Message.Content == null)
            {
                return string.Empty;
            }

            return this.Message.Content;
        }
    }
}
