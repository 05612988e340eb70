/*
 * Marks a text resource as CSS: both constructors pass straight to TextResourceBase, and the only
 * added behaviour is reporting TextType.Css as its type.
 */
namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
	using System.IO;
	using System.Text;

	/// <summary>
	/// Css text file (<i>*.css</i>).
	/// </summary>
	public sealed class CssText : TextResourceBase
	{
		private static readonly TextType TYPE = TextType.Css;

		internal CssText(string name, string textualContent, Encoding originalEncoding) : base(name, textualContent, originalEncoding)
		{
		}

		internal CssText(string name, Stream binaryContent, Encoding originalEncoding) : base(name, binaryContent, originalEncoding)
		{
		}

		/// <inheritdoc/>
		public override TextType Type => TYPE;
	}
}
