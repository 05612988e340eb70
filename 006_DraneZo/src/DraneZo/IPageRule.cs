/*
 * Script-exposed page rule with a readable and writable selectorText and a read-only style
 * declaration.
 */
using System;
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Scriptable]
	[DomName("CSSPageRule")]
	[Priority(PriorityLevel.High)]
	internal interface IPageRule : ICssRule
	{
		[DomName("selectorText")]
		String SelectorText
		{
			get;
			set;
		}
		
		[DomName("style")]
		ICssStyleDeclaration Style
		{
			get;
		}

	}
}
