namespace DraneZo.AI
{
    /// <summary>
    /// Represent available Llama models.
    /// </summary>
    public static class LlamaModels
    {
        /// <summary>
        /// This is also the value Model returns whenever it is left null or empty.
        /// </summary>
        public static string Llama13BChat => "llama-2-13b-chat";
    }
}
