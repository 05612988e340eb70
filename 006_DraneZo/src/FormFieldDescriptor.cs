/*
 * Exposes a Field to script code: RegisterDefaults passes names to dlsq and dlsp, and
 * EvaluateMember compares the requested name with StringTable.bsud entries to read or change the
 * Field behind the target. Getters wrap their results with dtbc for strings or dtbe for numbers,
 * while setters and unmatched names fall through to dtax. Three helpers read the field text
 * through tfr.euza and render it as a grouped number, a percentage or a date.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using DraneZo.Annotations;
using DraneZo.Forms;

internal partial class FormFieldDescriptor : ResourceMetadataBase
{
    /// <summary>
    /// GetDescribedType returns the Field type stored here.
    /// </summary>
    static FormFieldDescriptor()
    {
        FieldType = typeof(Field);
    }

    /// <summary>
    /// Five names go to dlsq: the first two are Readable and Writable, the next three Writable
    /// only. Four go to dlsp, and the last three are Readable and Writable again. The four dlsp ids
    /// are the same ids EvaluateMember matches for FormatNumber, FormatPercent, FormatDate and the
    /// child list.
    /// </summary>
    public override void RegisterDefaults()
    {
        dlsq(StringTable.bsud(408911627), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408384483), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408384498), PropertyFlags.Writable);
        dlsq(StringTable.bsud(408653922), PropertyFlags.Writable);
        dlsq(StringTable.bsud(408881736), PropertyFlags.Writable);
        dlsp(StringTable.bsud(408383490));
        dlsp(StringTable.bsud(408383516));
        dlsp(StringTable.bsud(408383543));
        dlsp(StringTable.bsud(408383553));
        dlsq(StringTable.bsud(408638038), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408383568), PropertyFlags.Readable | PropertyFlags.Writable);
        dlsq(StringTable.bsud(408383584), PropertyFlags.Readable | PropertyFlags.Writable);
    }

    public override Type GetDescribedType()
    {
        return FieldType;
    }

    protected override Value EvaluateMember(string name, Value target, Value[] args)
    {
        // A target whose underlying object is not a Field throws InvalidCastException here, before
        // any name is compared.
        Field field = (Field)target.__nc316b9dca16a16665d58fe67();

        if (name == StringTable.bsud(408383600))
        {
            // Returns the stored entry only when the key exists and its value is non-null;
            // otherwise control falls through to dtax at the end.
            if (field.gbgw().__n9e26af9008fbab4758641808(StringTable.bsud(408466030))
                && field.gbgw()[StringTable.bsud(408466030)].__n268c5094909f296064b34857() != null)
            {
                return dtbc(field.gbgw()[StringTable.bsud(408466030)].__n268c5094909f296064b34857().__n476ca815f23bf13f5a496055());
            }
        }
        else if (name == StringTable.bsud(408383627))
        {
            // Stores a new wfw, built from field.gbgv() and the text of the first argument, under
            // the same key the branch above reads.
            field.gbgw().__nd642bdf1c888a2a8721c7be7(StringTable.bsud(408466030), new wfw((dcy)field.gbgv(), args[0].ToString()));
        }
        else if (name == StringTable.bsud(408383553))
        {
            // The array is sized from field.Count and filled in enumeration order, each child
            // wrapped with dtbb using its runtime type, and the whole array is then wrapped with
            // dtbh.
            Value[] children = new Value[field.Count];
            int index = 0;
            foreach (Field child in field)
            {
                children[index++] = dtbb(child, child.GetType());
            }
            return dtbh(children);
        }
        else if (name == StringTable.bsud(408383490))
        {
            return FormatNumber(field, args);
        }
        else if (name == StringTable.bsud(408383516))
        {
            return FormatPercent(field, args);
        }
        else if (name == StringTable.bsud(408383543))
        {
            return FormatDate(field, args);
        }
        else if (name == StringTable.bsud(408384451))
        {
            // A null text yields an empty string; text that parses under NumberStyles.Number with
            // the invariant culture comes back as a number, so "1,234.5" gives 1234.5, while "12
            // kg" stays text.
            string text = tfr.euza(field);
            if (text == null)
            {
                return dtbc(string.Empty);
            }
            double number = 0d;
            if (double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return dtbe(number);
            }
            return dtbc(text);
        }
        else if (name == StringTable.bsud(408384467))
        {
            // The field becomes empty when the first argument's __ne7a212f7770434499e807bc2 result
            // equals the table entry; otherwise it takes the argument's ToString.
            field.Value = args[0].__ne7a212f7770434499e807bc2() == StringTable.bsud(408646188) ? string.Empty : args[0].ToString();
        }
        else if (name == StringTable.bsud(408383650))
        {
            return dtbe(field.DefaultAppearance.FontSize);
        }
        else if (name == StringTable.bsud(408383665))
        {
            // The new size is read as a double, and field.__n3bb8c7e206bc2f434b73513e is called
            // right after each change.
            field.DefaultAppearance.FontSize = args[0].__n902c74c67ad24f682daa1a5e();
            field.__n3bb8c7e206bc2f434b73513e();
        }
        else if (name == StringTable.bsud(408383692))
        {
            // Only three table strings are recognized; any other value leaves HorizontalAlignment
            // as it was.
            string alignment = args[0].ToString();
            if (alignment == StringTable.bsud(408887632))
            {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
            }
            else if (alignment == StringTable.bsud(408881864))
            {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
            }
            else if (alignment == StringTable.bsud(408890863))
            {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
            }
        }
        else if (name == StringTable.bsud(408383704))
        {
            field.ReadOnly = args[0].__n10329d8354c5df50ec5bac20();
        }
        else if (name == StringTable.bsud(408383732))
        {
            // The display code is truncated to an int. Code 1 removes Hidden and NoView and sets
            // Print, code 4 clears Print, while 2 and 3 set flags.
            int display = (int)args[0].__n902c74c67ad24f682daa1a5e();
            // Codes outside 1 to 4 leave Flags unchanged. Codes 2, 3 and 4 each touch one flag and
            // keep the rest, so 2 followed by 4 leaves the field both hidden and unprinted.
            switch (display)
            {
                case 2:
                    field.Flags |= AnnotationFlags.Hidden;
                    break;
                case 4:
                    field.Flags &= ~AnnotationFlags.Print;
                    break;
                case 3:
                    field.Flags |= AnnotationFlags.NoView;
                    break;
                case 1:
                    field.Flags &= ~(AnnotationFlags.Hidden | AnnotationFlags.NoView);
                    field.Flags |= AnnotationFlags.Print;
                    break;
            }
        }
        else if (name == StringTable.bsud(408383746))
        {
            // The background is returned as its 32-bit ARGB integer, wrapped as a number.
            Color background = field.Characteristics.Background;
            return dtbe(background.ToArgb());
        }
        else if (name == StringTable.bsud(408383774))
        {
            // The double passes through long and an unchecked int, so its low 32 bits form the
            // ARGB value: 4278255360 (0xFF00FF00) becomes -16711936, opaque green.
            Color background = Color.FromArgb(unchecked((int)(long)args[0].__n902c74c67ad24f682daa1a5e()));
            // A zero alpha adds Hidden, but a nonzero alpha does not clear a Hidden flag that is
            // already set; the color is stored either way.
            if (background.A == 0)
            {
                field.Flags |= AnnotationFlags.Hidden;
            }
            field.Characteristics.Background = Color.FromArgb(background.A, background.R, background.G, background.B);
        }
        else if (name == StringTable.bsud(408383786))
        {
            // The text color is converted with ToRgb before its ARGB integer is returned.
            Color color = field.Color.ToRgb();
            return dtbe(color.ToArgb());
        }
        else if (name == StringTable.bsud(408383814))
        {
            // Uses the same 32-bit conversion and zero-alpha Hidden rule as the background setter.
            Color color = Color.FromArgb(unchecked((int)(long)args[0].__n902c74c67ad24f682daa1a5e()));
            if (color.A == 0)
            {
                field.Flags |= AnnotationFlags.Hidden;
            }
            field.Color = DraneZo.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        // Reached by every setter, by a getter whose condition failed, and by any name that
        // matches no branch.
        return dtax();
    }

    private Value FormatNumber(Field field, Value[] args)
    {
        int decimals = args[0].__n8d3b4a7f347ea36245ba9746();
        int separatorStyle = args[1].__n8d3b4a7f347ea36245ba9746();
        args[2].__n8d3b4a7f347ea36245ba9746();
        string currency = args[4].ToString();
        string currencyPrepend = args[5].ToString();

        string text = tfr.euza(field);
        if (text == null || text.Length == 0)
        {
            return dtbc(string.Empty);
        }
        // Commas are turned into points before parsing, so "1,5" reads as 1.5. When a point is
        // present, commas are grouping and are dropped, so "1,234.5" reads as 1234.5.
        text = text.IndexOf('.') >= 0 ? text.Replace(",", string.Empty) : text.Replace(',', '.');
        double number = Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);
        string format = string.Concat(StringTable.bsud(408383826), decimals.ToString(), StringTable.bsud(408896403));
        // Because the culture is invariant, the decimal mark is always '.', which the grouping
        // loop below looks for.
        string result = string.Format(CultureInfo.InvariantCulture.NumberFormat, format, number);

        if (separatorStyle == 0)
        {
            // With no point, grouping counts from the end of the string.
            int pointIndex = result.IndexOf('.');
            if (pointIndex == -1)
            {
                pointIndex = result.Length;
            }
            string grouped = string.Empty;
            // Walks right to left and inserts the table separator before each digit that sits a
            // multiple of three places before the point. For "1234567.89", separators land before
            // index 4 and index 1, giving 1, 234 and 567.89 with separators between.
            for (int k = result.Length - 1; k >= 0; k--)
            {
                grouped = string.Concat(result[k].ToString(), grouped);
                int distance = pointIndex - k;
                // Fraction digits have a negative distance, so they are never grouped. The IsDigit
                // check stops a separator right after a sign: "-123456" groups only before 456.
                if (distance % 3 == 0 && distance > 0 && k > 0 && char.IsDigit(result[k - 1]))
                {
                    grouped = string.Concat(StringTable.bsud(408898061), grouped);
                }
            }
            result = grouped;
        }

        if (currency != string.Empty)
        {
            // The currency goes in front when currencyPrepend equals the table entry and after the
            // number otherwise; an empty currency adds nothing.
            result = currencyPrepend == StringTable.bsud(408936705) ? string.Concat(currency, result) : string.Concat(result, currency);
        }
        return dtbc(result);
    }

    /// <summary>
    /// Empty or null text is replaced by a table string before parsing, and every comma becomes a
    /// point, with no grouping case. The value is multiplied by 100 and rounded to the requested
    /// decimals using round-half-to-even: 0.125 with 0 decimals gives 12.5, which rounds to 12.
    /// </summary>
    private Value FormatPercent(Field field, Value[] args)
    {
        int decimals = args[0].__n8d3b4a7f347ea36245ba9746();
        args[1].__n8d3b4a7f347ea36245ba9746();

        string text = tfr.euza(field);
        if (text == null || text.Length == 0)
        {
            text = StringTable.bsud(408909113);
        }
        text = text.Replace(',', '.');
        double number = Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);
        number *= 100d;
        string format = string.Concat(StringTable.bsud(408383826), decimals.ToString(), StringTable.bsud(408383833));
        return dtbc(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
    }

    /// <summary>
    /// Both the field text and the format are matched against table patterns; if either match
    /// fails, the raw text is returned. Each captured value group is paired with the next two
    /// format groups, a token and then a separator, and any exception inside the loop returns the
    /// raw text instead.
    /// </summary>
    private Value FormatDate(Field field, Value[] args)
    {
        string format = args[0].ToString();
        string text = tfr.euza(field);
        if (string.IsNullOrEmpty(text))
        {
            return dtbc(string.Empty);
        }

        Regex valuePattern = new Regex(StringTable.bsud(408383854));
        Match valueMatch = valuePattern.Match(text);
        Regex formatPattern = new Regex(StringTable.bsud(408383920));
        Match formatMatch = formatPattern.Match(format);
        string result = text;

        if (formatMatch.Success && valueMatch.Success)
        {
            int formatGroup = 1;
            try
            {
                result = string.Empty;
                for (int groupIndex = 1; groupIndex < valueMatch.Groups.Count; groupIndex++)
                {
                    // A group that is empty or not all digits makes int.Parse throw, which the
                    // catch below turns into the raw text.
                    int number = int.Parse(valueMatch.Groups[groupIndex].Value);
                    // Once the format groups run out, both token and separator are empty, so that
                    // value contributes nothing.
                    string token = formatGroup < formatMatch.Groups.Count ? formatMatch.Groups[formatGroup++].Value : string.Empty;
                    string separator = formatGroup < formatMatch.Groups.Count ? formatMatch.Groups[formatGroup++].Value : string.Empty;
                    string part = string.Empty;

                    if (token == StringTable.bsud(408895909))
                    {
                        // Values outside 1 to 12 throw, and the catch below turns that into the
                        // raw text.
                        if (number < 1 || number > 12)
                        {
                            throw new ArgumentException(StringTable.bsud(408385052));
                        }
                        part = number.ToString();
                    }
                    else if (token == StringTable.bsud(408883686))
                    {
                        if (number < 1 || number > 12)
                        {
                            throw new ArgumentException(StringTable.bsud(408385052));
                        }
                        // Same 1 to 12 range, but the number is rendered through a table format
                        // string.
                        part = string.Format(StringTable.bsud(408385072), number);
                    }
                    else if (token == StringTable.bsud(408383994))
                    {
                        // The second DateTime argument is the month, so values outside 1 to 12
                        // throw ArgumentOutOfRangeException, which is also caught. The name is
                        // rendered with the current culture.
                        DateTime month = new DateTime(1, number, 1);
                        part = month.ToString(StringTable.bsud(408385093));
                    }
                    else if (token == StringTable.bsud(408765327))
                    {
                        // Values outside 1 to 31 throw; the range does not depend on the month.
                        if (number < 1 || number > 31)
                        {
                            throw new ArgumentException(StringTable.bsud(408385099));
                        }
                        part = number.ToString();
                    }
                    else if (token == StringTable.bsud(408663117))
                    {
                        if (number < 1 || number > 31)
                        {
                            throw new ArgumentException(StringTable.bsud(408385099));
                        }
                        part = string.Format(StringTable.bsud(408385072), number);
                    }
                    else if (token == StringTable.bsud(408385024))
                    {
                        // Only the last two digits are kept: 2024 gives 24 before formatting.
                        part = string.Format(StringTable.bsud(408385072), number % 100);
                    }
                    else if (token == StringTable.bsud(408385033))
                    {
                        // Two-digit years are widened: 51 to 99 become 1951 to 1999, and 0 to 50
                        // become 2000 to 2050, so 7 becomes 2007. Values of 100 or more are left
                        // as they are.
                        if (number < 100)
                        {
                            if (number > 50)
                            {
                                number += 1900;
                            }
                            else
                            {
                                number += 2000;
                            }
                        }
                        part = string.Format(StringTable.bsud(408385121), number);
                    }

                    // An unrecognized token leaves part empty, but its separator is still
                    // appended.
                    result += part;
                    result += separator;
                }
            }
            catch (Exception)
            {
                // Any failure throws away the partial output, so the result is either the fully
                // formatted date or the untouched text.
                result = text;
            }
        }
        return dtbc(result);
    }
}
