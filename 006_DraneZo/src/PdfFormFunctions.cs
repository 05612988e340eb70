/*
 * Exposes PDF form operations to scripts as named host functions. RegisterFunctions announces the
 * names, and CallFunction dispatches each call by comparing the name with string table entries in
 * turn. The handlers cover: number and percent formatting; a field-aggregation call that adds or
 * multiplies numeric field values; field lookup, creation on a page, and deletion; the page count;
 * and the host context object. A name that matches no branch returns Undefined.
 */
using System;
using System.Globalization;
using DraneZo;
using DraneZo.Forms;

internal sealed class PdfFormFunctions : HostFunctionSet
{
    private Document document;
    private HostObject context;
    private ArithmeticFormatter arithmetic;
    private TextEvaluator textEvaluator;

    /// <summary>
    /// Leaves context, arithmetic and textEvaluator unset, so the formatting calls and the context
    /// request need the two-argument constructor.
    /// </summary>
    public PdfFormFunctions(Document document)
    {
        this.document = document;
    }

    public PdfFormFunctions(Document document, HostObject context)
    {
        this.document = document;
        this.context = context;
        arithmetic = new ArithmeticFormatter();
        textEvaluator = new TextEvaluator();
    }

    public override void RegisterFunctions()
    {
        AddFunction(StringTable.Lookup(-1427647644));
        AddFunction(StringTable.Lookup(-1427647637));
        // Two of the names are registered with Arity.One; the rest use AddFunction's default.
        AddFunctionWithArity(StringTable.Lookup(-1427647590), Arity.One);
        AddFunction(StringTable.Lookup(-1427647607));
        AddFunction(StringTable.Lookup(-1427647557));
        AddFunction(StringTable.Lookup(-1427647524));
        AddFunctionWithArity(StringTable.Lookup(-1427434308), Arity.One);
        AddFunction(StringTable.Lookup(-1427647978));
        AddFunction(StringTable.Lookup(-1427647988));
        AddFunction(StringTable.Lookup(-1427647941));
    }

    private Field FindField(string name)
    {
        // Any exception from the form lookup goes to ExceptionHandler and the method returns null,
        // as it also does when the entry is not a Field. Callers therefore treat a failing lookup
        // like a missing field.
        Field field = null;
        try
        {
            field = document.Form[name] as Field;
        }
        catch (Exception exception)
        {
            ExceptionHandler.Handle(exception);
        }
        return field;
    }

    protected override CallResult CallFunction(string name, CallResult thisValue, CallResult[] arguments)
    {
        if (name == StringTable.Lookup(-1427647978))
        {
            // Reads arguments 0, 1, 2, 4 and 5 and skips index 3, so at least six arguments must
            // be supplied. The sixth argument becomes a boolean by comparing its text with a table
            // entry.
            string formatted = arithmetic.FormatNumber(arguments[0].ToInt32(), arguments[1].ToInt32(), arguments[2].ToInt32(), arguments[4].ToString(), arguments[5].ToString() == StringTable.Lookup(-1427143177), context.GetFormatSettings().Value);
            return CreateString(formatted);
        }

        if (name == StringTable.Lookup(-1427647988))
        {
            bool prepend = false;
            // The prepend flag is optional: with fewer than three arguments it stays false.
            if (arguments.Length >= 3)
            {
                prepend = arguments[2].ToString() == StringTable.Lookup(-1427143177);
            }
            string formatted = textEvaluator.FormatPercent(arguments[0].ToInt32(), arguments[1].ToInt32(), prepend, context.GetFormatSettings().Value);
            return CreateString(formatted);
        }

        if (name == StringTable.Lookup(-1427647524))
        {
            return CreateString(string.Empty);
        }

        if (name == StringTable.Lookup(-1427647557))
        {
            string operation = arguments[0].ToString();
            int count = arguments[1].ToInt32();
            // The multiplicative operation starts from 1 so the first factor is kept unchanged;
            // every other operation starts from 0.
            double result = 0d;
            if (operation == StringTable.Lookup(-1427647509))
            {
                result = 1d;
            }
            bool noValues = true;
            for (int index = 0; index < count; index++)
            {
                // The second argument serves twice: as a number it gives the count, and its items
                // (index 0 up to count-1) name the fields to read.
                string fieldName = arguments[1].GetItem(CreateNumber(index)).ToString();
                Field field = FindField(fieldName);
                if (field == null)
                {
                    // Missing fields and null values are skipped without clearing noValues.
                    continue;
                }
                string text = FieldValueReader.GetValue(field);
                if (text == null)
                {
                    continue;
                }
                // A decimal comma such as "3,5" becomes "3.5" and parses as 3.5 under the
                // invariant culture. Text like "1,234.5" becomes "1.234.5" and fails to parse.
                text = text.Replace(',', '.');
                // This is set before parsing, so text that fails to parse still counts as present.
                // For example, one field holding "abc" gives a numeric result of 0 for the
                // additive operation, not null.
                noValues = false;
                double value;
                // Float accepts surrounding whitespace, a leading sign, a decimal point and an
                // exponent, but rejects thousands separators.
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    continue;
                }
                // With an operation matching neither entry, parsed values are ignored and the
                // result stays 0.
                if (operation == StringTable.Lookup(-1427647459))
                {
                    result += value;
                }
                else if (operation == StringTable.Lookup(-1427647509))
                {
                    result *= value;
                }
            }
            // Null is returned only when no named field yielded any text. Example: count 2 with
            // both fields missing gives null.
            if (noValues)
            {
                return CreateValue(null);
            }
            return CreateNumber(result);
        }

        if (name == StringTable.Lookup(-1427647637))
        {
            Field field = FindField(arguments[0].ToString());
            if (field == null)
            {
                // A field that cannot be found gives Undefined rather than null.
                return CreateUndefined();
            }
            return CreateObject(field, field.GetType());
        }

        if (name == StringTable.Lookup(-1427647644))
        {
            string fieldName = arguments[0].ToString();
            string fieldType = arguments[1].ToString();
            int pageIndex = arguments[2].ToInt32();
            double[] coordinates = new double[4];
            int filled = 0;
            // Takes as many coordinates as the fourth argument's numeric length, at most four;
            // fewer leaves the rest at zero.
            for (int index = 0; index < arguments[3].ToNumber() && filled < coordinates.Length; index++)
            {
                coordinates[filled++] = arguments[3].GetItem(CreateNumber(index)).ToNumber();
            }
            // The script's page index is treated as zero-based: index 0 selects Pages[1], and the
            // field is added to the form under that same one-based number.
            Page page = document.Pages[pageIndex + 1];
            DraneZo.Rectangle rectangle = new DraneZo.Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3], true);
            Field field = null;
            // The type string picks one of six field classes. An unrecognised string leaves field
            // null, so nothing is added to the form and the call returns Undefined.
            if (fieldType == StringTable.Lookup(-1427143152))
            {
                field = new TextBoxField(page, rectangle);
            }
            else if (fieldType == StringTable.Lookup(-1427321658))
            {
                field = new ButtonField(page, rectangle);
            }
            else if (fieldType == StringTable.Lookup(-1427647481))
            {
                field = new ComboBoxField(page, rectangle);
            }
            else if (fieldType == StringTable.Lookup(-1427647434))
            {
                field = new ListBoxField(page, rectangle);
            }
            else if (fieldType == StringTable.Lookup(-1427647429))
            {
                field = new RadioButtonField(page, rectangle);
            }
            else if (fieldType == StringTable.Lookup(-1427277019))
            {
                field = new SignatureField(page, rectangle);
            }
            if (field != null)
            {
                // The partial name is set before the field is added to the form.
                field.PartialName = fieldName;
                document.Form.Add(field, pageIndex + 1);
                return CreateObject(field, field.GetType());
            }
            return CreateUndefined();
        }

        if (name == StringTable.Lookup(-1427647544))
        {
            return CreateNumber(document.Pages.Count);
        }

        if (name == StringTable.Lookup(-1427647493))
        {
            return CreateObject(context, context.GetType());
        }

        if (name == StringTable.Lookup(-1427647607))
        {
            // Uses LookupField without a try block, so unlike FindField any lookup exception
            // leaves this method. A missing field is a no-op and the call still returns Undefined.
            Field field = document.Form.LookupField(arguments[0].ToString()) as Field;
            if (field != null)
            {
                document.Form.Delete(field);
            }
        }

        return CreateUndefined();
    }
}
