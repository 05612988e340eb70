/*
 * Joins a primary renderer, an optional description formula, child nodes and an optional secondary
 * renderer, and VisitChildren writes them in that order. GetSourceText gives the description's
 * trimmed text. Render writes the children again, each time dropping the primary's leading width
 * from the first element after an operator.
 */
using System.Linq;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Internal)]
internal sealed class PairedTextNode : BindableNode
{
	private readonly FormulaNode description;
	private readonly ValueRenderer primary;
	/// <summary>
	/// Not readonly, because SetSecondary can replace it after construction.
	/// </summary>
	private ValueRenderer secondary;
	private PairedTextNode(Exporter parent, ValueRenderer valueElement, FormulaNode descrElement, ValueRenderer rxElement)
		: base(parent)
	{
		primary = valueElement;
		description = descrElement;
		secondary = rxElement;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string ElementName()
	{
		return StringDecoder2.GetString(1580268752);
	}

	internal static PairedTextNode Create(Exporter parent, ValueRenderer valueElement, FormulaNode descrElement)
	{
		return Create(parent, valueElement, descrElement, null);
	}

	internal static PairedTextNode Create(Exporter parent, ValueRenderer valueElement, FormulaNode descrElement, ValueRenderer rxElement)
	{
		return new PairedTextNode(parent, valueElement, descrElement, rxElement);
	}

	public override void Accept(NodeVisitor7 visitor)
	{
		visitor.VisitWidget(this);
	}

	protected override void VisitChildren(NotifyingTextWriter context)
	{
		if (primary != null)
		{
			primary.WriteTo(context);
		}
		if (description != null)
		{
			description.WriteTo(context);
		}
		GetChildren().WriteTo(context);
		if (secondary != null)
		{
			secondary.WriteTo(context);
		}
	}

	public ValueRenderer GetPrimary()
	{
		return primary;
	}

	public ValueRenderer GetSecondary()
	{
		return secondary;
	}

	/// <summary>
	/// A node without a description yields an empty string, not null.
	/// </summary>
	public string GetSourceText()
	{
		if (description == null)
		{
			return string.Empty;
		}
		return description.BuildText().Trim();
	}

	public string Render()
	{
		using System.IO.StringWriter stringWriter = new System.IO.StringWriter();
		TreeNode18 node = FirstChild();
		bool leading = true;
		// The offset is the summed length of the primary's leading items. For example, items of
		// length 2 and 3 give an offset of 5.
		int offset = primary.LeadingItems().Sum((VisitableElement entry) => entry.Position().GetLength());
		while (node != null)
		{
			if (leading)
			{
				if (node is VisitableElement element)
				{
					// With an offset of 5, an element starting at 10 with length 8 writes the
					// substring that starts at 15 and has length 3.
					if (element.Position().GetLength() > offset)
					{
						stringWriter.Write(element.Encoder().GetSubstring(new IndexRange(element.Position().GetStart() + offset, element.Position().GetLength() - offset)));
					}
					else if (element.NextSibling() is TextOperatorBase)
					{
						stringWriter.Write(' ');
					}
				}
				else
				{
					node.WriteTo(stringWriter);
				}
				leading = false;
			}
			else
			{
				// After an operator, the next element again has the offset trimmed from it.
				if (node is TextOperatorBase)
				{
					leading = true;
				}
				node.WriteTo(stringWriter);
			}
			node = node.NextSibling();
		}
		return stringWriter.ToString();
	}

	internal void SetSecondary(ValueRenderer rxElement)
	{
		secondary = rxElement;
	}
}
