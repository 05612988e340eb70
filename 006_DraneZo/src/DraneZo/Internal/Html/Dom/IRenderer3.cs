/*
 * Renders a dzr source with qmu options to a TextWriter, using an IServiceProvider, and returns
 * zvh.
 */
using System;

using System.IO;
using System.Xml.XPath;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IRenderer3
	{
		zvh Render(dzr source, qmu options, System.IO.TextWriter writer, System.IServiceProvider services);
	}
}
