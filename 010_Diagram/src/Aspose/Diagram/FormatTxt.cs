using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Base class for document text like fields or plain text.
	/// </summary>
	public abstract class FormatTxt
	{
		/// <summary>
		/// Get a text value.
		/// </summary>
		/// <returns>A text value.</returns>
		public abstract string Value { get; }

        protected FormatTxt()
        {
        }

		/// <summary>
		/// Replace chars in stock which Visio use to show cast to document friendly.
		/// </summary>
		/// <param name="value">Value to change</param>
		/// <returns>Changed value</returns>
		protected internal string ReplaceTechChars(string value)
		{
			// A null value gives an empty string, so callers never get null back.
			if (value == null)
			{
				return String.Empty;
			}
			else
			{
				// Line breaks and tabs are replaced before doubled backslashes collapse. For
				// example, a literal backslash followed by n becomes Environment.NewLine.
				value = value.Replace("\\" + "n", Environment.NewLine);
				// The replacement is a real tab character.
				value = value.Replace("\\" + "t", "	");
				value = value.Replace("\\\\", "\\");
			}
			return value;
		}

		/// <summary>
		/// Renders the text part; does nothing by default.
		/// </summary>
		/// <param name="renderer">Renderer of the text shape.</param>
		[ConditionalWrite(true)]
		internal virtual void Render(TextShapeRenderer renderer)
		{
		}
    }
}
