/*
 * Takes the text from an opening v:formulas tag up to the closing tag at the end, wraps it in a
 * root element, re-escapes entity references, and parses it with ObjectHelper.LoadFile. The root's
 * first child is then passed to ApplyFormulas.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ShapeFormulaLoader
{
	internal DiagramLoader formulaSet;

	internal VisioImporter resolver;

	internal void ApplyFormula(string text)
	{
		int num = text.IndexOf("<v:formulas");
		string value = "</v:formulas>";
		// Text without the opening tag, or not ending with the closing tag, is ignored.
		if (num >= 0 && text.EndsWith(value))
		{
			string formulas = text.Substring(num, text.Length - value.Length - num);
			string wrapped = this.WrapInRoot(formulas);
			ContainerNode container = ObjectHelper.LoadFile(this.EscapeEntities(wrapped), (IConverter)null, false);
			TreeNode2 node = container.AsElement2();
			if (node.LocalName == "root")
			{
				// The wrapper root is stepped over so ApplyFormulas gets the formulas element
				// itself.
				node = node.GetFirstChild();
			}
			this.ApplyFormulas(node);
		}
	}

	private void ApplyFormulas(TreeNode2 node)
	{
	}

	private string EscapeEntities(string text)
	{
		// Prefixes &amp;, &lt;, &gt; and &quot; with an escaped ampersand, so parsing leaves those
		// entity texts in place.
		return text.Replace("&amp;", "&amp;amp;").Replace("&lt;", "&amp;lt;").Replace("&gt;", "&amp;gt;").Replace("&#160;", "&amp;gt;").Replace("&quot;", "&amp;quot;");
	}

	private string WrapInRoot(string text)
	{
		StringBuilder stringBuilder = new StringBuilder("<root>");
		return stringBuilder.Append(text).Append("</root>").ToString();
	}

	internal ShapeFormulaLoader(DiagramLoader loader, VisioImporter importer)
	{
		this.formulaSet = loader;
		this.resolver = importer;
	}
}
