/*
 * TextBoxField subtype with no members of its own, constructed only internally.
 */
using PdfModel;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class PasswordBoxField : TextBoxField
	{
		internal PasswordBoxField(IAnnotationDictionary dictionary, Document document)
			: base(dictionary, document)
		{
		}
	}
}
