/*
 * Supplies OpenAI model identifiers as fixed strings, so callers pass a named property instead of
 * a literal to settings such as WithModel.
 */
namespace DraneZo.AI
{
    public static class OpenAIModels
    {
        public static string Gpt35Turbo
        {
            get { return "gpt-3.5-turbo"; }
        }
        public static string Gpt35Turbo0125
        {
            get { return "gpt-3.5-turbo-0125"; }
        }
        public static string Gpt35Turbo1106
        {
            get { return "gpt-3.5-turbo-1106"; }
        }
        public static string Gpt35Turbo16K0613
        {
            get { return "gpt-3.5-turbo-16k-0613"; }
        }
		/// <summary>
		/// Default model assigned by the image description options constructor.
		/// </summary>
		public static string Gpt4O
		{
			get { return "gpt-4o"; }
		}
		public static string Gpt4Turbo
		{
			get { return "gpt-4-turbo"; }
		}

        public static string Gpt4OMini
        {
            get { return "gpt-4o-mini"; }
        }

    }
}
