/*
 * Base for nodes of a parsed tree. Each node keeps its source TextSpan, fixed at construction,
 * plus parent, sibling and child-list links that callers rewire through setters. AreEquivalent
 * compares two nodes by pairing matching subclasses and checking only the fields each pair
 * defines. Every string in that comparison is compared ordinal and case-insensitive.
 */
using System;

internal abstract class HtmlNode2
{
	private readonly TextSpan span;

	private HtmlNode2 parent;

	private HtmlNode2 sibling;

	/// <summary>
	/// Stays null until SetChildren is called, because the constructor does not create a list.
	/// </summary>
	private LinkedNodeList children;

	public abstract override string ToString();

	protected HtmlNode2(TextSpan span, HtmlNode2 parent)
	{
		this.span = span;
		this.parent = parent;
	}

	public HtmlNode2 GetParent()
	{
		return parent;
	}

	public void SetParent(HtmlNode2 value)
	{
		parent = value;
	}

	public HtmlNode2 GetSibling()
	{
		return sibling;
	}

	public void SetSibling(HtmlNode2 value)
	{
		sibling = value;
	}

	public TextSpan GetSpan()
	{
		return span;
	}

	public LinkedNodeList GetChildren()
	{
		return children;
	}

	public void SetChildren(LinkedNodeList value)
	{
		children = value;
	}

	/// <summary>
	/// Only TextToken nodes can report empty text; every other node type returns false.
	/// </summary>
	public bool IsEmptyText()
	{
		if (!(this is TextToken))
		{
			return false;
		}
		return ((TextToken)this).IsEmptyText();
	}

	/// <summary>
	/// The same reference, including two nulls, is equivalent, while a single null is not. For
	/// named values, the flag and identifier must match before any subtype check.
	/// </summary>
	public static bool AreEquivalent(HtmlNode2 first, HtmlNode2 second)
	{
		if (first == second)
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		StringComparison comparison = StringComparison.OrdinalIgnoreCase;
		NamedCssValue2 firstNamed = first as NamedCssValue2;
		NamedCssValue2 secondNamed = second as NamedCssValue2;
		if (firstNamed != null && secondNamed != null)
		{
			if (firstNamed.IsFlagged() != secondNamed.IsFlagged() || !string.Equals(firstNamed.GetIdentifier(), secondNamed.GetIdentifier(), comparison))
			{
				return false;
			}
			CssDeclaration firstDeclaration = firstNamed as CssDeclaration;
			CssDeclaration secondDeclaration = secondNamed as CssDeclaration;
			if (firstDeclaration != null && secondDeclaration != null)
			{
				// Declarations additionally need equal importance and values that
				// AttributeCollection.AreEqual accepts.
				return firstDeclaration.IsImportant() == secondDeclaration.IsImportant() && AttributeCollection.AreEqual(firstDeclaration.GetValue(), secondDeclaration.GetValue());
			}
			DeclarationItem firstItem = firstNamed as DeclarationItem;
			DeclarationItem secondItem = secondNamed as DeclarationItem;
			if (firstItem != null && secondItem != null)
			{
				// Two DeclarationItem nodes count as equivalent once their flag and identifier
				// match.
				return true;
			}
			EncodedFileInfo firstFile = firstNamed as EncodedFileInfo;
			EncodedFileInfo secondFile = secondNamed as EncodedFileInfo;
			if (firstFile != null && secondFile != null)
			{
				// File info pairs must agree on the detect flag, the encoding code page and the
				// file name.
				return firstFile.GetDetectEncoding() == secondFile.GetDetectEncoding() && firstFile.GetEncoding().CodePage == secondFile.GetEncoding().CodePage && string.Equals(firstFile.GetFileName(), secondFile.GetFileName(), comparison);
			}
			// Named values of different or unlisted subtypes, such as a CssDeclaration against a
			// DeclarationItem, are never equivalent.
			return false;
		}
		else
		{
			CssPropertyBase firstProperty = first as CssPropertyBase;
			CssPropertyBase secondProperty = second as CssPropertyBase;
			if (firstProperty != null && secondProperty != null)
			{
				// Property nodes must agree on label, kind name and detail. After that, only a
				// pair of the same listed subtype is equivalent, and no further fields are
				// compared.
				if (!string.Equals(firstProperty.GetLabel(), secondProperty.GetLabel(), comparison) || !string.Equals(firstProperty.GetKindName(), secondProperty.GetKindName(), comparison) || !string.Equals(firstProperty.GetDetail(), secondProperty.GetDetail(), comparison))
				{
					return false;
				}
				NamespacedElement firstNamespaced = firstProperty as NamespacedElement;
				NamespacedElement secondNamespaced = secondProperty as NamespacedElement;
				if (firstNamespaced != null && secondNamespaced != null)
				{
					return true;
				}
				ProviderDescriptor firstProvider = firstProperty as ProviderDescriptor;
				ProviderDescriptor secondProvider = secondProperty as ProviderDescriptor;
				if (firstProvider != null && secondProvider != null)
				{
					return true;
				}
				StyleElement firstStyle = firstProperty as StyleElement;
				StyleElement secondStyle = secondProperty as StyleElement;
				if (firstStyle != null && secondStyle != null)
				{
					return true;
				}
				LiteralRule firstLiteral = firstProperty as LiteralRule;
				LiteralRule secondLiteral = secondProperty as LiteralRule;
				if (firstLiteral != null && secondLiteral != null)
				{
					return true;
				}
				return false;
			}
			else
			{
				BoxNode firstBox = first as BoxNode;
				BoxNode secondBox = second as BoxNode;
				if (firstBox != null && secondBox != null)
				{
					// Any two BoxNode instances are equivalent without any field being compared.
					return true;
				}
				TextToken firstText = first as TextToken;
				TextToken secondText = second as TextToken;
				// Text is compared case-insensitively, so "Abc" and "abc" are equivalent. Nodes of
				// any other type give false.
				return firstText != null && secondText != null && string.Equals(firstText.GetText(), secondText.GetText(), comparison);
			}
		}
	}
}
