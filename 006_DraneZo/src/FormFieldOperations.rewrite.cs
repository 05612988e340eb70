using System;
using System.Globalization;
using DraneZo;
using DraneZo.Forms;

/// <summary>
/// Handles script calls against a document's form. Execute dispatches on the call name to create a
/// field on a page, find or delete a field by name, format values through two formatters, sum or
/// multiply the numbers held in named fields, or return the page count or the settings. Unknown
/// names, missing fields and calls that have nothing to return all end in dkpo().
/// </summary>
internal sealed class FormFieldOperations : glg
{
	#region Instance Fields
	private readonly Document document;
	private readonly ccx settings;
	private readonly mwh primaryFormatter;
	private readonly yhl secondaryFormatter;
	#endregion
	#region Constructors & Destructors
	public FormFieldOperations(Document paramDocument)
	{
		document = paramDocument;
	}

	/// <summary>
	/// Only this constructor sets settings and the two formatters that the formatting calls and the
	/// settings lookup read.
	/// </summary>
	public FormFieldOperations(Document paramDocument, ccx paramSettings)
	{
		document = paramDocument;
		settings = paramSettings;
		primaryFormatter = new mwh();
		secondaryFormatter = new yhl();
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		brpd(StringTable.foup(619061342));
		brpd(StringTable.foup(619061293));
		brpe(StringTable.foup(619061308), BindingKind.ReadOnly);
		brpd(StringTable.foup(619061259));
		brpd(StringTable.foup(619061277));
		brpd(StringTable.foup(619061734));
		brpe(StringTable.foup(619370268), BindingKind.ReadOnly);
		brpd(StringTable.foup(619062176));
		brpd(StringTable.foup(619062198));
		brpd(StringTable.foup(619062173));
	}

	/// <summary>
	/// Any exception thrown by the form's indexer goes to gnj.bsex and becomes a null result. The
	/// as-cast also yields null when the entry is not a Field, so callers test for null only.
	/// </summary>
	private Field GetField(string paramName)
	{
		Field field = null;
		try
		{
			field = document.Form[paramName] as Field;
		}
		catch (Exception exception)
		{
			gnj.bsex(exception);
		}
		return field;
	}

	protected override Attribute Execute(string paramName, Attribute paramTarget, Attribute[] paramArguments)
	{
		if (paramName == null)
		{
			// A null name matches none of the string comparisons below, so it is answered early
			// with the empty result.
			return dkpo();
		}

		if (paramName == StringTable.foup(619061342))
		{
			string partialName = paramArguments[0].ToString();
			string fieldType = paramArguments[1].ToString();
			int pageIndex = paramArguments[2].__n6e98552c16e897fe514531ed();
			double[] coordinates = new double[4];
			int position = 0;
			// Each element of the fourth argument becomes one coordinate, in order, for the
			// Rectangle built below from elements 0 to 3.
			for (int index = 0; index < paramArguments[3].__n41ba9661059cc446b50b1bc8(); index++)
			{
				coordinates[position++] = paramArguments[3].__n484b1824057b91e98d20255e(dkpv(index)).__n41ba9661059cc446b50b1bc8();
			}
			// The script page index is shifted by one for both Pages and Form.Add, so index 0
			// selects page 1.
			Page page = document.Pages[pageIndex + 1];
			Rectangle rectangle = new Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3], true);
			Field field = null;
			if (fieldType == StringTable.foup(619596561))
			{
				field = new TextBoxField(page, rectangle);
			}
			else if (fieldType == StringTable.foup(619519779))
			{
				field = new ButtonField(page, rectangle);
			}
			else if (fieldType == StringTable.foup(619061681))
			{
				field = new ComboBoxField(page, rectangle);
			}
			else if (fieldType == StringTable.foup(619061632))
			{
				field = new ListBoxField(page, rectangle);
			}
			else if (fieldType == StringTable.foup(619061661))
			{
				field = new RadioButtonField(page, rectangle);
			}
			else if (fieldType == StringTable.foup(619497516))
			{
				field = new SignatureField(page, rectangle);
			}
			// A type string matching none of the six kinds leaves field null, so nothing is added
			// to the form.
			if (field != null)
			{
				field.PartialName = partialName;
				document.Form.Add(field, pageIndex + 1);
				return dkps(field, field.GetType());
			}
			return dkpo();
		}

		if (paramName == StringTable.foup(619061293))
		{
			string fieldName = paramArguments[0].ToString();
			Field field = GetField(fieldName);
			if (field == null)
			{
				return dkpo();
			}
			return dkps(field, field.GetType());
		}

		if (paramName == StringTable.foup(619062176))
		{
			string result = primaryFormatter.dhnl(paramArguments[0].__n6e98552c16e897fe514531ed(), paramArguments[1].__n6e98552c16e897fe514531ed(), paramArguments[2].__n6e98552c16e897fe514531ed(), paramArguments[4].ToString(), paramArguments[5].ToString() == StringTable.foup(619596592), settings.atvk().Value);
			return dkpt(result);
		}

		if (paramName == StringTable.foup(619062198))
		{
			bool flag = false;
			// The third argument is optional; when it is absent, the flag stays false.
			if (paramArguments.Length >= 3)
			{
				flag = paramArguments[2].ToString() == StringTable.foup(619596592);
			}
			string result = secondaryFormatter.gctv(paramArguments[0].__n6e98552c16e897fe514531ed(), paramArguments[1].__n6e98552c16e897fe514531ed(), flag, settings.atvk().Value);
			return dkpt(result);
		}

		if (paramName == StringTable.foup(619061734))
		{
			return dkpt(string.Empty);
		}

		if (paramName == StringTable.foup(619061277))
		{
			string operation = paramArguments[0].ToString();
			int count = paramArguments[1].__n6e98552c16e897fe514531ed();
			double total = 0d;
			// A product must start from 1 and a sum from 0; for example, multiplying fields
			// holding 2 and 3 gives 1 × 2 × 3 = 6.
			if (operation == StringTable.foup(619061677))
			{
				total = 1d;
			}
			bool noValues = true;
			for (int index = 0; index < count; index++)
			{
				string fieldName = paramArguments[1].__n484b1824057b91e98d20255e(dkpv(index)).ToString();
				Field field = GetField(fieldName);
				if (field == null)
				{
					continue;
				}
				string text = ors.drsg(field);
				if (text == null)
				{
					continue;
				}
				// Commas become dots before the invariant-culture parse, so "3,5" reads as 3.5.
				text = text.Replace(',', '.');
				noValues = false;
				double number;
				// Only plain decimals with an optional leading sign parse: thousands separators
				// and exponents are rejected and the field is skipped, though it still counts as
				// a value for the null check.
				if (double.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
				{
					if (operation == StringTable.foup(619061671))
					{
						total += number;
					}
					else if (operation == StringTable.foup(619061677))
					{
						total *= number;
					}
				}
			}
			// Null is returned only when no named field produced text at all. Fields whose text
			// exists but fails to parse still clear noValues, so the result is the starting total.
			if (noValues)
			{
				return dkpu(null);
			}
			return dkpv(total);
		}

		if (paramName == StringTable.foup(619061706))
		{
			return dkpv(document.Pages.Count);
		}

		if (paramName == StringTable.foup(619061725))
		{
			return dkps(settings, settings.GetType());
		}

		if (paramName == StringTable.foup(619061259))
		{
			string fieldName = paramArguments[0].ToString();
			// This lookup goes through hepx rather than GetField. A missing name or a non-Field
			// entry deletes nothing, and the call still returns dkpo().
			Field field = document.Form.hepx(fieldName) as Field;
			if (field != null)
			{
				document.Form.Delete(field);
			}
		}

		return dkpo();
	}
	#endregion
}
