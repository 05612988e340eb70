/*
 * Holds the text items and fields collected from a document, each keyed by its insertion count,
 * and answers whether a template field description matches a field in the document.
 * HasMatchingField takes either all fields or only merge fields and tests each one through a
 * MatchContext predicate. Matches compares the field kind, start offset, spaceless length and
 * name, ignoring case. The list accessors return new lists sorted by each item's Index.
 */
using ZenbeMex.Fields;
using Galnoras.Engine.Documents;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class FieldCatalog
{
	private sealed partial class MatchContext
	{
		public FieldCatalog owner;
		public DocumentTemplateField target;
	}

	/// <summary>
	/// Both dictionaries are held by reference, so changes the caller makes to them after
	/// construction show up in every later query.
	/// </summary>
	private readonly Dictionary<int, SpacelessTextItem> texts;

	private readonly Dictionary<int, DocumentField> fields;

	public FieldCatalog(Dictionary<int, SpacelessTextItem> texts, Dictionary<int, DocumentField> fields)
	{
		this.texts = texts;
		this.fields = fields;
	}

	public bool HasMatchingField(DocumentTemplateField field, bool visibleOnly, bool strict)
	{
		FieldCatalog.MatchContext context = new FieldCatalog.MatchContext();
		context.owner = this;
		context.target = field;
		// Any stops at the first field the predicate accepts; an empty list gives false.
		IList<DocumentField> list = visibleOnly ? this.GetVisibleFields() : this.GetFields();
		bool result;
		if (!strict)
		{
			result = list.Any(new Func<DocumentField, bool>(context.IsMatch));
		}
		else
		{
			result = list.Any(new Func<DocumentField, bool>(context.IsStrictMatch));
		}
		return result;
	}

	public IList<DocumentField> GetFields()
	{
		// Each call builds a fresh list ordered by Index(), so callers may change it without
		// touching the dictionary.
		return this.fields.Select(pair => pair.Value).OrderBy(item => item.Index()).ToList<DocumentField>();
	}

	public IList<DocumentField> GetVisibleFields()
	{
		// Only fields whose Word type is a merge field remain; check boxes, drop-downs and other
		// types are left out.
		return this.GetFields().Where(item => item.IsMergeField()).OrderBy(item => item.Index()).ToList<DocumentField>();
	}

	public IList<SpacelessTextItem> GetTexts()
	{
		return this.texts.Select(pair => pair.Value).OrderBy(item => item.Index()).ToList<SpacelessTextItem>();
	}

	public DocumentTemplateFieldType GetFieldType(DocumentField field)
	{
		DocumentTemplateFieldType result;
		switch (field.GetWordFieldType())
		{
		case FieldType.FieldFormCheckBox:
			result = DocumentTemplateFieldType.Checkbox;
			return result;
		case FieldType.FieldFormDropDown:
			result = DocumentTemplateFieldType.Combobox;
			return result;
		case FieldType.FieldMergeField:
			// A merge field maps to Image when FieldItem-style IsImage reports its name has the
			// image prefix, otherwise Text; any unlisted Word type falls through to Other.
			result = ((!field.IsImage()) ? DocumentTemplateFieldType.Text : DocumentTemplateFieldType.Image);
			return result;
		}
		result = DocumentTemplateFieldType.Other;
		return result;
	}

	public bool Matches(DocumentField field, DocumentTemplateField templateField)
	{
		DocumentTemplateFieldType documentTemplateFieldType = this.GetFieldType(field);
		// All four checks must hold. For example, a text merge field at offset 12 with 5 non-space
		// result characters matches only a template entry with SelectionPosition 12,
		// SelectionLength 5 and the same name in any letter case.
		return documentTemplateFieldType == templateField.FieldTypeEnum && field.Index() == templateField.SelectionPosition && field.GetLength() == templateField.SelectionLength && field.GetName().Equals(templateField.Name, StringComparison.OrdinalIgnoreCase);
	}
}
