/*
 * Maps the seven text transform cells (pin X and Y, width, height, local pin X and Y, and angle)
 * to setters, and each setter passes its cell to ApplyValue. SetFieldByName dispatches on a cell
 * name. AddFieldDefinitions registers the same seven names, each with an invoker on this instance.
 */
using Aspose.Diagram;

using System.Collections.Generic;
using System.Xml.XPath;

internal sealed class TextXFormSection : ProcessorBase
{
	private Aspose.Diagram.TextXForm textXForm;

	public TextXFormSection(Aspose.Diagram.TextXForm textXForm, DisposableBase context)
		: base(textXForm.afzm(), context)
	{
		this.textXForm = textXForm;
	}

	public void SetFieldByName(string name)
	{
		string text = name;
		if (text != null)
		{
			// The seven-entry table is built on every call but stored in the shared
			// LookupTables.abyi only while that field is null. Later calls therefore look names up
			// in whichever table was stored first.
			Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
			dictionary.Add(StringTable.GetString2(-231456291), 0);
			dictionary.Add(StringTable.GetString2(-231456301), 1);
			dictionary.Add(StringTable.GetString2(-231456351), 2);
			dictionary.Add(StringTable.GetString2(-231456336), 3);
			dictionary.Add(StringTable.GetString2(-231456384), 4);
			dictionary.Add(StringTable.GetString2(-231456367), 5);
			dictionary.Add(StringTable.GetString2(-231456670), 6);
			if (LookupTables.abyi == null)
			{
				LookupTables.abyi = dictionary;
			}
			// A null name, or one missing from the table, is ignored without error.
			if (LookupTables.abyi.TryGetValue(text, out int value))
			{
				// Table values 0 to 6 follow the order of the setters below. Adding a cell needs a
				// table entry, a case and a matching registration.
				switch (value)
				{
					case 0:
						this.SetTextPinX();
						break;
					case 1:
						this.SetTextPinY();
						break;
					case 2:
						this.SetTextWidth();
						break;
					case 3:
						this.SetTextHeight();
						break;
					case 4:
						this.SetTextLocPinX();
						break;
					case 5:
						this.SetTextLocPinY();
						break;
					case 6:
						this.SetTextAngle();
						break;
				}
			}
		}
	}

	protected void AddFieldDefinitions()
	{
		// Each registration holds a single invoker named by a string-table entry, and the keys
		// follow the same order as the table in SetFieldByName.
		this.GetOptions().Register(StringTable.GetString2(-231456291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281805)) });
		this.GetOptions().Register(StringTable.GetString2(-231456301), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281827)) });
		this.GetOptions().Register(StringTable.GetString2(-231456351), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281873)) });
		this.GetOptions().Register(StringTable.GetString2(-231456336), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281862)) });
		this.GetOptions().Register(StringTable.GetString2(-231456384), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281914)) });
		this.GetOptions().Register(StringTable.GetString2(-231456367), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281901)) });
		this.GetOptions().Register(StringTable.GetString2(-231456670), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281672)) });
	}

	public void SetTextPinX()
	{
		this.ApplyValue(this.textXForm.TxtPinX);
	}

	public void SetTextPinY()
	{
		this.ApplyValue(this.textXForm.TxtPinY);
	}

	public void SetTextWidth()
	{
		this.ApplyValue(this.textXForm.TxtWidth);
	}

	public void SetTextHeight()
	{
		this.ApplyValue(this.textXForm.TxtHeight);
	}

	public void SetTextLocPinX()
	{
		this.ApplyValue(this.textXForm.TxtLocPinX);
	}

	public void SetTextLocPinY()
	{
		this.ApplyValue(this.textXForm.TxtLocPinY);
	}

	public void SetTextAngle()
	{
		this.ApplyValue(this.textXForm.TxtAngle);
	}
}
