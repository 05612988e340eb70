/*
 * Combines collection, PdfObject and node interfaces with enumeration of string-keyed PdfObject
 * pairs. It adds many parameterless getters and a Clear method.
 */
using System.Collections.Generic;

/// <summary>
/// Implementers must supply both the generic and non-generic IEnumerable, so foreach yields
/// KeyValuePair entries.
/// </summary>
internal interface IPropertyBag3 : IDocumentCollection, PdfObject, IObjectNode, IEnumerable<KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
	INumericValue GetFirst();

	INumericValue GetLast();

	INumericValue GetNext();

	INumericValue GetPrevious();

	IBrushList GetKeys3();

	ILabelledValue GetValues3();

	IBoolFlag GetNames();

	INumericValue GetParentNode();

	IBrushList GetEntries();

	IPathData GetSize();

	/// <summary>
	/// Each of the entry getters below returns a PdfObject and takes no arguments.
	/// </summary>
	PdfObject GetItemAt();

	IPathData GetCapacity();

	PdfObject GetEntry();

	PdfObject GetEntryFor();

	PdfObject GetEntryByIndex();

	PdfObject GetEntryByName();

	INumericValue GetLeftChild();

	INumericValue GetRightChild();

	IBoolFlag GetChildren();

	PdfObject GetValueAt();

	PdfObject GetDefault();

	INumericValue GetSibling();

	INumericValue GetAncestor();

	IBoolFlag GetDescendants();

	IBoolFlag GetAncestors();

	void Clear();
}
