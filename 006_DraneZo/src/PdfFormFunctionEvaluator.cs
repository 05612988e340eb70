using DraneZo;
using DraneZo.Forms;
using System;
using System.Globalization;

/// <summary>
/// Represents an <see cref="ActionHolderBase"/> that evaluates form functions within a specific document context.
/// </summary>
internal sealed class PdfFormFunctionEvaluator : ActionHolderBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFormFunctionEvaluator"/> class with the specified PDF document.
    /// </summary>
    /// <param name="document">The PDF document associated with this evaluator.</param>
    public PdfFormFunctionEvaluator(Document document)
    {
        this.document = document;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFormFunctionEvaluator"/> class with the specified PDF document
    /// and form field wrapper.
    /// </summary>
    /// <param name="document">The PDF document associated with this evaluator.</param>
    /// <param name="fieldWrapper">The wrapper of the form field the functions are evaluated for.</param>
    public PdfFormFunctionEvaluator(Document document, FormFieldWrapper fieldWrapper)
    {
        this.document = document;
        this.fieldWrapper = fieldWrapper;
        this.numberFormatter = new NumberFormatter3();
        this.formatHelper = new FormatHelper();
    }

    /// <summary>
    /// Registers all supported functions in the function dictionary.
    /// </summary>
    public override void RegisterFunctions()
    {


        this.AddScript(StringDecoder2.GetString(1581207095));


        this.AddScript(StringDecoder2.GetString(1581207236));


        this.AddMouseActions(StringDecoder2.GetString(1581207253), (AccessFlags)1);


        this.AddScript(StringDecoder2.GetString(1581207274));


        this.AddScript(StringDecoder2.GetString(1581207284));


        this.AddScript(StringDecoder2.GetString(1581207199));


        this.AddMouseActions(StringDecoder2.GetString(1580435941), (AccessFlags)1);


        this.AddScript(StringDecoder2.GetString(1581207361));


        this.AddScript(StringDecoder2.GetString(1581207407));


        this.AddScript(StringDecoder2.GetString(1581207412));
    }

    /// <summary>
    /// Returns the <see cref="Field"/> from the associated PDF document's form collection with the specified name, or null if there is no such field or if an exception occurs.
    /// </summary>
    /// <param name="name">The name of the field to retrieve.</param>
    /// <returns>
    /// The <see cref="Field"/> from the associated PDF document's form collection with the specified name, or null if there is no such field or if an exception occurs.
    /// </returns>
    private Field FindField(string name)
    {
        Field result = null;
        try
        {
            // An unknown name or a non-Field entry yields null; any exception from the lookup is
            // swallowed, so callers only ever see null for failure.
            Field field = this.document.Form[name] as Field;
            result = field;
        }
        catch (Exception ex)
        {
            CommonHelpers.IgnoreException(ex);
        }
        return result;
    }

    /// <summary>
    /// Evaluates the named form function with the provided operands and returns the result.
    /// </summary>
    /// <param name="name">The name of the function to invoke.</param>
    /// <param name="target">The value the function is invoked on.</param>
    /// <param name="operands">The list of arguments associated with the function.</param>
    /// <returns>The result of the function execution, or an empty value for an unknown function.</returns>
    protected override Operand GetDefaultValue(string name, Operand target, Operand[] operands)
    {
        Field field = null;
        string text = null;
        if (name != null)
        {
            if (name == StringDecoder2.GetString(1581207361))
            {
                // Requires at least six operands; operands[3] is never read. The last flag is true
                // only when operands[5] equals the fixed comparison string.
                string text2 = this.numberFormatter.FormatNumber(operands[0].AsInt(), operands[1].AsInt(), operands[2].AsInt(), operands[4].ToString(), operands[5].ToString() == StringDecoder2.GetString(1580669102), this.fieldWrapper.GetField().Value);
                return this.ResolveByName(text2);
            }
            else if (name == StringDecoder2.GetString(1581207407))
            {
                bool flag = false;
                // The third operand is optional here; without it the flag stays false.
                if (operands.Length >= 3)
                {
                    flag = (operands[2].ToString() == StringDecoder2.GetString(1580669102));
                }
                string text3 = this.formatHelper.ezfj(operands[0].AsInt(), operands[1].AsInt(), flag, this.fieldWrapper.GetField().Value);
                return this.ResolveByName(text3);
            }
            else if (name == StringDecoder2.GetString(1581207199))
            {
                return this.ResolveByName(string.Empty);
            }
            else if (name == StringDecoder2.GetString(1581207284))
            {
                // Aggregates fields named by combining operands[1] with the indices 0 to count-1.
                // The accumulator starts at 1 for the multiply mode and 0 otherwise.
                string text4 = operands[0].ToString();
                int num2 = operands[1].AsInt();
                double num3 = 0.0;
                if (text4 == StringDecoder2.GetString(1581205828))
                {
                    num3 = 1.0;
                }
                bool flag2 = true;
                for (int i = 0; i < num2; i++)
                {
                    text = operands[1].Combine(this.ResolveDouble(i)).ToString();
                    field = this.FindField(text);
                    if (field != null)
                    {
                        string text5 = FormFieldValueReader.GetFieldValue(field);
                        if (text5 != null)
                        {
                            // Commas become points so "1,5" parses as 1.5 under the invariant
                            // culture; a leading sign is allowed, so "-2" counts as -2.
                            text5 = text5.Replace(',', '.');
                            // Cleared on any field with a non-null value, even one that fails to
                            // parse, so only a run with no readable field returns the null string.
                            flag2 = false;
                            double num4;
                            if (double.TryParse(text5, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out num4))
                            {
                                if (!(text4 == StringDecoder2.GetString(1581205854)))
                                {
                                    if (text4 == StringDecoder2.GetString(1581205828))
                                    {
                                        num3 *= num4;
                                    }
                                }
                                else
                                {
                                    num3 += num4;
                                }
                            }
                        }
                    }
                }
                if (flag2)
                {
                    return this.ResolveString(null);
                }
                return this.ResolveDouble(num3);
            }
            else if (name == StringDecoder2.GetString(1581207211))
            {
                // Page count is returned as a double, like every numeric result here.
                return this.ResolveDouble(this.document.Pages.Count);
            }
            else if (name == StringDecoder2.GetString(1581207220))
            {
                return this.ConvertValue(this.fieldWrapper, this.fieldWrapper.GetType());
            }
            else if (name == StringDecoder2.GetString(1581207274))
            {
                text = operands[0].ToString();
                // Delete uses a different lookup than FindField and does nothing when no such
                // field exists; it then falls through to the empty value.
                Field field2 = this.document.Form.hhte(text) as Field;
                if (field2 != null)
                {
                    this.document.Form.Delete(field2);
                }
            }
            else if (name == StringDecoder2.GetString(1581207236))
            {
                text = operands[0].ToString();
                field = this.FindField(text);
                if (field == null)
                {
                    return this.GetEmptyValue();
                }
                return this.ConvertValue(field, field.GetType());
            }
            else if (name == StringDecoder2.GetString(1581207095))
            {
                string text6 = operands[0].ToString();
                string text7 = operands[1].ToString();
                int num5 = operands[2].AsInt();
                // Up to four rectangle coordinates are read from operands[3]; a length above 4
                // would overflow the array, and fewer leaves zeros.
                double[] array = new double[4];
                int num6 = 0;
                Operand obj = operands[3];
                for (int j = 0; j < obj.AsDouble(); j++)
                {
                    array[num6++] = obj.Combine(this.ResolveDouble(j)).AsDouble();
                }
                // The script page index is zero-based, while the document's page collection and
                // Form.Add take index+1.
                Page page = this.document.Pages[num5 + 1];
                DraneZo.Rectangle location = new DraneZo.Rectangle(array[0], array[1], array[2], array[3], true);
                if (text7 == StringDecoder2.GetString(1580669769))
                {
                    field = new TextBoxField(page, location);
                }
                else if (text7 == StringDecoder2.GetString(1580487071))
                {
                    field = new ButtonField(page, location);
                }
                else if (text7 == StringDecoder2.GetString(1581205840))
                {
                    field = new ComboBoxField(page, location);
                }
                else if (text7 == StringDecoder2.GetString(1581205857))
                {
                    field = new ListBoxField(page, location);
                }
                else if (text7 == StringDecoder2.GetString(1581205876))
                {
                    field = new RadioButtonField(page, location);
                }
                else if (text7 == StringDecoder2.GetString(1580590716))
                {
                    field = new SignatureField(page, location);
                }
                // An unmatched kind leaves the field null, so nothing is added and the empty value
                // is returned.
                if (field != null)
                {
                    field.PartialName = text6;
                    this.document.Form.Add(field, num5 + 1);
                    return this.ConvertValue(field, field.GetType());
                }
            }
        }
        return this.GetEmptyValue();
    }

    private Document document;

    private FormFieldWrapper fieldWrapper;

    private NumberFormatter3 numberFormatter;

    private FormatHelper formatHelper;
}
