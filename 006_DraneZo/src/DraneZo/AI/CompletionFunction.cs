/*
 * Names a function, serialized under the single key name.
 */
namespace DraneZo.AI
{
    using System.Text.Json.Serialization;

    public class CompletionFunction
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
