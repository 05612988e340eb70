using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a tool resource.
    /// </summary>
    public class ToolResources
    {
        private DraneZo.AI.CodeInterpreter codeInterpreter;
        /// <summary>
        /// Resources to be used by the code interpretation tool.
        /// </summary>
        [JsonPropertyName("code_interpreter")]
        public DraneZo.AI.CodeInterpreter CodeInterpreter { get => codeInterpreter; set => codeInterpreter = value; }

        private DraneZo.AI.FileSearch fileSearch;
        /// <summary>
        /// Resources to be used by the file search tool.
        /// </summary>
        [JsonPropertyName("file_search")]
        public DraneZo.AI.FileSearch FileSearch { get => fileSearch; set => fileSearch = value; }
    }
}
