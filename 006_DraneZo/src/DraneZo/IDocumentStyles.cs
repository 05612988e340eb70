/*
 * Script-exposed, COM-visible contract whose only member is a read-only styleSheets list.
 */
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Scriptable]
	[InteropMarker]
	[Priority(PriorityLevel.High)]
	internal interface IDocumentStyles
	{
		[DomName("styleSheets")]
		IStyleSheetList StyleSheets
		{
			get;
		}

	}
}
