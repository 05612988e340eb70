/*
 * Adds sampling settings, system instructions and a lazily created document collection to the base
 * copilot options.
 */
using DraneZo.AI;
using DraneZo.Facades;
using DraneZo.Text;
using System.Net.Http;

namespace DraneZo.AI
{
    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        private DocumentCollection _documents;

        private string _instructions;

		public double? Temperature { get; set; }

		public double? TopP { get; set; }

		public int? MaxCompletionTokens { get; set; }

		public string SystemInstructions
		{
			get
			{
				string result;
				// Null or empty instructions read back as Newlines.Newline; the setter stores
				// whatever it receives.
				if (string.IsNullOrEmpty(_instructions))
				{
                    result = Newlines.Newline;
				}
				else
				{
					result = _instructions;
				}
				return result;
			}
			set
			{
				_instructions = value;
			}
		}

        public DocumentCollection DocumentCollection
        {
            get
            {
                // Created on first read so callers can add documents without assigning a
                // collection; assigning null yields a fresh one on the next read.
                if (_documents == null)
                {
                    _documents = new DocumentCollection();
                }
                return _documents;
            }
            set
            {
                _documents = value;
            }
        }
    }
}
