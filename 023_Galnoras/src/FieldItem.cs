/*
 * Wraps one document field with its character offset and Word field type, and derives the name,
 * text, length and image flag that the catalog uses for matching. Merge fields take their name
 * from the field code. Other fields take it from the result text, with enclosing guillemets
 * removed. The scanner sets the named and emptied flags and the carried field name after
 * construction.
 */
using ZenbeMex.Fields;
using System;

internal sealed class FieldItem : PositionedItem<Field>, DocumentField
{
	private bool isNamed;

	private bool isEmptied;

	private string fieldName;

	private FieldType fieldType;

	public FieldItem(Field field, int index, FieldType fieldType) : base(index, true)
	{
		this.SetValue(field);
		this.SetFieldType(fieldType);
	}

	/// <summary>
	/// Without an explicit type the item counts as a merge field.
	/// </summary>
	public FieldItem(Field field, int index) : this(field, index, FieldType.FieldMergeField)
	{
	}

	public bool IsNamed()
	{
		return this.isNamed;
	}

	public void IsNamed(bool value)
	{
		this.isNamed = value;
	}

	public bool IsEmptied()
	{
		return this.isEmptied;
	}

	public void IsEmptied(bool value)
	{
		this.isEmptied = value;
	}

	public string FieldName()
	{
		return this.fieldName;
	}

	public void FieldName(string value)
	{
		this.fieldName = value;
	}

	private FieldType GetStoredFieldType()
	{
		return this.fieldType;
	}

	private void SetFieldType(FieldType value)
	{
		this.fieldType = value;
	}

	public FieldType GetWordFieldType()
	{
		return this.GetStoredFieldType();
	}

	public string GetName()
	{
		string result;
		if (!this.IsMergeField())
		{
			result = this.GetResultText();
		}
		else
		{
			// The field code is split on a fixed separator with empty pieces dropped; piece 0 is
			// skipped and piece 1 normally holds the name.
			string[] array = this.GetValue().GetFieldCode().Split(new string[]
			{
				StringResolver.DecodeString(-573983810)
			}, StringSplitOptions.RemoveEmptyEntries);
			string text = string.Empty;
			// When piece 1 starts with a fixed delimiter, pieces are joined back with the
			// separator until one ends with it. The outer characters are then cut off, so a name
			// the split broke apart is rebuilt whole.
			if (!array[1].StartsWith(StringResolver.DecodeString(-573988672)))
			{
				text = array[1];
			}
			else
			{
				for (int i = 1; i < array.Length; i++)
				{
					text += array[i];
					if (array[i].EndsWith(StringResolver.DecodeString(-573988672)))
					{
						break;
					}
					text += StringResolver.DecodeString(-573983810);
				}
				text = text.Substring(1, text.Length - 2);
			}
			result = text;
		}
		return result;
	}

	public string GetText()
	{
		return this.GetValue().Result;
	}

	public bool IsImage()
	{
		return this.GetName().StartsWith(StringResolver.DecodeString(-573992798));
	}

	public int GetLength()
	{
		// Length counts result characters without spaces, the same unit the scanner uses to
		// advance offsets.
		return this.GetText().RemoveAllSpaces().Length;
	}

	public bool IsMergeField()
	{
		return this.GetWordFieldType() == FieldType.FieldMergeField;
	}

	public string[] GetOptions()
	{
		return null;
	}

	private string GetResultText()
	{
		string text = this.GetValue().Result;
		// Only text wrapped in both « and » is unwrapped: «Client» becomes Client, while «Client
		// stays unchanged.
		if (text.StartsWith('«'.ToString()) && text.EndsWith('»'.ToString()))
		{
			text = text.Substring(1, text.Length - 2);
		}
		return text;
	}
}
