/*
 * Represents a list item in the structure tree that can also act as a structure node and hold
 * references to other elements. Validation scans only the direct children, rejects a second Lbl or
 * a second LBody with a PdfException, and then hands validation to the label and body it found.
 */
namespace DraneZo.LogicalStructure;

using DraneZo.Tagged;


/// <summary>
/// Standard list LI logical element.
/// </summary>
public sealed class ListLIElement : ListChildElement, IStructureNode
{
	StructureElement IStructureNode.GetElement()
	{
		return this;
	}

	/// <summary>
	/// Add reference on another element.
	/// </summary>
	/// <param name="referencedStructureElement">Referenced structure element.</param>
	public void AddRef(StructureElement referencedStructureElement)
	{
		StructureTreeExtensions.AddStructureReference(this, referencedStructureElement);
	}

	internal override void ValidateLabelAndBody()
	{
		ListLblElement lbl = null;
		ListLBodyElement lBody = null;

		// An item with no children passes validation without error.
		if (ChildElements == null)
		{
			return;
		}

		foreach (Element child in ChildElements)
		{
			if (child is ListLblElement)
			{
				if (lbl != null)
				{
					throw new PdfException("Invalid structure tree. The LI element can contain only one element of Lbl class.");
				}

				lbl = child as ListLblElement;
				continue;
			}

			if (child is ListLBodyElement)
			{
				if (lBody != null)
				{
					throw new PdfException("Invalid structure tree. The LI element can contain only one element of LBody class.");
				}

				lBody = child as ListLBodyElement;
				continue;
			}
		}

		// Either part may be absent, and only the parts that were found are validated further.
		if (lbl != null)
		{
			lbl.ValidateLabelAndBody();
		}

		if (lBody != null)
		{
			lBody.ValidateLabelAndBody();
		}
	}
}
