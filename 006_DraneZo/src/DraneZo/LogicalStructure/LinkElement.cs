/*
 * Represents a link structure element that carries a hyperlink and passes it down to the
 * marked-content references nested beneath it. When hyperlinks are applied, ApplyHyperlink first
 * runs the base step, then applies the hyperlink to this element, walks the child tree recursively
 * to gather each MCR element that reports link content, and sets the same hyperlink on each of
 * them. Styling lives in a text state that is created on first access and also receives position
 * settings.
 */
namespace DraneZo.LogicalStructure;

using DraneZo.Operators;
using System.Collections.Generic;
using DraneZo.Tagged;

/// <summary>
/// Standard link element.
/// </summary>
public sealed class LinkElement : AnnotationElement, ITextElement, IAdjustPosition
{
	internal LinkElement(TaggedPdfBuilder rootElement, IStreamObject parent) : base(rootElement, StructureTypeStandard.Link, parent)
	{
		if (parent == null)
		{
			// A link created without a parent starts with the highlight style merged into its text
			// state.
			StructureTextState.MergeFrom(ElementStyles.CreateHighlightState());
		}

		linkedMcrElements = new List<MCRElement>();
	}

	/// <summary>
	/// Reference link.
	/// </summary>
	public Hyperlink Hyperlink
	{
		get
		{
			return hyperlink;
		}

		set
		{
			hyperlink = value;
		}
	}

	/// <inheritdoc/>
	public StructureTextState StructureTextState => structureTextState ?? (structureTextState = new StructureTextState());

	/// <summary>
	/// Set link text.
	/// </summary>
	/// <param name="text">Text.</param>
	public void SetText(string text)
	{
		LogicalStructureHelpers.SetMcrLabel(this, text);
	}

	#region IAdjustPosition

	/// <inheritdoc/>
	public void AdjustPosition(PositionSettings positionSettings)
	{
		StructureTextStateExtensions.ApplyPositionSettings(StructureTextState, positionSettings);
	}

	#endregion

	internal override void ApplyHyperlink()
	{
		base.ApplyHyperlink();

		if (hyperlink != null)
		{
			hyperlink.ApplyToElement(this);
			// Passing null makes the walk start from this element's own children.
			CollectLinkedMcrElements(null);
			foreach (MCRElement mcr in linkedMcrElements)
			{
				mcr.SetLink(hyperlink);
			}
		}
    }

    private StructureTextState structureTextState;

    private Hyperlink hyperlink;

    private List<MCRElement> linkedMcrElements;

    private void CollectLinkedMcrElements(Element element)
	{
		var children = element == null ? ChildElements : element.ChildElements;
		if (children == null)
		{
			return;
		}

		foreach (Element child in children)
		{
			if (child is MCRElement)
			{
				MCRElement mcr = (child as MCRElement);

				if (mcr.HasLinkContent())
				{
					linkedMcrElements.Add(mcr);
				}
			}

			// Recursion continues into every child, MCR elements included, so link content at any
			// depth is collected.
			CollectLinkedMcrElements(child);
		}
	}
}
