/// <summary>
/// Typed access to the wrapped CheckBoxElement returned by GetValue(). Each typed accessor re-reads
/// the element's Type attribute and throws NotSupportedException when it does not match, so a
/// SetInputType call changes which accessors work right away.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class FormInput : ValueHolder4<CheckBoxElement>
{
	private DataList dataList;

	/// <summary>
	/// Gets the Name value of the element.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTitle()
	{
		return this.GetValue().Name;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetTitle(string a)
	{
		{
			this.GetValue().Name = a;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetSubtitle()
	{
		return this.GetValue().Id;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetSubtitle(string a)
	{
		{
			this.GetValue().Id = a;
		}
	}

	/// <summary>
	/// Gets the data list referenced by the list attribute of the element.
	/// </summary>
	/// <returns>
	/// The data list, or the previously found one when the list attribute is empty or names no element.
	/// </returns>
	public DataList GetDataList()
	{
		// The cached list is replaced only when the list attribute names an element that exists.
		// Otherwise the last list found is returned, which is null until one has been found. The
		// cast throws InvalidCastException if the id belongs to an element that is not a
		// DataListElement.
		if (!string.IsNullOrEmpty(GetValue().List) && this.GetValue().Form.OwnerDocument.GetElementById(this.GetValue().List) != null)
		{
			dataList = new DataList((DataListElement)this.GetValue().Form.OwnerDocument.GetElementById(this.GetValue().List));
		}
		return dataList;
	}

	private void SetDataList(DataList a)
	{
	}

	/// <summary>
	/// Gets the Value of the element.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetCaption()
	{
		return this.GetValue().Value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetCaption(string a)
	{
		{
			this.GetValue().Value = a;
		}
	}

	/// <summary>
	/// Gets the type of the input element.
	/// </summary>
	/// <returns>
	/// The type of the input element.
	/// </returns>
	public InputType GetInputType()
	{
		return ParseInputType(GetValue().Type);
	}

	public void SetInputType(InputType a)
	{
		{
			GetValue().Type = ToTypeString(a);
		}
	}

	/// <summary>
	/// Sets the URL of the element.
	/// </summary>
	/// <param name="a">The URL value.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element type is not url.</exception>
	/// <remarks>
	/// The url element is meant for a field for entering a URL.
	/// The value attribute, if specified, must have a value that is a valid URL potentially surrounded by spaces.
	/// </remarks>
	public void SetUrl(Hyperlink2 a)
	{
		if (!IsInputType(InputType.Url))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// A null argument throws NullReferenceException here, after the type check has passed.
		GetValue().Value = a.ToString();
	}

	/// <summary>
	/// Gets the URL from an input element of type "url".
	/// </summary>
	/// <returns>The URL.</returns>
	/// <exception cref="System.NotSupportedException">
	/// Thrown when the input element type is not "url".
	/// </exception>
	public Hyperlink2 GetUrl()
	{
		if (!IsInputType(InputType.Url))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return new Hyperlink2(GetValue().Value);
	}

	/// <summary>
	/// Sets the email value of the element.
	/// </summary>
	/// <param name="a">The email value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element type is not email.</exception>
	/// <remarks>
	/// The email element is meant for a field for editing an e-mail address.
	/// The value, if it is not the empty string, must be a valid e-mail address.
	/// </remarks>
	public void SetEmail(string a)
	{
		if (!IsInputType(InputType.Email))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		GetValue().Value = a;
	}

	/// <summary>
	/// Gets the email address of the element.
	/// </summary>
	/// <returns>The email address of the element.</returns>
	public string GetEmail()
	{
		if (!IsInputType(InputType.Email))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return this.GetValue().Value;
	}

	/// <summary>
	/// Sets the password value of the element.
	/// </summary>
	/// <param name="a">The password value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element is not a password element.</exception>
	/// <remarks>
	/// The password element is meant for a field for editing a password.
	/// The value is the current value of the control.
	/// </remarks>
	public void SetPassword(string a)
	{
		if (!IsInputType(InputType.Password))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		GetValue().Value = a;
	}

	/// <summary>
	/// Gets the password value of the element.
	/// </summary>
	/// <returns>The password value.</returns>
	/// <exception cref="System.NotSupportedException">Thrown when the element is not of type "password".</exception>
	/// <remarks>
	/// The password element is meant for a field for editing a password.
	/// The value is the current value of the control.
	/// </remarks>
	public string GetPassword()
	{
		if (!IsInputType(InputType.Password))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return this.GetValue().Value;
	}

	/// <summary>
	/// Sets the value of the element to the specified DateTime.
	/// </summary>
	/// <param name="a">The DateTime value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element is not an input element of type "date".</exception>
	/// <remarks>
	/// The date element is meant for a field for editing a date (year, month, day, 
	/// with no time zone). The value, if it is not the empty string, must be a 
	/// valid full date.
	/// </remarks>
	public void SetDate(System.DateTime a)
	{
		if (!IsInputType(InputType.Date))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// The value is written with the looked-up format string, not the current culture's default
		// date pattern.
		GetValue().Value = a.ToString(StringTable5.Lookup(-844902361));
	}

	/// <summary>
	/// Gets the DateTime value of an input element with type "date".
	/// </summary>
	/// <returns>The DateTime value of the input element.</returns>
	/// <exception cref="System.NotSupportedException">Thrown when the input element type is not "date".</exception>
	public System.DateTime GetDate()
	{
		if (!IsInputType(InputType.Date))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// DateTime.Parse uses the current culture and throws FormatException on an empty or
		// unparsable value. Unlike GetTime, there is no fallback value.
		return System.DateTime.Parse(this.GetValue().Value);
	}

	/// <summary>
	/// Sets the value of the month element.
	/// </summary>
	/// <param name="a">The date value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element type is not month.</exception>
	/// <remarks>
	/// The month element is meant for a field for editing a year and a month, 
	/// with no time zone. The value, if it is not the empty string, must be a valid month string.
	/// </remarks>
	public void SetMonth(System.DateTime a)
	{
		if (!IsInputType(InputType.Month))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		{
			GetValue().Value = a.ToString(StringTable5.Lookup(-844902346));
		}
	}

	public System.DateTime GetMonth()
	{
		if (!IsInputType(InputType.Month))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return System.DateTime.Parse(this.GetValue().Value);
	}

	/// <summary>
	/// Sets the week element value.
	/// </summary>
	/// <param name="a">The week value.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element type is not week.</exception>
	/// <remarks>
	/// The week element is meant for a field for editing a year and a number of the week in that year, with no time zone. The value, if it is not the empty string, must be a valid week string.
	/// </remarks>
	public void SetWeek(string a)
	{
		if (!IsInputType(InputType.Week))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		GetValue().Value = a;
	}

	/// <summary>
	/// Gets the week value of an input element.
	/// </summary>
	/// <returns>The week value.</returns>
	/// <exception cref="System.NotSupportedException">Thrown when the input element is not a week type.</exception>
	public string GetWeek()
	{
		if (!IsInputType(InputType.Week))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return this.GetValue().Value;
	}

	/// <summary>
	/// Sets the time element value.
	/// </summary>
	/// <param name="a">The time value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element type is not time.</exception>
	/// <remarks>
	/// <para>
	/// The time element never represents a time zone offset directly.
	/// </para>
	/// </remarks>
	public void SetTime(System.TimeSpan a)
	{
		if (!IsInputType(InputType.Time))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// The milliseconds test comes first, so a value with both non-zero seconds and
		// milliseconds gets only that segment appended. When both are zero, the base format is
		// used alone.
		string b = StringTable5.Lookup(-844902344);
		if (a.Milliseconds != 0)
			b += StringTable5.Lookup(-844902188);
		else if (a.Seconds != 0)
			b += StringTable5.Lookup(-844902161);

		// TimeSpan.Hours is the hours component only, in the range 0 to 23. Days are not passed to
		// the format, so a value of 1.02:03:00 is written using hour 2.
		this.GetValue().Value = string.Format(b, a.Hours, a.Minutes, a.Seconds, a.Milliseconds);
	}

	/// <summary>
	/// Gets the value of a "time" input element.
	/// </summary>
	/// <returns>The value as a TimeSpan, or zero when it cannot be parsed.</returns>
	/// <exception cref="System.NotSupportedException">
	/// Thrown when the input element is not of type "time".
	/// </exception>
	/// <remarks>
	/// <para>
	/// The time element never represents a time zone offset directly.
	/// </para>
	/// </remarks>
	public System.TimeSpan GetTime()
	{
		if (!IsInputType(InputType.Time))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		System.TimeSpan time;
		// If parsing fails, the result is Zero, so an empty or malformed value reads the same as
		// midnight.
		if (System.TimeSpan.TryParse(GetValue().Value, out time))
			return time;

		return System.TimeSpan.Zero;
	}

	/// <summary>
	/// Sets the value of an input element to a specified DateTime.
	/// </summary>
	/// <param name="a">The DateTime value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element is not of type LocalDateTime.</exception>
	/// <remarks>
	/// The datetime-local element is meant for a field for editing a date and time (year, month, day, hour, minute, second, fraction of a second) without a time zone.
	/// </remarks>
	public void SetLocalDateTime(System.DateTime a)
	{
		if (!IsInputType(InputType.LocalDateTime))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844902159), this.GetInputType()));

		GetValue().Value = a.ToString(StringTable5.Lookup(-844902211));
	}

	/// <summary>
	/// Gets the local DateTime value of an input element of type "datetime-local".
	/// </summary>
	/// <returns>The local DateTime value of the input element.</returns>
	/// <exception cref="System.NotSupportedException">Thrown when the input element is not of type "datetime-local".</exception>
	public System.DateTime GetLocalDateTime()
	{
		if (!IsInputType(InputType.LocalDateTime))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return System.DateTime.Parse(this.GetValue().Value);
	}

	/// <summary>
	/// Sets the value of the input element as a number.
	/// </summary>
	/// <param name="a">The number value to set.</param>
	/// <exception cref="System.NotSupportedException">Thrown when the element is not a number element.</exception>
	/// <remarks>
	/// The number element is meant for a field for editing a floating point number.
	/// The value attribute, if specified and not empty, must have a value that is a valid floating-point number.
	/// </remarks>
	public void SetNumber(float a)
	{
		if (!IsInputType(InputType.Number))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// The invariant culture keeps the decimal separator fixed, so 1.5f is always written as
		// "1.5".
		GetValue().Value = a.ToString((System.IFormatProvider)System.Globalization.NumberFormatInfo.InvariantInfo);
	}

	/// <summary>
	/// Gets the number value from the input element.
	/// </summary>
	/// <returns>The number value.</returns>
	/// <exception cref="System.NotSupportedException">Thrown when the input element type is not "number".</exception>
	public float GetNumber()
	{
		if (!IsInputType(InputType.Number))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		float number;
		// The TryParse result is not checked. On failure the out value is 0, so an empty or
		// unparsable value reads as 0.
		float.TryParse(GetValue().Value, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out number);
		return number;
	}

	public void SetColor(System.Drawing.Color a)
	{
		if (!IsInputType(InputType.Color))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		System.Text.StringBuilder b = new System.Text.StringBuilder(StringTable5.Lookup(-844751025));

		b.Append(a.R.ToString(StringTable5.Lookup(-844782588)));
		b.Append(a.G.ToString(StringTable5.Lookup(-844782588)));
		b.Append(a.B.ToString(StringTable5.Lookup(-844782588)));

		GetValue().Value = b.ToString();
	}

	public System.Drawing.Color GetColor()
	{
		if (!IsInputType(InputType.Color))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		{
			// GetCaption returns the same Value that SetColor writes. FromArgb(int) takes alpha
			// from bits 24 to 31 of the parsed integer. int.Parse throws FormatException on an
			// empty value.
			return System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(int.Parse(this.GetCaption().Replace(StringTable5.Lookup(-844751025), StringTable5.Lookup(-844902049)), System.Globalization.NumberStyles.HexNumber)));
		}
	}

	public void SetCheckbox(bool a)
	{
		if (!IsInputType(InputType.Checkbox))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		GetValue().Checked = a;
	}

	/// <summary>
	/// Gets the checked state of the checkbox element.
	/// </summary>
	/// <returns><c>true</c> if the checkbox is checked; otherwise, <c>false</c>.</returns>
	/// <exception cref="System.NotSupportedException">Thrown when the element type is not "checkbox".</exception>
	public bool GetCheckbox()
	{
		if (!IsInputType(InputType.Checkbox))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		return GetValue().Checked;
	}

	public void SetRadio(bool a)
	{
		if (!IsInputType(InputType.Radio))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// When this element becomes checked, each other element in the same group is unchecked. This
		// applies to elements with the same type string that ToTypeString gives for Radio and the
		// same non-null Name, compared ordinally and ignoring case.
		GetValue().Checked = a;
		// The foreach casts every entry of Form.Elements to CheckBoxElement. An entry of another
		// type throws InvalidCastException.
		foreach (CheckBoxElement element in GetValue().Form.Elements)
		{
			if (!(element.Type == StringTable5.Lookup(-845016893)))
				continue;
			// Elements with a null Name are never changed. The Equals test keeps this element's
			// own state from being flipped.
			if (a && element.Name != null && string.Equals(element.Name, GetValue().Name, System.StringComparison.OrdinalIgnoreCase) && !GetValue().Equals(element))
				element.Checked = false;
		}
	}

	public bool GetRadio()
	{
		if (!IsInputType(InputType.Radio))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		{
			return GetValue().Checked;
		}
	}

	public void SetFile(string a)
	{
		if (!IsInputType(InputType.File))
			throw new System.NotSupportedException(string.Format(StringTable5.Lookup(-844900459), this.GetInputType()));

		// The stored file name comes from the path with its leading slash trimmed. The file
		// content itself is read from disk through the raw path.
		Hyperlink2 b = new Hyperlink2(a);

		// File.OpenRead throws if the path is missing or unreadable. In that case nothing is added
		// to Files.
		using (System.IO.Stream c = System.IO.File.OpenRead(a))
		{
			using (System.IO.MemoryStream d = new System.IO.MemoryStream())
			{
				// The whole file is copied into memory in 16 KB chunks. The buffer size only
				// affects the number of reads, not the result.
				byte[] e = new byte[16384];
				int f;

				while ((f = c.Read(e, 0, e.Length)) > 0)
					d.Write(e, 0, f);

				d.Flush();

				// Each call adds a new FileItem and never replaces one. Calling twice with the
				// same path leaves two entries.
				FileItem g = new FileItem(d.ToArray(), PathUtil.TrimLeadingSlash(b));
				((FileCollection)GetValue().Files).Add(g);
				return;
			}
		}
	}

	private string ToTypeString(InputType a)
	{
		switch (a)
		{
			case InputType.Hidden: return StringTable5.Lookup(-844716053);
			case InputType.Text: return StringTable5.Lookup(-844711529);
			case InputType.Search: return StringTable5.Lookup(-845007412);
			case InputType.Telephone: return StringTable5.Lookup(-844661077);
			case InputType.Url: return StringTable5.Lookup(-845007369);
			case InputType.Email: return StringTable5.Lookup(-844906573);
			case InputType.Password: return StringTable5.Lookup(-844776353);
			case InputType.Date: return StringTable5.Lookup(-844710302);
			case InputType.Month: return StringTable5.Lookup(-844908473);
			case InputType.Week: return StringTable5.Lookup(-844908469);
			case InputType.Time: return StringTable5.Lookup(-844942965);
			case InputType.LocalDateTime: return StringTable5.Lookup(-844908464);
			case InputType.Number: return StringTable5.Lookup(-844951495);
			case InputType.Range: return StringTable5.Lookup(-844908437);
			case InputType.Color: return StringTable5.Lookup(-844749415);
			case InputType.Checkbox: return StringTable5.Lookup(-844764166);
			case InputType.Radio: return StringTable5.Lookup(-845016893);
			case InputType.File: return StringTable5.Lookup(-844749243);
			case InputType.Submit: return StringTable5.Lookup(-844764203);
			case InputType.Image: return StringTable5.Lookup(-844764385);
			case InputType.Reset: return StringTable5.Lookup(-844764200);
			case InputType.Button: return StringTable5.Lookup(-844764482);
			// An enum value not listed here becomes an empty Type. ParseInputType maps that back
			// to default(InputType).
			default: return string.Empty;
		}
	}

	/// <summary>
	/// The input is narrowed by length and one character position, then confirmed with an exact,
	/// case-sensitive comparison. Every string that ToTypeString returns must be reachable here, or
	/// the round trip breaks.
	/// </summary>
	private InputType ParseInputType(string a)
	{
		if (a != null)
			switch (a.Length)
			{
				case 6:
					switch (a[2])
					{
						case 'a':
							if (a == StringTable5.Lookup(-845007412)) return InputType.Search;
							break;
						case 'b':
							if (a == StringTable5.Lookup(-844764203)) return InputType.Submit;
							break;
						case 'd':
							if (a == StringTable5.Lookup(-844716053)) return InputType.Hidden;
							break;
						case 'm':
							if (a == StringTable5.Lookup(-844951495)) return InputType.Number;
							break;
						case 't':
							if (a == StringTable5.Lookup(-844764482)) return InputType.Button;
							break;
					}
					break;
				case 4:
					switch (a[2])
					{
						case 'e':
							if (a == StringTable5.Lookup(-844908469)) return InputType.Week;
							break;
						case 'l':
							if (a == StringTable5.Lookup(-844749243)) return InputType.File;
							break;
						case 'm':
							if (a == StringTable5.Lookup(-844942965)) return InputType.Time;
							break;
						case 't':
							if (a == StringTable5.Lookup(-844710302)) return InputType.Date;
							break;
						case 'x':
							if (a == StringTable5.Lookup(-844711529)) return InputType.Text;
							break;
					}
					break;
				case 3:
					switch (a[0])
					{
						case 't':
							if (a == StringTable5.Lookup(-844661077)) return InputType.Telephone;
							break;
						case 'u':
							if (a == StringTable5.Lookup(-845007369)) return InputType.Url;
							break;
					}
					break;
				case 5:
					switch (a[4])
					{
						case 'e':
							// Both candidates of length 5 ending in 'e' share this branch, so both
							// comparisons are needed.
							if (a == StringTable5.Lookup(-844908437)) return InputType.Range;
							if (a == StringTable5.Lookup(-844764385)) return InputType.Image;
							break;
						case 'h':
							if (a == StringTable5.Lookup(-844908473)) return InputType.Month;
							break;
						case 'l':
							if (a == StringTable5.Lookup(-844906573)) return InputType.Email;
							break;
						case 'o':
							if (a == StringTable5.Lookup(-845016893)) return InputType.Radio;
							break;
						case 'r':
							if (a == StringTable5.Lookup(-844749415)) return InputType.Color;
							break;
						case 't':
							if (a == StringTable5.Lookup(-844764200)) return InputType.Reset;
							break;
					}
					break;
				case 8:
					switch (a[0])
					{
						case 'c':
							if (a == StringTable5.Lookup(-844764166)) return InputType.Checkbox;
							break;
						case 'p':
							if (a == StringTable5.Lookup(-844776353)) return InputType.Password;
							break;
					}
					break;
				case 14:
					if (a == StringTable5.Lookup(-844908464)) return InputType.LocalDateTime;
					break;
			}
		// A null or unrecognized Type gives the enum's zero value. Every typed accessor then
		// throws unless it asks for that same value.
		return default(InputType);
	}

	private bool IsInputType(InputType a)
	{
		// The Type attribute is re-parsed on each call, so checks always follow the element's
		// current attribute.
		return this.GetInputType() == a;
	}
}

internal struct ShortPair
{
	public short Reserved1;
	public short Reserved2;

	public ShortPair(System.IntPtr a)
	{
		Reserved1 = 0;
		Reserved2 = 0;
	}
}
