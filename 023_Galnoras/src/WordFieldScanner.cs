/*
 * Walks a document as a visitor and records, in visit order, each non-blank text run and each
 * targeted field, along with a running offset counted in non-space characters. A field gets one
 * entry in the field dictionary and one in the text dictionary. Runs met while insideField is set
 * are skipped, so a field's text is counted only once. Merge fields whose text starts with certain
 * prefixes set or clear a current name, and each merge field stores whichever name is current.
 * Scan runs the walk and wraps both dictionaries in a FieldCatalog.
 */
using ZenbeMex.Fields;
using Galnoras.Engine.Documents.TemplateCreators.Words;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class WordFieldScanner : WordProcessorBase
{
	/// <summary>
	/// textCount and fieldCount are the next keys, so each dictionary is keyed 0, 1, 2 and so on in
	/// visit order.
	/// </summary>
	private int textCount;

	private readonly Dictionary<int, SpacelessTextItem> textEntries;

	private int fieldCount;

	public readonly Dictionary<int, DocumentField> fieldEntries;

	/// <summary>
	/// Running total of non-space characters; each new item's Index is the offset at which it
	/// starts.
	/// </summary>
	private int offset;

	/// <summary>
	/// Set when a targeted field starts and cleared at a targeted field end; while it is set,
	/// VisitRun adds nothing.
	/// </summary>
	private bool insideField;

	/// <summary>
	/// Name carried forward from the latest opening merge field to later merge fields until a
	/// closing one sets it to null.
	/// </summary>
	private string currentName;

	public WordFieldScanner()
	{
		this.textEntries = new Dictionary<int, SpacelessTextItem>();
		this.fieldEntries = new Dictionary<int, DocumentField>();
	}

	public Dictionary<int, SpacelessTextItem> GetTextEntries()
	{
		return this.textEntries;
	}

	protected Dictionary<int, DocumentField> GetFieldEntries()
	{
		return this.fieldEntries;
	}

	public override ZenbeMex.VisitorAction VisitFormField(ZenbeMex.Fields.FormField formField)
	{
		ZenbeMex.VisitorAction result;
		// Untargeted form fields add nothing and leave the offset unchanged.
		if (!this.targetFieldTypes.Contains(formField.Type))
		{
			result = ZenbeMex.VisitorAction.Continue;
		}
		else
		{
			FormFieldItem formFieldItem = new FormFieldItem(formField, this.offset, formField.Type);
			string text = formFieldItem.GetText();
			string text2 = text.RemoveAllSpaces();
			formFieldItem.CopyPosition(this.tablePosition);
			this.fieldEntries.Add(this.fieldCount, formFieldItem);
			this.fieldCount++;
			SpacelessTextItem textItem = new SpacelessTextItem(text, this.offset);
			textItem.CopyPosition(this.tablePosition);
			this.textEntries.Add(this.textCount, textItem);
			// For example, a form field showing "Yes please" advances the offset by 9.
			this.offset += text2.Length;
			this.textCount++;
			this.insideField = true;
			result = ZenbeMex.VisitorAction.Continue;
		}
		return result;
	}

	public override ZenbeMex.VisitorAction VisitFieldStart(ZenbeMex.Fields.FieldStart fieldStart)
	{
		ZenbeMex.VisitorAction result;
		if (!this.targetFieldTypes.Contains(fieldStart.FieldType))
		{
			result = ZenbeMex.VisitorAction.Continue;
		}
		else if (this.allowedFormFields.Contains(fieldStart.FieldType))
		{
			// For types in allowedFormFields no entry is made here, but insideField is still set,
			// so the field's runs are skipped.
			this.insideField = true;
			result = ZenbeMex.VisitorAction.Continue;
		}
		else
		{
			Field field = fieldStart.GetField();
			FieldItem fieldItem = new FieldItem(field, this.offset, fieldStart.FieldType);
			fieldItem.CopyPosition(this.tablePosition);
			string text = fieldItem.GetText();
			string text2 = text.RemoveAllSpaces();
			if (fieldStart.FieldType == FieldType.FieldMergeField)
			{
				string text3 = text2;
				// Enclosing guillemets are removed before the prefix checks, so «Abc» is tested as
				// Abc.
				if (text3.StartsWith('«'.ToString()) && text3.EndsWith('»'.ToString()))
				{
					text3 = text3.Substring(1, text2.Length - 2);
				}
				// The prefix checks ignore case. An opening prefix sets currentName to the text
				// after its first 11 characters, a closing prefix clears it, and any other merge
				// field just takes the current name.
				if (text3.ToLower().StartsWith(StringResolver.DecodeString(-573992128)))
				{
					fieldItem.IsNamed(true);
					this.currentName = text3.Substring(11);
				}
				else if (text3.ToLower().StartsWith(StringResolver.DecodeString(-573992110)))
				{
					fieldItem.IsEmptied(true);
					this.currentName = null;
				}
				fieldItem.FieldName(this.currentName);
			}
			this.fieldEntries.Add(this.fieldCount, fieldItem);
			this.fieldCount++;
			SpacelessTextItem textItem = new SpacelessTextItem(text, this.offset);
			textItem.CopyPosition(this.tablePosition);
			this.textEntries.Add(this.textCount, textItem);
			this.offset += text2.Length;
			this.textCount++;
			this.insideField = true;
			result = ZenbeMex.VisitorAction.Continue;
		}
		return result;
	}

	public override ZenbeMex.VisitorAction VisitFieldEnd(ZenbeMex.Fields.FieldEnd fieldEnd)
	{
		if (this.targetFieldTypes.Contains(fieldEnd.FieldType))
		{
			this.insideField = false;
		}
		// The returned action comes from the base visitor.
		return base.VisitFieldEnd(fieldEnd);
	}

	public override ZenbeMex.VisitorAction VisitRun(ZenbeMex.Run run)
	{
		ZenbeMex.VisitorAction result;
		// Blank or whitespace-only runs add no entry and no offset.
		if (string.IsNullOrWhiteSpace(run.Text.Trim()))
		{
			result = ZenbeMex.VisitorAction.Continue;
		}
		else if (this.insideField)
		{
			result = ZenbeMex.VisitorAction.Continue;
		}
		else
		{
			// Unlike fields, plain runs get no table position copied.
			this.textEntries.Add(this.textCount, new SpacelessTextItem(run.Text, this.offset));
			this.textCount++;
			this.offset += run.Text.RemoveAllSpaces().Length;
			result = ZenbeMex.VisitorAction.Continue;
		}
		return result;
	}

	public static FieldCatalog Scan(ZenbeMex.Document document)
	{
		WordFieldScanner scanner = new WordFieldScanner();
		// Accept drives the Visit methods over the whole document before the dictionaries are
		// passed to the catalog.
		document.Accept(scanner);
		return new FieldCatalog(scanner.GetTextEntries(), scanner.GetFieldEntries());
	}
}
