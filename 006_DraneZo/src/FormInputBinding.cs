using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using Color = System.Drawing.Color;

/// <summary>
/// Binds typed values to an HTML form input element.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class FormInputBinding : ValueHolder11<HtmlInputElement>
{
    private OptionsHost listBoxItems;

    /// <summary>
    /// Gets the name of the input element.
    /// </summary>
    public override string GetLabel()
    {
        return GetValue3().Name;
    }

    /// <summary>
    /// Sets the name of the input element.
    /// </summary>
    public override void SetLabel(string value)
    {
        GetValue3().Name = value;
    }

    /// <summary>
    /// Gets the identifier of the input element.
    /// </summary>
    public override string GetHint()
    {
        return GetValue3().Id;
    }

    /// <summary>
    /// Sets the identifier of the input element.
    /// </summary>
    public override void SetHint(string value)
    {
        GetValue3().Id = value;
    }

    /// <summary>
    /// Gets the options of the data list referenced by the input element.
    /// </summary>
    public OptionsHost ResolveDataList()
    {
        // The list attribute is looked up as an element id in the owner document. When it is empty
        // or names no element, the host from the last successful lookup is returned, or null if no
        // lookup has succeeded yet.
        if (!string.IsNullOrEmpty(GetValue3().List)
            && GetValue3().Form.OwnerDocument.GetKid(GetValue3().List) != null)
        {
            listBoxItems = new OptionsHost((HtmlDataListElement)GetValue3().Form.OwnerDocument.GetKid(GetValue3().List));
        }

        return listBoxItems;
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public override string GetValue()
    {
        return GetValue3().Value;
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    public override void SetValue(string value)
    {
        GetValue3().Value = value;
    }

    /// <summary>
    /// Gets the type of the input element.
    /// </summary>
    public InputType GetInputType()
    {
        // Type strings are matched case-sensitively and in capitalised form ("Radio", "Date"). An
        // unrecognised string maps to the zero-valued InputType member.
        InputType types = TransforFromStringToElementTypes(GetValue3().Type);
        return types;
    }

    /// <summary>
    /// Sets the type of the input element.
    /// </summary>
    /// <param name="value"></param>
    public void SetInputType(InputType value)
    {
        GetValue3().Type = TransforFromElementTypesToString(value);
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="url"></param>
    public void SetUrl(Url url)
    {
        // Every typed accessor below requires the element's type to equal the requested one
        // exactly. Any other type throws NotSupportedException before the value is read or
        // written.
        if (!IsActionAllowed(InputType.Url))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetUrl method", GetInputType()));

        GetValue3().Value = url.ToString();
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public Url GetUrl()
    {
        if (!IsActionAllowed(InputType.Url))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetUrl method", GetInputType()));
        return new Url(GetValue3().Value);
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="email"></param>
    public void SetEmail(string email)
    {
        if (!IsActionAllowed(InputType.Email))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetEmail method", GetInputType()));
        GetValue3().Value = email;
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public string GetEmail()
    {
        if (!IsActionAllowed(InputType.Email))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetEmail method", GetInputType()));
        return GetValue3().Value;
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="password"></param>
    public void SetPassword(string password)
    {
        if (!IsActionAllowed(InputType.Password))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetPassword method", GetInputType()));
        GetValue3().Value = password;
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public string GetPassword()
    {
        if (!IsActionAllowed(InputType.Password))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetPassword method", GetInputType()));
        return GetValue3().Value;
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="date"></param>
    public void SetDate(DateTime date)
    {
        if (!IsActionAllowed(InputType.Date))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetDate method", GetInputType()));
        // Only the date part is written. Reading it back gives midnight of that day.
        GetValue3().Value = date.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public DateTime GetDate()
    {
        if (!IsActionAllowed(InputType.Date))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetDate method", GetInputType()));
        // Parsing uses the current culture and throws FormatException on an empty or malformed
        // value.
        return DateTime.Parse(GetValue3().Value);
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="date"></param>
    public void SetMonth(DateTime date)
    {
        if (!IsActionAllowed(InputType.Month))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetMonth method", GetInputType()));
        // Day and time are dropped. For example, a date in March 2024 becomes "2024-03", and
        // GetMonth returns the first of that month.
        GetValue3().Value = date.ToString("yyyy-MM");
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public DateTime GetMonth()
    {
        if (!IsActionAllowed(InputType.Month))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetMonth method", GetInputType()));

        // A value such as "2024-03" parses to day one of the month. A malformed value throws.
        return DateTime.Parse(GetValue3().Value);
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="week"></param>
    public void SetWeek(string week)
    {
        if (!IsActionAllowed(InputType.Week))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetWeek method", GetInputType()));

        // The week string is stored exactly as given, with no format check.
        GetValue3().Value = week;
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public string GetWeek()
    {
        if (!IsActionAllowed(InputType.Week))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetWeek method", GetInputType()));

        return GetValue3().Value;
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="time"></param>
    public void SetTime(TimeSpan time)
    {
        if (!IsActionAllowed(InputType.Time))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetTime method", GetInputType()));

        // Seconds are written only when non-zero, and milliseconds force seconds to appear. For
        // example, 9h5m gives "09:05", 9h5m7s gives "09:05:07", and 9h5m7s250ms gives
        // "09:05:07.250". The Days component is never written.
        string sbValue = "{0:D2}:{1:D2}";
        if (time.Milliseconds != 0)
            sbValue += ":{2:D2}.{3:000}";
        else if (time.Seconds != 0)
            sbValue += ":{2:D2}";

        GetValue3().Value = string.Format(sbValue, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);

    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public TimeSpan GetTime()
    {
        if (!IsActionAllowed(InputType.Time))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetTime method", GetInputType()));

        // An unparsable or empty value yields TimeSpan.Zero rather than throwing.
        return TimeSpan.TryParse(GetValue3().Value, out TimeSpan time) ? time : TimeSpan.Zero;
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="local"></param>
    public void SetLocalDateTime(DateTime local)
    {
        if (!IsActionAllowed(InputType.LocalDateTime))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetLocalDateTime method", GetInputType()));

        // Seconds and smaller units are dropped, so 14:30:59 is written as "…T14:30".
        GetValue3().Value = local.ToString("yyyy-MM-dd'T'HH:mm");
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public DateTime GetLocalDateTime()
    {
        if (!IsActionAllowed(InputType.LocalDateTime))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetLocalDateTime method", GetInputType()));

        return DateTime.Parse(GetValue3().Value);
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="number"></param>
    public void SetNumber(float number)
    {
        if (!IsActionAllowed(InputType.Number))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetNumber method", GetInputType()));

        // The value is written with the invariant culture, so the decimal separator is always '.'.
        GetValue3().Value = number.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public float GetNumber()
    {
        if (!IsActionAllowed(InputType.Number))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetNumber method", GetInputType()));

        // The value is read with the invariant culture, as used by SetNumber. If parsing fails,
        // the out value stays 0, so garbage reads as 0.
        float.TryParse(GetValue3().Value, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out float number);

        return number;
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color color)
    {
        if (!IsActionAllowed(InputType.Color))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetColor method", GetInputType()));

        // The colour is written as "#RRGGBB" with uppercase hex. Alpha is not stored, so e.g.
        // R=255, G=128, B=0 gives "#FF8000".
        StringBuilder text = new StringBuilder("#");

        text.Append(color.R.ToString("X2"));
        text.Append(color.G.ToString("X2"));
        text.Append(color.B.ToString("X2"));

        GetValue3().Value = text.ToString();
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public Color GetColor()
    {
        if (!IsActionAllowed(InputType.Color))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetColor method", GetInputType()));

        // "#FF8000" parses to 0x00FF8000. Alpha is not stored, so the result is made fully
        // opaque. A non-hex value throws FormatException.
        return Color.FromArgb(255, Color.FromArgb(int.Parse(this.GetValue().Replace("#", string.Empty),
            System.Globalization.NumberStyles.HexNumber)));
    }

    /// <summary>
    /// Sets the value of the input element.
    /// </summary>
    /// <param name="isChecked"></param>
    public void SetCheckbox(bool isChecked)
    {
        if (!IsActionAllowed(InputType.Checkbox))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetCheckbox method", GetInputType()));
        GetValue3().Checked = isChecked;
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public bool GetCheckbox()
    {
        if (!IsActionAllowed(InputType.Checkbox))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetCheckbox method", GetInputType()));
        return GetValue3().Checked;
    }

    /// <summary>
    /// Sets the radio button state for the current element and updates related radio buttons.
    /// </summary>
    /// <param name="isChecked">Indicates whether the radio button should be checked.</param>
    public void SetRadio(bool isChecked)
    {
        // Validate that the action is allowed for this input type
        if (!IsActionAllowed(InputType.Radio))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for SetRadio method", GetInputType()));

        // Set the checked state for the current radio button
        GetValue3().Checked = isChecked;

        // Iterate through other elements in the form
        foreach (HtmlInputElement field in GetValue3().Form.Elements)
        {
            // Check if the element is a radio button
            if (isChecked && field.Type == "Radio")
            {
                // Skip the current element and compare only other radio buttons with matching names
                if (field.Name != null &&
                    string.Equals(field.Name, GetValue3().Name, StringComparison.OrdinalIgnoreCase) &&
                    !GetValue3().Equals(field))
                {
                    // Set other radio buttons with the same name to the opposite state
                    field.Checked = !GetValue3().Checked;
                }
            }
        }
    }

    /// <summary>
    /// Gets the value of the input element.
    /// </summary>
    public bool GetRadio()
    {
        if (!IsActionAllowed(InputType.Radio))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for GetRadio method", GetInputType()));
        return GetValue3().Checked;
    }

    /// <summary>
    /// Loads a file into the input element.
    /// </summary>
    /// <param name="file"></param>
    public void LoadFile(string file)
    {
        if (!IsActionAllowed(InputType.File))
            throw new NotSupportedException(string.Format("Data type {0} is not supported type for LoadFile method", GetInputType()));

        // The Url is built before the file is opened, so an unusable path can fail here before any
        // I/O.
        Url url = new Url(file);
        using (Stream input = File.OpenRead(file))
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The whole file is copied into memory in 16 KB chunks. Its full size is held as
                // one array when the entry is created.
                byte[] buf = new byte[16384];
                int bytesRead;
                while ((bytesRead = input.Read(buf, 0, buf.Length)) > 0)
                {
                    memoryStream.Write(buf, 0, bytesRead);
                }
                memoryStream.Flush();

                // The entry name is the URL with its leading slash trimmed.
                FileEntry fileEntry = new FileEntry(memoryStream.ToArray(), PathUtility.TrimLeadingSlash(url));
                ((LargeCollection)GetValue3().Files).Add(fileEntry);
            }
        }
    }

    #region Utilits

    /// <summary>
    /// The strings here must stay in step with TransforFromStringToElementTypes, or a type set
    /// through SetInputType will not read back as the same value. An unlisted member becomes an
    /// empty string.
    /// </summary>
    private string TransforFromElementTypesToString(InputType value)
    {
        switch (value)
        {
            case InputType.Hidden:
                return "Hidden";
            case InputType.Text:
                return "Text";
            case InputType.Search:
                return "Search";
            case InputType.Telephone:
                return "Telephone";
            case InputType.Url:
                return "Url";
            case InputType.Email:
                return "Email";
            case InputType.Password:
                return "Password";
            case InputType.Date:
                return "Date";
            case InputType.Month:
                return "Month";
            case InputType.Week:
                return "Week";
            case InputType.Time:
                return "Time";
            case InputType.LocalDateTime:
                return "LocalDateTime";
            case InputType.Number:
                return "Number";
            case InputType.Range:
                return "Range";
            case InputType.Color:
                return "Color";
            case InputType.Checkbox:
                return "Checkbox";
            case InputType.Radio:
                return "Radio";
            case InputType.File:
                return "File";
            case InputType.Submit:
                return "Submit";
            case InputType.Image:
                return "Image";
            case InputType.Reset:
                return "Reset";
            case InputType.Button:
                return "Button";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// This must mirror TransforFromElementTypesToString exactly, case included.
    /// </summary>
    private InputType TransforFromStringToElementTypes(string value)
    {
        switch (value)
        {
            case "Hidden":
                return InputType.Hidden;
            case "Text":
                return InputType.Text;
            case "Search":
                return InputType.Search;
            case "Telephone":
                return InputType.Telephone;
            case "Url":
                return InputType.Url;
            case "Email":
                return InputType.Email;
            case "Password":
                return InputType.Password;
            case "Date":
                return InputType.Date;
            case "Month":
                return InputType.Month;
            case "Week":
                return InputType.Week;
            case "Time":
                return InputType.Time;
            case "LocalDateTime":
                return InputType.LocalDateTime;
            case "Number":
                return InputType.Number;
            case "Range":
                return InputType.Range;
            case "Color":
                return InputType.Color;
            case "Checkbox":
                return InputType.Checkbox;
            case "Radio":
                return InputType.Radio;
            case "File":
                return InputType.File;
            case "Submit":
                return InputType.Submit;
            case "Image":
                return InputType.Image;
            case "Reset":
                return InputType.Reset;
            case "Button":
                return InputType.Button;
            default:
                return default(InputType);
        }
    }

    /// <summary>
    /// Exact equality means an element with an unrecognised type string passes only the check for
    /// the zero-valued member.
    /// </summary>
    private bool IsActionAllowed(InputType type)
    {
        return GetInputType() == type;
    }

    #endregion
}
