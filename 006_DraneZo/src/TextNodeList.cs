/*
 * Builds plain text by walking the children from the first child through next siblings. Escaped
 * nodes add their raw text after escaping, value nodes add their text content, and other nodes are
 * appended as objects. The text is built in a pooled StringBuilder.
 */
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed partial class TextNodeList : ExcludingRuleBase
{
	internal override string Label
	{
		get
		{
			return StringTable5.Lookup(-845062555);
		}
	}

	/// <summary>
	/// Only wraps the constructor, so each call gives a new list for the element.
	/// </summary>
	internal static TextNodeList Create(DocumentSaver element)
	{
		return new TextNodeList(element);
	}

	public string ToPlainText()
	{
		StringBuilder stringBuilder = StringBuilderPool.Acquire();
		TreeNode node = this.GetFirstChild();
		while (node != null)
		{
			EscapedNode escapedNode = node as EscapedNode;
			bool flag = escapedNode != null;
			if (flag)
			{
				stringBuilder.Append(Escaper.Escape(escapedNode.GetRawText()));
			}
			else
			{
				ValueNode5 textContent = node as ValueNode5;
				bool flag2 = textContent != null;
				if (flag2)
				{
					stringBuilder.Append(textContent.GetTextContent());
				}
				else
				{
					// Appending the node itself adds its ToString result.
					stringBuilder.Append(node);
				}
			}
			node = node.GetNextSibling();
		}
		// The string is taken before Release because a released builder can be handed out and
		// changed by the next Acquire.
		string result = stringBuilder.ToString();
		StringBuilderPool.Release(stringBuilder);
		return result;
	}
}
