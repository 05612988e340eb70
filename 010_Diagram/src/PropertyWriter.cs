/*
 * Writes diagram properties as XML elements and attributes through an XmlStreamWriter aimed at a
 * file or a stream, encoded as UTF-8 without a byte order mark. Most overloads treat a sentinel as
 * absent and write nothing for it. The sentinels are MinValue for numbers and dates, BOOL.Null, a
 * null array and a string that DiagramValueConverter.IsEmptyString rejects; attributes also use
 * ushort.MaxValue, uint zero and Guid.Empty. Element writers open through StartElement, write
 * converted text and close with EndEmptyOrFullElement, and attributes go between the open and the
 * text, as WriteElementWithAttribute shows.
 */
using System;
using Aspose.Diagram;

sealed class PropertyWriter : DisposableBase2
{
    /// <summary>
    /// The attribute hides the field from the debugger's variable views.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private XmlStreamWriter writer;

    public PropertyWriter(string filename)
    {
        // UTF8Encoding(false) means no byte order mark is written.
        writer = new XmlStreamWriter(filename, new System.Text.UTF8Encoding(false));
    }

    public PropertyWriter(System.IO.Stream stream)
    {
        writer = new XmlStreamWriter(stream, new System.Text.UTF8Encoding(false), false);
    }

    #region public methods

    public void Write()
    {
        writer.WriteRawEnd();
    }

    public void Write(bool writeClosingBracket)
    {
        writer.WriteBoolLiteral(writeClosingBracket);
    }

    public void StartElement(string localName)
    {
        StartElement(localName, WriteMode.Default);
    }

    /// <summary>
    /// Default mode opens a plain element. Namespace and every other mode go through
    /// WriteFormatted, and the two non-default branches use different prefix and suffix strings
    /// from the table.
    /// </summary>
    public void StartElement(string localName, WriteMode mode)
    {
        if (mode == WriteMode.Default)
        {
            writer.StartElement(localName);
            return;
        }

        if (mode == WriteMode.Namespace)
        {
            WriteFormatted(StringTable.GetString2(-231303392), localName, StringTable.GetString2(-231438274));
        }
        else
        {
            WriteFormatted(StringTable.GetString2(-231303367), localName, StringTable.GetString2(-231438090));
        }
    }

    public void Write(string localName, string value)
    {
        Write(localName, value, WriteMode.Default);
    }

    /// <summary>
    /// Only an exact match with ignoreValue is skipped, so an empty string is still written as an
    /// empty element unless it equals ignoreValue.
    /// </summary>
    public void Write(string localName, string value, string ignoreValue)
    {
        if (value == ignoreValue)
        {
            return;
        }

        StartElement(localName, WriteMode.Default);
        writer.WriteEscapedText(value);
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// Unlike the ignoreValue overload, this skips values that IsEmptyString rejects.
    /// </summary>
    public void Write(string localName, string value, WriteMode mode)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }

        StartElement(localName, mode);
        WriteText(value);
        writer.EndEmptyOrFullElement();
    }

    public void WriteText(string value)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }
        writer.WriteEscapedText(value);
    }

    /// <summary>
    /// The value goes out as markup rather than escaped text.
    /// </summary>
    public void WriteRaw(string value)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }
        writer.WriteRawMarkup(value);
    }

    /// <summary>
    /// Same as Write with a mode, except that the content passes through WriteRawMarkup unescaped.
    /// </summary>
    public void WriteRawElement(string localName, string value, WriteMode mode)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }

        StartElement(localName, mode);
        writer.WriteRawMarkup(value);
        WriteEndElement();
    }

    /// <summary>
    /// Int64.MinValue is checked again at each layer, so every entry point skips it.
    /// </summary>
    public void Write(string localName, long value)
    {
        if (value == Int64.MinValue)
        {
            return;
        }
        Write(localName, value, WriteMode.Default);
    }

    public void Write(string localName, long value, WriteMode mode)
    {
        if (value == Int64.MinValue)
        {
            return;
        }
        StartElement(localName, mode);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    public void Write(long value)
    {
        if (value == Int64.MinValue)
        {
            return;
        }
        writer.WriteEscapedText(value.ToString());
    }

    public void Write(string localName, int value)
    {
        if (value == int.MinValue)
        {
            return;
        }
        Write(localName, value, WriteMode.Default);
    }

    /// <summary>
    /// Only ignoreValue is compared here: int.MinValue with a different ignoreValue still opens and
    /// closes the element, but Write(int) adds no text.
    /// </summary>
    public void Write(string localName, int value, int ignoreValue)
    {
        if (value == ignoreValue)
        {
            return;
        }

        StartElement(localName, WriteMode.Default);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    public void Write(string localName, int value, WriteMode mode)
    {
        if (value == int.MinValue)
        {
            return;
        }

        StartElement(localName, mode);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    public void Write(int value)
    {
        if (value == int.MinValue)
        {
            return;
        }
        writer.WriteEscapedText(value.ToString());
    }

    public void Write(string localName, double value)
    {
        if (value == double.MinValue)
        {
            return;
        }
        Write(localName, value, WriteMode.Default);
    }

    /// <summary>
    /// Uses exact equality, so passing double.NaN as ignoreValue never skips anything, because NaN
    /// never equals itself.
    /// </summary>
    public void Write(string localName, double value, double ignoreValue)
    {
        if (value == ignoreValue)
        {
            return;
        }

        StartElement(localName, WriteMode.Default);
        writer.WriteEscapedText(DiagramValueConverter.FormatInvariantNumber(value));
        writer.EndEmptyOrFullElement();
    }

    public void Write(string localName, double value, WriteMode mode)
    {
        if (value == double.MinValue)
        {
            return;
        }

        StartElement(localName, mode);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    public void Write(double value)
    {
        if (value == double.MinValue)
        {
            return;
        }
        writer.WriteEscapedText(DiagramValueConverter.FormatInvariantNumber(value));
    }

    public void Write(string localName, BOOL value)
    {
        if (value == BOOL.Null)
        {
            return;
        }

        Write(localName, value, WriteMode.Default);
    }

    /// <summary>
    /// BOOL.False writes one table string and any other value writes the other. A BOOL.Null that
    /// differs from ignoreValue is therefore written with the same text as True.
    /// </summary>
    public void Write(string localName, BOOL value, BOOL ignoreValue)
    {
        if (value == ignoreValue)
        {
            return;
        }

        StartElement(localName, WriteMode.Default);
        writer.WriteEscapedText(value == BOOL.False ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
        writer.EndEmptyOrFullElement();
    }

    public void Write(string localName, BOOL value, WriteMode mode)
    {
        if (value == BOOL.Null)
        {
            return;
        }

        StartElement(localName, mode);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    public void Write(BOOL value)
    {
        if (value == BOOL.Null)
        {
            return;
        }
        writer.WriteEscapedText(value == BOOL.False ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
    }

    /// <summary>
    /// Dates are formatted with FormatLocalDate; DateTime.MinValue counts as no value.
    /// </summary>
    public void Write(string localName, DateTime value)
    {
        if (value == DateTime.MinValue)
        {
            return;
        }

        Write(localName, value, WriteMode.Default);
    }

    public void Write(string localName, DateTime value, WriteMode mode)
    {
        if (value == DateTime.MinValue)
        {
            return;
        }

        StartElement(localName, mode);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    public void Write(DateTime value)
    {
        if (value == DateTime.MinValue)
        {
            return;
        }
        writer.WriteEscapedText(DiagramValueConverter.FormatLocalDate(value));
    }

    public void Write(string localName, byte[] value)
    {
        if (value == null)
        {
            return;
        }

        Write(localName, value, WriteMode.Default);
    }

    public void Write(string localName, byte[] value, WriteMode mode)
    {
        if (value == null)
        {
            return;
        }

        StartElement(localName, mode);
        Write(value);
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// The text comes from DiagramValueConverter.EncodeBase64; an empty, non-null array is still
    /// passed on.
    /// </summary>
    public void Write(byte[] value)
    {
        if (value == null)
        {
            return;
        }
        string val = DiagramValueConverter.EncodeBase64(value);
        writer.WriteEscapedText(val);
    }

    /// <summary>
    /// An empty value skips the whole element, not only the attribute.
    /// </summary>
    public void WriteElementWithAttribute(string localName, string name, string value)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }

        WriteElementWithAttribute(localName, name, value, WriteMode.Default);
    }

    public void WriteElementWithAttribute(string localName, string name, string value, WriteMode mode)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }

        StartElement(localName, mode);
        WriteOptional(name, value);
        writer.EndEmptyOrFullElement();
    }

    public void WriteOptional(string name, string value)
    {
        if (DiagramValueConverter.IsEmptyString(value))
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, value);
    }

    /// <summary>
    /// Unlike the WriteOptional overloads, this passes the value unchecked to the writer's
    /// WriteAttribute rather than WriteNonEmptyAttribute.
    /// </summary>
    public void WriteAttribute(string name, string value)
    {
        writer.WriteAttribute(name, value);
    }

    public void WriteAttribute(string name, string value, string ignoreValue)
    {
        if (value == ignoreValue)
        {
            return;
        }
        writer.WriteNonEmptyAttribute(name, value);
    }

    public void WriteOptional(string name, long value)
    {
        if (value == Int64.MinValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, ElementBase.ToInvariantString(value));
    }

    /// <summary>
    /// The short is widened to int and formatted by EntityCodec.ToDecimalString; Int16.MinValue is
    /// skipped.
    /// </summary>
    public void WriteOptional(string name, short value)
    {
        if (value == Int16.MinValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, EntityCodec.ToDecimalString((int)value));
    }

    /// <summary>
    /// For ushort the sentinel is MaxValue, 65535, not zero.
    /// </summary>
    public void WriteOptional(string name, ushort value)
    {
        if (value == UInt16.MaxValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, EntityCodec.ToDecimalString((int)value));
    }

    public void WriteOptional(string name, BOOL value)
    {
        if (value == BOOL.Null)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, value == BOOL.False ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
    }

    public void WriteOptional(string name, double value)
    {
        if (value == Double.MinValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, DiagramValueConverter.FormatInvariantNumber(value));
    }

    public void WriteOptional(string name, double value, double ignoreValue)
    {
        if (value == ignoreValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, DiagramValueConverter.FormatInvariantNumber(value));
    }

    public void WriteOptional(string name, int value)
    {
        if (value == int.MinValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, ElementBase.ToInvariantString(value));
    }

    /// <summary>
    /// Only ignoreVaue is compared, so int.MinValue is written unless it equals ignoreVaue.
    /// </summary>
    public void WriteOptional(string name, int value, int ignoreVaue)
    {
        if (value == ignoreVaue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, ElementBase.ToInvariantString(value));
    }

    /// <summary>
    /// For uint the sentinel is zero, so a real zero cannot be written through this overload.
    /// </summary>
    public void WriteOptional(string name, uint value)
    {
        if (value == 0U)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, ElementBase.ToInvariantString(value));
    }

    /// <summary>
    /// Guid.Empty is skipped; other values are formatted by FormatGuid.
    /// </summary>
    public void WriteOptional(string name, Guid value)
    {
        if (value == Guid.Empty)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, DiagramValueConverter.FormatGuid(value));
    }

    public void WriteOptional(string name, DateTime value)
    {
        if (value == DateTime.MinValue)
        {
            return;
        }

        writer.WriteNonEmptyAttribute(name, DiagramValueConverter.FormatLocalDate(value));
    }

    /// <summary>
    /// Closes an element opened with StartElement, so callers that use StartElement directly must
    /// pair it with this.
    /// </summary>
    public void WriteEndElement()
    {
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// Dispose and Close do the same work, and neither clears the field.
    /// </summary>
    public override void Dispose()
    {
        if (writer != null)
        {
            writer.Close();
        }
    }

    public void Close()
    {
        if (writer != null)
        {
            writer.Close();
        }
    }

    /// <summary>
    /// Passes the prefix, local name and suffix to the writer's three-argument StartElement; the
    /// non-default StartElement modes use it.
    /// </summary>
    public void WriteFormatted(string prefix, string localName, string suffix)
    {
        writer.StartElement(prefix, localName, suffix);
    }
    #endregion
}
