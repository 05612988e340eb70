/// <summary>
/// Radio button over the form dictionary ajvl, with ajvm as a 1-based option index into its kids
/// list. A kid's "on" name is the first appearance name that differs from the off value. IsSelected
/// and ExportValue read it, and ToggleSelection writes it: the chosen kid gets its on name, every
/// other kid gets the off value, and the field value becomes that on name. Setting IsChecked to
/// false writes the off value to both the chosen kid and the field.
/// </summary>
internal sealed class RadioButtonField : cca
{
	internal RadioButtonField(tvc form, int index, DraneZo.Forms.Field field)
		: base(form, index, field)
	{
	}

	public override string FieldName
	{
		get
		{
			return base.FieldName;
		}
		set
		{
			base.FieldName = value;
		}
	}

	public override string ExportValue
	{
		get
		{
			return GetSelectedExport(ajvl, ajvm);
		}
		set
		{
		}
	}

	public override bool IsChecked
	{
		get
		{
			return IsSelected();
		}
		set
		{
			// True calls ToggleSelection; false turns the selected kid and the field value off.
			if (value)
			{
				ToggleSelection();
			}
			else if (IsSelected())
			{
				ajvl[StringTable.belq(-8449991)].aasw()[ajvm - 1].aasw().aata(StringTable.belq(-8904356), new rjg(StringTable.belq(-8904352)));
				ajvl.aata(StringTable.belq(-8436087), new rjg(StringTable.belq(-8904352)));
			}
		}
	}

	public override int OptionIndex
	{
		get
		{
			return ajvm;
		}
	}

	internal static string GetSelectedExport(tvc form, int index)
	{
		string result = string.Empty;
		// index is 1-based. The result stays empty when the kid has no appearance entry or no name
		// other than the off value.
		ght appearance = form[StringTable.belq(-8449991)].aasw()[index - 1].aasw()[StringTable.belq(-8904674)];
		if (appearance != null && appearance.bapi())
		{
			ght normal = appearance.aasw()[StringTable.belq(-8436328)];
			if (normal.bapi())
			{
				// The first name that differs from the off value wins.
				string[] array = normal.aasw().aata();
				foreach (string text in array)
				{
					if (text != StringTable.belq(-8904352))
					{
						result = text;
						break;
					}
				}
			}
		}
		return result;
	}

	internal static string GetFieldValue(tvc form, int index)
	{
		string result = null;
		// Handles two layouts: the kid at index-1 holds the value itself, or its first element
		// holds it. Null is returned when neither matches.
		if (form.aata(StringTable.belq(-9110956)))
		{
			if (form[StringTable.belq(-9110956)].bapj() && form[StringTable.belq(-9110956)].aasw()[index - 1].bapk())
			{
				result = form[StringTable.belq(-9110956)].aasw()[index - 1].aasw().brju();
			}
			else if (form[StringTable.belq(-9110956)].bapj() && form[StringTable.belq(-9110956)].aasw()[index - 1].bapj() && form[StringTable.belq(-9110956)].aasw()[index - 1].aasw()[0].bapk())
			{
				result = form[StringTable.belq(-9110956)].aasw()[index - 1].aasw()[0].aasw().brju();
			}
		}
		return result;
	}

	internal bool IsSelected()
	{
		bool result = false;
		acl kids = ajvl[StringTable.belq(-8449991)].aasw();
		for (int i = 0; i < kids.abss(); i++)
		{
			ght state = kids[i].aasw()[StringTable.belq(-8904356)];
			// Only the kid at ajvm-1 decides the result; the states of the other kids are read but
			// do not change it.
			if (state != null && state.baph() && state.aasw().acfm() != StringTable.belq(-8904352) && ajvm - 1 == i)
			{
				result = true;
			}
		}
		return result;
	}

	internal void ToggleSelection()
	{
		acl kids = ajvl[StringTable.belq(-8449991)].aasw();
		string text = null;
		for (int i = 0; i < kids.abss(); i++)
		{
			ght kid = kids[i];
			string text2 = StringTable.belq(-8904352);
			// The field value stays null when the chosen kid has no on name.
			if (i == ajvm - 1)
			{
				ght appearance = kid.aasw()[StringTable.belq(-8904674)];
				if (appearance != null && appearance.bapi())
				{
					ght normal = appearance.aasw()[StringTable.belq(-8436328)];
					if (normal.bapi())
					{
						string[] array = normal.aasw().aata();
						foreach (string text3 in array)
						{
							if (text3 != StringTable.belq(-8904352))
							{
								text2 = text3;
								text = text3;
								break;
							}
						}
					}
				}
			}
			kid.aasw().aata(StringTable.belq(-8904356), new rjg(text2));
		}
		ajvl.aata(StringTable.belq(-8436087), new rjg(text));
	}
}
