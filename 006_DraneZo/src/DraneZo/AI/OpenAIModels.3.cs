namespace DraneZo.AI
{
    /// <summary>
    /// Contains constants for OpenAI model identifiers.
    /// </summary>
    public static class OpenAIModels
    {
        /// <summary>
        /// GPT-3.5 Turbo model identifier.
        /// </summary>
        public static string Gpt35Turbo => "gpt-3.5-turbo";

        /// <summary>
        /// GPT-3.5 Turbo 0125 model identifier.
        /// </summary>
        public static string Gpt35Turbo0125 => "gpt-3.5-turbo-0125";

        /// <summary>
        /// GPT-3.5 Turbo 1106 model identifier
        /// </summary>
        public static string Gpt35Turbo1106 => "gpt-3.5-turbo-1106";

        /// <summary>
        /// GPT-3.5 Turbo 16K 0613 model identifier
        /// </summary>
        public static string Gpt35Turbo16K0613 => "gpt-3.5-turbo-16k-0613";

        /// <summary>
        /// GPT-4o model identifier.
        /// </summary>
        public static string Gpt4O => "gpt-4o";

        /// <summary>
        /// GPT-4 Turbo model identifier
        /// </summary>
        public static string Gpt4Turbo => "gpt-4-turbo";
        
        /// <summary>
        /// GPT-4o Mini model identifier
        /// </summary>
        public static string Gpt4OMini => "gpt-4o-mini";
    }
}
