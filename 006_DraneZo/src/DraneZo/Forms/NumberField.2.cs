/*
 * Implements a text box restricted to a set of allowed characters. It regenerates a JavaScript
 * keystroke action whenever that set changes, and on every construction. It also carries the set
 * through field export and import.
 */
using DraneZo.Engine.IO.ConvertStrategies.ConvertHelpers;

namespace DraneZo.Forms;

public class NumberField : TextBoxField
{
	/// <summary>
	/// Starts from a string-table default; the constructors build the script from it.
	/// </summary>
	private string allowedChars = StringTable2.GetString(734420076);

	public string AllowedChars
	{
		get
		{
			return allowedChars;
		}
		set
		{
			allowedChars = value;
			UpdateKeystrokeScript();
		}
	}

	public NumberField()
	{
		UpdateKeystrokeScript();
	}

	public NumberField(Page page, Rectangle rect)
		: base(page, rect)
	{
		UpdateKeystrokeScript();
	}

	public NumberField(Document doc, Rectangle rect)
		: base(doc, rect)
	{
		UpdateKeystrokeScript();
	}

	/// <summary>
	/// Concatenates a prefix, then one fragment plus the character for each allowed character, with
	/// a separator between fragments, then a suffix. Three characters yield three fragments and two
	/// separators. The result replaces any existing OnModifyCharacter action.
	/// </summary>
	private void UpdateKeystrokeScript()
	{
		string text = StringTable2.GetString(734419999);
		for (int i = 0; i < allowedChars.Length; i++)
		{
			char c = allowedChars[i];
			text = text + StringTable2.GetString(734419976) + c;
			if (i != allowedChars.Length - 1)
			{
				text += StringTable2.GetString(734588652);
			}
		}
		text += StringTable2.GetString(734420001);
		Actions.OnModifyCharacter = new Annotations.JavascriptAction(text);
	}

	internal override FieldExportData ExportFieldData(out FieldSerializationResult result, ExportFieldsOptions options)
	{
		FieldExportData data = base.ExportFieldData(out result, options);
		data.FieldType = FormFieldType.NumericEditBox;
		if (AllowedChars != null)
		{
			data.AllowedChars = AllowedChars;
		}
		return data;
	}

	internal override FieldSerializationResult ImportFieldData(FieldExportData data, FieldImportOptions options)
	{
		FieldSerializationResult result = base.ImportFieldData(data, options);
		// Assigning through the property also rebuilds the keystroke script.
		if (data.AllowedChars != null)
		{
			AllowedChars = data.AllowedChars;
		}
		return result;
	}
}
