/*
 * Implements a script-visible input element whose properties mostly read and write attributes
 * through catalog keys, with boolean properties reflected by whether an attribute is present.
 * Checked and Value keep their own state, copied lazily from their default attributes; a node flag
 * records that script has set them, after which changes to the default attribute no longer reach
 * them. Values written go through EnsureInvariants, which strips, normalizes or validates them
 * according to the type. Setting Checked to true unchecks matching inputs in the same form.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLInputElement")]
[Scope(ElementKind.Instance)]
internal sealed class HtmlInputElement : DomElement
{
	private FormElement2 m_Form;
	/// <summary>
	/// Set once the checked state has been copied from DefaultChecked or assigned, so later reads
	/// stop copying the default.
	/// </summary>
	private bool m_CheckedIsDirty;
	/// <summary>
	/// Set once the value has been copied from DefaultValue or assigned, so later reads stop
	/// copying the default.
	/// </summary>
	private bool m_valueIsDirty;
	/// <summary>
	/// Current checked state; while the dirty flag is clear, the next read of Checked replaces it
	/// with DefaultChecked.
	/// </summary>
	private bool m_checkedOverride;
	private bool m_valueOverride;
	private bool m_radioMixAtEnd;
	/// <summary>
	/// Current value; the Value setter and changes of the default-value attribute both write it and
	/// then sanitize it.
	/// </summary>
	private string m_valueOverrideValue;
	private IFileCollection m_Files;

	internal HtmlInputElement(QualifiedName owner, DomDocument ownerDocument) : base(owner, ownerDocument)
	{
		this.m_radioMixAtEnd = false;
		this.m_Files = new LargeCollection();
		// Both flags start cleared. PrefixChanged marks a value set by script and NamespaceChanged
		// a checked state set by script; while they are clear, OnAttributeChanged copies changes
		// of the default attributes in.
		Node4.NodeAccess.GetUserData(this).SetFlag(Node4.NodeMutationEvents.PrefixChanged, false);
		Node4.NodeAccess.GetUserData(this).SetFlag(Node4.NodeMutationEvents.NamespaceChanged, false);
	}

	[Tag("defaultValue")]
	public string DefaultValue
	{
		get
		{
			return base.GetAttribute(Config2.CatalogKeys.CatalogKey040, String.Empty);
		}
		set
		{
			// If the value has not been taken yet, the current default is latched into it before
			// the attribute changes.
			this.EnsureValueModeInvariant();
			base.SetAttribute(Config2.CatalogKeys.CatalogKey040, value);
		}
	}

	[Tag("defaultChecked")]
	public bool DefaultChecked
	{
		get
		{
			// True when the attribute node exists, whatever its value.
			return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey061);
		}

		set
		{
			// If the checked state has not been taken yet, the current default is latched into it
			// before the attribute changes.
			this.EnsureCheckedModeInvariant();
			Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey061, value);
		}
	}

	[Tag("form")]
	[Exposed]
	public FormElement2 Form
	{
		get
		{
			return this.m_Form;
		}
		set
		{
			this.m_Form = value;
		}
	}

	[Tag("files")]
	public IFileCollection Files
	{
		get
		{
			// Always the collection created in the constructor; there is no setter.
			return this.m_Files;
		}
	}

    [Tag("accept")]
    public string Accept
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey062, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey062, value);
        }
    }

    [Tag("accessKey")]
    public string AccessKey
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey013, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey013, value);
        }
    }

    [Tag("align")]
    public string Align
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey023, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey023, value);
        }
    }

    [Tag("alt")]
    public string Alt
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey022, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey022, value);
        }
    }

    [Tag("checked")]
    public bool Checked
    {
        get
        {
            // The first read takes the state from DefaultChecked.
            this.EnsureCheckedModeInvariant();
            return this.m_checkedOverride;
        }
        set
        {
            // Marks the state as set by script, so later changes of the default-checked attribute
            // leave it alone.
            Node4.NodeAccess.GetUserData(this).SetFlag(Node4.NodeMutationEvents.NamespaceChanged, true);
            this.m_checkedOverride = value;
            this.m_CheckedIsDirty = true;
            // Only checking clears the rest of the group; unchecking leaves the others untouched.
            if (this.m_checkedOverride == true)
            {
                this.CheckedRadioRepresentation();
            }
        }
    }

    [Tag("disabled")]
    public bool Disabled
    {
        get
        {
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey042);
        }
        set
        {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey042, value);
        }
    }

    [Tag("list")]
    public string List
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey104, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey104, value);
        }
    }

    [Tag("maxLength")]
    public int MaxLength
    {
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey060, value);
        }
    }

    [Tag("name")]
    public string Name
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey009, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey009, value);
        }
    }

    [Tag("readOnly")]
    public bool ReadOnly
    {
        get
        {
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey059);
        }
        set
        {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey059, value);
        }
    }

    [Tag("size")]
    public int Size
    {
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey028, value);
        }
    }

    [Tag("src")]
    public string Src
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey050, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey050, value);
        }
    }

    [Tag("tabIndex")]
    public int TabIndex
    {
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey012, value);
        }
    }

    [Tag("type")]
    public string Type
    {
        get
        {
            // An attribute value that EnumNameCodec recognizes in any case is returned lowercased;
            // anything else, including a missing attribute, yields the decoded default type.
            string value = base.GetAttribute(Config2.CatalogKeys.CatalogKey041, StringDecoder2.GetString(1580669769));
            if (EnumNameCodec.TryParseIgnoreCase(value, out _))
            {
                return value.ToLowerInvariant();
            }

            return StringDecoder2.GetString(1580669769);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey041, value);
        }
    }

    [Tag("useMap")]
    public string UseMap
    {
        get
        {
            return base.GetAttribute(Config2.CatalogKeys.CatalogKey056, String.Empty);
        }
        set
        {
            base.SetAttribute(Config2.CatalogKeys.CatalogKey056, value);
        }
    }

    [Tag("value")]
    public string Value
    {
        get
        {
            // Until the value is read or set, it is copied from DefaultValue without passing
            // through EnsureInvariants.
            this.EnsureValueModeInvariant();
            return this.m_valueOverrideValue;
        }
        set
        {
            this.m_valueOverrideValue = value;
            // The dirty flag is set before EnsureInvariants reads Value back, so that read returns
            // the new text and not the default.
            this.m_valueIsDirty = true;
            // Marks the value as set by script, so changes of the default-value attribute no
            // longer overwrite it.
            Node4.NodeAccess.GetUserData(this).SetFlag(Node4.NodeMutationEvents.PrefixChanged, true);
            this.EnsureInvariants();
        }
    }

    [Tag("blur")]
    internal void Blur()
    { }

    [Tag("focus")]
    internal void Focus()
    { }

    [Tag("select")]
    internal void Select()
    { }

    [Tag("click")]
    internal void Click()
    { }

    private void EnsureCheckedModeInvariant()
    {
        if (this.m_CheckedIsDirty == true)
        {
            return;
        }
        this.m_checkedOverride = this.DefaultChecked;
        this.m_CheckedIsDirty = true;
    }

    internal override void OnAttributeChanged(QualifiedName name, NullableText oldValue, NullableText newValue, ChangeContext context)
    {
        // Only the local name is compared; the type attribute and CatalogKey085 fall through to
        // the base call with no extra work.
        NullableText attributeName = Accessors.GetKind(name).LocalName;
        if (!Config2.CatalogKeys.CatalogKey041.Equals(attributeName))
        {
            if (Config2.CatalogKeys.CatalogKey061.Equals(attributeName))
            {
                // Unless script has set Checked, the state follows whether the attribute named by
                // the decoded string is present, and becoming checked also unchecks the group.
                if (!Node4.NodeAccess.GetUserData(this).HasFlag(Node4.NodeMutationEvents.NamespaceChanged) && this.HasAttribute(StringDecoder2.GetString(1580486868)))
                {
                    this.m_checkedOverride = true;
                    this.CheckedRadioRepresentation();
                }

                if (!Node4.NodeAccess.GetUserData(this).HasFlag(Node4.NodeMutationEvents.NamespaceChanged) && !this.HasAttribute(StringDecoder2.GetString(1580486868)))
                {
                    this.m_checkedOverride = false;
                }
            }
            else if (!Config2.CatalogKeys.CatalogKey085.Equals(attributeName))
            {
                if (Config2.CatalogKeys.CatalogKey040.Equals(attributeName))
                {
                    // Unless script has set Value, the new default is copied in and sanitized.
                    if (!Node4.NodeAccess.GetUserData(this).HasFlag(Node4.NodeMutationEvents.PrefixChanged))
                    {
                        this.m_valueOverrideValue = this.GetAttribute(Config2.CatalogKeys.CatalogKey040, String.Empty);

                        this.EnsureInvariants();
                    }
                }
                else if (Config2.CatalogKeys.CatalogKey009.Equals(attributeName))
                {
                    // A name change re-reads the checked state from that same attribute, even when
                    // script has set it.
                    this.m_checkedOverride = this.HasAttribute(StringDecoder2.GetString(1580486868));
                }
            }
        }

        // The base handler runs for every attribute, after the local state is updated.
        base.OnAttributeChanged(name, oldValue, newValue, context);
    }

    private void CheckedRadioRepresentation()
    {
        HtmlInputElement v0 = null;

        // With no form there is no group to update.
        if (this.Form == null)
        {
            return;
        }

        foreach (Element6 element in this.Form.Elements)
        {
            v0 = element as HtmlInputElement;
            if (v0 == null)
            {
                continue;
            }

            // Matches other inputs of the decoded type whose name equals this one ignoring case;
            // assigning Checked on them also sets their script flag.
            if (v0.Type == StringDecoder2.GetString(1580448946) && v0.Name != null && v0.Name.ToLowerInvariant() == this.Name.ToLowerInvariant() && !this.Equals(v0))
            {
                v0.Checked = false;
            }
        }
    }

    private void EnsureValueModeInvariant()
    {
        if (this.m_valueIsDirty == true)
        {
            return;
        }

        this.m_valueOverrideValue = this.DefaultValue;
        this.m_valueIsDirty = true;
    }

    private void EnsureInvariants()
    {
        string type = this.Type;

        if (type == null)
        {
            return;
        }

        // With the CatalogKey085 attribute present, the text is split on a decoded separator,
        // empty parts are dropped, each part is trimmed and the parts are rejoined. Without it,
        // two decoded substrings are removed and the rest is trimmed.
        if (type == StringDecoder2.GetString(1580360806))
        {
            if (Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey085))
            {
                string[] parts = this.Value.Split(new string[] { StringDecoder2.GetString(1580709144) }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = parts[i].Trim();
                }
                this.m_valueOverrideValue = String.Join(StringDecoder2.GetString(1580709144), parts);
                return;
            }
            this.m_valueOverrideValue = this.Value.Replace(StringDecoder2.GetString(1580706482), String.Empty).Replace(StringDecoder2.GetString(1580706464), String.Empty).Trim();
        }
        else if (type == StringDecoder2.GetString(1580438103))
        {
            this.m_valueOverrideValue = this.Value.Replace(StringDecoder2.GetString(1580706482), String.Empty).Replace(StringDecoder2.GetString(1580706464), String.Empty).Trim();
        }
        else if (type == StringDecoder2.GetString(1580653276)
            || type == StringDecoder2.GetString(1580669769)
            || type == StringDecoder2.GetString(1580438456)
            || type == StringDecoder2.GetString(1580472800))
        {
            // These four types lose the same two substrings but keep surrounding spaces.
            this.m_valueOverrideValue = this.Value.Replace(StringDecoder2.GetString(1580706482), String.Empty).Replace(StringDecoder2.GetString(1580706464), String.Empty);
        }
        else if (type == StringDecoder2.GetString(1580670740))
        {
            // The date, month, week and time types keep a value that passes their check and clear
            // one that fails.
            if (this.CheckDateEntryLax(this.Value) == true)
            {
                return;
            }
            this.m_valueOverrideValue = String.Empty;
        }
        else if (type == StringDecoder2.GetString(1580360826))
        {
            if (this.CheckMonthEntryLax(this.Value) == true)
            {
                return;
            }
            this.m_valueOverrideValue = String.Empty;
        }
        else if (type == StringDecoder2.GetString(1580360718))
        {
            if (this.CheckWeekEntryLax(this.Value) == true)
            {
                return;
            }
            this.m_valueOverrideValue = String.Empty;
        }
        else if (type == StringDecoder2.GetString(1580375630))
        {
            if (this.CheckTimeEntryLax(this.Value) == true)
            {
                return;
            }
            this.m_valueOverrideValue = String.Empty;
        }
        else if (type == StringDecoder2.GetString(1580696711))
        {
            // A failing color is replaced by a decoded fallback; a passing one is lowercased, so
            // hex digits are stored in lower case.
            if (!this.CheckColorEntryLax(this.Value))
            {
                this.m_valueOverrideValue = StringDecoder2.GetString(1580367515);
                return;
            }
            this.m_valueOverrideValue = this.Value.ToLower();
        }
        else if (type == StringDecoder2.GetString(1580367503))
        {
            // This check reads the stored field directly and, on success, stores Value again.
            if (!this.CheckDateTimeLocalEntryLax(this.m_valueOverrideValue))
            {
                this.m_valueOverrideValue = String.Empty;
                return;
            }
            this.m_valueOverrideValue = this.Value;
        }
    }

    /// <summary>
    /// Splits on 'T'. A valid date in the first part and a valid time in the second part are both
    /// required.
    /// </summary>
    private bool CheckDateTimeLocalEntryLax(string text)
    {
        // Empty pieces are dropped, so a leading or doubled 'T' yields no empty part; any parts
        // beyond the second are not examined.
        string[] parts = text.Split(new char[] { 'T' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return false;
        }

        if (parts.Length < 2 || !this.CheckDateEntryLax(parts[0]) || !this.CheckTimeEntryLax(parts[1]))
        {
            return false;
        }

        return true;
    }

    private bool CheckColorEntryLax(string text)
    {
        // Needs exactly '#' followed by six hex digits; a three-digit shorthand fails the length
        // check.
        if (text.Length != 7)
        {
            return false;
        }

        if (text[0] != '#')
        {
            return false;
        }

        for (int v0 = 1; v0 < 7; v0++)
        {
            if (!CharClass.IsHexDigit(text[v0]))
            {
                return false;
            }
        }

        return true;
    }

    private bool CheckTimeEntryLax(string text)
    {
        return CheckTimeEntryLax(text, out _, out _, out _);
    }

    /// <summary>
    /// Accepts HH:MM, HH:MM:SS, and HH:MM:SS with a '.' and one to three fraction digits. Example:
    /// 12:34:56.789 reads hour 12, minute 34, second 56 and fraction 789, passes the length-12
    /// limit, and seconds becomes the parse of 56 and 789 joined by the decoded separator.
    /// </summary>
    private bool CheckTimeEntryLax(string text, out int hours, out int minutes, out float seconds)
    {
        bool done = false;
        int hour = 0;
        hours = 0;
        int minute = 0;
        minutes = 0;
        seconds = 0;
        int length = text.Length;

        if (length < 5)
        {
            return false;
        }

        if (!int.TryParse(text.Substring(0, 2), out hour))
        {
            return false;
        }

        if (hour < 0 || hour > 23)
        {
            return false;
        }

        if (text[2] != ':')
        {
            return false;
        }

        if (!int.TryParse(text.Substring(3, 2), out minute))
        {
            return false;
        }

        if (minute < 0 || minute > 59)
        {
            return false;
        }

        // A five-character text is complete here; done skips every later step except the final
        // seconds parse, which then uses a second and fraction of 0.
        if (length == 5)
        {
            done = true;
            hours = hour;
            minutes = minute;
        }

        // When not done, length is at least 6, so index 5 exists.
        if ((!done && text[5] != ':'))
        {
            return false;
        }

        int second = 0;

        // Six- and seven-character texts fail here.
        if ((!done && (length < 8 || !int.TryParse(text.Substring(6, 2), out second))))
        {
            return false;
        }

        if (!done)
        {
            if (second < 0 || second > 59)
            {
                return false;
            }
        }

        // Eight characters end at whole seconds; longer texts need a '.' at index 8 and at least
        // one digit after it.
        if ((!done && length == 8))
        {
            seconds = second;
            done = true;
        }

        if (!done && text[8] != '.')
        {
            return false;
        }

        int fraction = 0;

        if ((!done && !int.TryParse(text.Substring(9), out fraction)))
        {
            return false;
        }

        if (!done && length > 12)
        {
            return false;
        }

        // The seconds output is rebuilt from text and parsed with the invariant culture, so it
        // does not depend on the current culture.
        if (!float.TryParse(second.ToString() + StringDecoder2.GetString(1580704052) + fraction.ToString(),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
        {
            return false;
        }

        return true;
    }

    private bool CheckDateEntryLax(string text)
    {
        // DateTime.TryParse uses the current culture and accepts any form it recognizes; only text
        // it rejects goes on to the strict ten-character form YYYY-MM-DD.
        if (DateTime.TryParse(text, out _))
        {
            return true;
        }

        if (text.Length != 0x0A)
        {
            return false;
        }

        if (this.CheckMonthEntryLax(text.Substring(0, 7), out int myear, out int mmonth) == false)
        {
            return false;
        }

        if (text[7] != '-')
        {
            return false;
        }

        if (int.TryParse(text.Substring(8, 2), out int mday) == false)
        {
            return false;
        }

        // DaysInMonth accounts for leap years, so day 29 of month 2 passes only in a leap year.
        if (mday <= 0 || mday > DateTime.DaysInMonth(myear, mmonth))
        {
            return false;
        }

        return true;
    }

    private bool CheckWeekEntryLax(string text)
    {
        // The form is four year digits, '-', 'W' and two week digits, eight characters in all.
        if (text.Length != 8)
        {
            return false;
        }

        if (int.TryParse(text.Substring(0, 4), out int weekYear) == false)
        {
            return false;
        }

        if (weekYear <= 0 || weekYear > 9999)
        {
            return false;
        }

        if (text[4] != '-')
        {
            return false;
        }

        if (text[5] != 'W')
        {
            return false;
        }

        if (int.TryParse(text.Substring(6, 2), out int week) == false)
        {
            return false;
        }

        // The week must exist in that year: week 53 passes only in years that have 53 ISO weeks.
        int maxWeekValue = this.YearMaxWeekNumber(weekYear);

        if (week < 1 || week > maxWeekValue)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the number of ISO 8601 weeks in the year, independent of the current culture.
    /// </summary>
    private int YearMaxWeekNumber(int year)
    {
        // 28 December always lies in the last ISO week of its year.
        DateTime d = new(year, 12, 28);

        // Yields 52 or 53.
        return new System.Globalization.GregorianCalendar().GetWeekOfYear(d, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
    }

    private bool CheckMonthEntryLax(string text)
    {
        return CheckMonthEntryLax(text, out _, out _);
    }

    private bool CheckMonthEntryLax(string text, out int year, out int month)
    {
        year = 0;
        month = 0;

        // The form is four year digits, '-' and two month digits; limiting the year to 1 through
        // 9999 keeps DaysInMonth and the DateTime constructor in range.
        if (text.Length != 7)
        {
            return false;
        }

        if (!int.TryParse(text.Substring(0, 4), out year))
        {
            return false;
        }

        if (year <= 0 || year > 9999)
        {
            return false;
        }

        if (text[4] != '-')
        {
            return false;
        }

        if (!int.TryParse(text.Substring(5, 2), out month))
        {
            return false;
        }

        if ((month < 1) || (month > 12))
        {
            return false;
        }

        return true;
    }
}
