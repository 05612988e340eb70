/*
 * Exposes form fields, a per-action field value wrapper, the document's form and two constant
 * objects to the Javascript engine through member binders. Each binder names the .NET type it
 * serves in TargetType, registers member names from StringTable in RegisterScripts, and answers
 * calls in Invoke by comparing the requested name against further StringTable entries. Results go
 * back as ScriptValue wrappers, and unmatched names fall through to Undefined(), except in the
 * number constant handler, which returns 0. Field-level formatting reads values through
 * JavascriptAction.GetFieldValue. The document-level versions read actionState.GetField().Value,
 * so they depend on the wrapper passed to DocumentFormScript's second constructor.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents action which executes Javascript
    /// </summary>
    public sealed partial class JavascriptAction : PdfAction
    {
        /// <summary>
        /// Binds TextBoxField targets and reports Field as its base type. It inherits
        /// FieldScriptBase's registrations and Invoke unchanged, so text boxes get exactly the
        /// general field members.
        /// </summary>
        private sealed class TextBoxFieldScript : FieldScriptBase
        {
            private static readonly System.Type textBoxType = typeof(TextBoxField);
            private static readonly System.Type fieldType = typeof(Field);

            public override System.Type TargetType
            {
                get { return textBoxType; }
            }

            protected override System.Type BaseType
            {
                get { return fieldType; }
            }
        }

        /// <summary>
        /// Binds FieldValueWrapper objects so a script can read and write the value held by the
        /// wrapper.
        /// </summary>
        internal sealed class ActionPropertyScript : MemberBinderBase
        {
            private static readonly System.Type actionStateType = typeof(FieldValueWrapper);

            public override System.Type TargetType
            {
                get { return actionStateType; }
            }

            /// <summary>
            /// Registers one read-write property. Invoke answers two separate names, one for
            /// reading and one for writing.
            /// </summary>
            public override void RegisterScripts()
            {
                RegisterProperty(StringTable.Get(-210981670), ScriptArgKind.ReadWrite);
            }

            /// <summary>
            /// The cast throws InvalidCastException if the target does not wrap a
            /// FieldValueWrapper.
            /// </summary>
            protected override ScriptValue Invoke(string name, ScriptValue target, ScriptValue[] args)
            {
                FieldValueWrapper wrapper = (FieldValueWrapper)target.GetTarget();

                if (name == StringTable.Get(-211507705))
                {
                    return WrapString(wrapper.GetValue());
                }
                if (name == StringTable.Get(-211507657))
                {
                    // The argument is converted with ToString, so numbers and other values are
                    // stored as text. Undefined is returned after the write.
                    wrapper.SetValue(args[0].ToString());
                }
                return Undefined();
            }
        }

        /// <summary>
        /// Gives scripts access to the properties and formatting functions of a form field.
        /// </summary>
        internal class FieldScriptBase : MemberBinderBase
        {
            private static readonly System.Type fieldBaseType = typeof(Field);

            /// <summary>
            /// Read-write properties are used for both reading and writing. Write-only ones accept
            /// assignment only. The remaining names are registered as callable methods.
            /// </summary>
            public override void RegisterScripts()
            {
                RegisterProperty(StringTable.Get(-210981670), ScriptArgKind.ReadWrite);
                RegisterProperty(StringTable.Get(-211507673), ScriptArgKind.ReadWrite);
                RegisterProperty(StringTable.Get(-211507628), ScriptArgKind.WriteOnly);
                RegisterProperty(StringTable.Get(-211167607), ScriptArgKind.WriteOnly);
                RegisterProperty(StringTable.Get(-210970603), ScriptArgKind.WriteOnly);
                RegisterMethod(StringTable.Get(-211507644));
                RegisterMethod(StringTable.Get(-211507598));
                RegisterMethod(StringTable.Get(-211507557));
                RegisterMethod(StringTable.Get(-211507583));
                RegisterProperty(StringTable.Get(-211254272), ScriptArgKind.ReadWrite);
                RegisterProperty(StringTable.Get(-211507530), ScriptArgKind.ReadWrite);
            }

            public override System.Type TargetType
            {
                get { return fieldBaseType; }
            }

            /// <summary>
            /// Branches are tested in order and the first matching name wins. Branches that only
            /// write state, or that find nothing to return, fall through to the final Undefined().
            /// </summary>
            protected override ScriptValue Invoke(string name, ScriptValue target, ScriptValue[] args)
            {
                Field field = (Field)target.GetTarget();

                if (name == StringTable.Get(-211507546))
                {
                    // Both the key's presence and a non-null string value are checked before
                    // reading. A missing entry or one of another kind yields Undefined rather than
                    // an exception.
                    if (field.GetDictionary().ContainsKey(StringTable.Get(-211065624))
                        && field.GetDictionary()[StringTable.Get(-211065624)].AsString() != null)
                    {
                        return WrapString(field.GetDictionary()[StringTable.Get(-211065624)].AsString().ExtractText());
                    }
                }
                else if (name == StringTable.Get(-211507505))
                {
                    // A new StringObject owned by the field's owner replaces any existing entry
                    // under the same key.
                    field.GetDictionary().UpdateItem(StringTable.Get(-211065624), new StringObject(field.GetOwner(), args[0].ToString()));
                }
                else if (name == StringTable.Get(-211507583))
                {
                    // The array is sized from Count before enumerating, so the enumeration must
                    // yield exactly Count children. Each child is wrapped with its runtime type.
                    ScriptValue[] children = new ScriptValue[field.Count];
                    int index = 0;
                    foreach (Field child in field)
                    {
                        children[index++] = WrapObject(child, child.GetType());
                    }
                    return WrapArray(children);
                }
                else if (name == StringTable.Get(-211507644))
                {
                    // Arguments are read by position, and at least six are required; fewer would
                    // throw IndexOutOfRangeException.
                    int decimals = args[0].ToInt32();
                    int separatorStyle = args[1].ToInt32();
                    args[2].ToInt32();
                    string currency = args[4].ToString();
                    string currencyPosition = args[5].ToString();
                    string text = JavascriptAction.GetFieldValue(field);
                    // An empty or null field value gives an empty result instead of a formatted
                    // zero.
                    if (text == null || text.Length == 0)
                    {
                        return WrapString(string.Empty);
                    }
                    // If a point is present, commas are treated as group separators and removed,
                    // so "1,234.5" becomes "1234.5". Otherwise a comma is taken as the decimal
                    // mark, so "3,75" becomes "3.75".
                    text = text.IndexOf('.') >= 0 ? text.Replace(",", string.Empty) : text.Replace(',', '.');
                    double number = Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);
                    // The composite format is built around the decimals count, so the number of
                    // fraction digits comes from the first argument.
                    string format = string.Concat(StringTable.Get(-211507347), decimals.ToString(), StringTable.Get(-210988664));
                    string result = string.Format(CultureInfo.InvariantCulture.NumberFormat, format, number);
                    // Separators are inserted only when the style argument is 0; any other style
                    // keeps the formatted digits ungrouped.
                    if (separatorStyle == 0)
                    {
                        // Without a decimal point, grouping is measured from the end of the
                        // string.
                        int pointIndex = result.IndexOf('.');
                        if (pointIndex == -1)
                        {
                            pointIndex = result.Length;
                        }
                        string grouped = string.Empty;
                        // The loop walks right to left and prepends each character. For
                        // "1234567.89", pointIndex is 7. At k=4 the distance is 3, so a separator
                        // goes before "567.89", and at k=1 the distance is 6, giving 1, 234 and
                        // 567.89 separated by the separator string.
                        for (int k = result.Length - 1; k >= 0; k--)
                        {
                            grouped = string.Concat(result[k].ToString(), grouped);
                            int distance = pointIndex - k;
                            // The digit check on the preceding character stops a separator from
                            // following a sign. For "-123456" the separator is added at k=4, but
                            // not at k=1, because result[0] is '-'.
                            if (distance % 3 == 0 && distance > 0 && k > 0 && char.IsDigit(result[k - 1]))
                            {
                                grouped = string.Concat(StringTable.Get(-210986986), grouped);
                            }
                        }
                        result = grouped;
                    }
                    // A non-empty currency string is put in front when the position argument
                    // equals the StringTable entry, and appended after the number otherwise.
                    if (currency != string.Empty)
                    {
                        result = currencyPosition == StringTable.Get(-211016302) ? string.Concat(currency, result) : string.Concat(result, currency);
                    }
                    return WrapString(result);
                }
                else if (name == StringTable.Get(-211507598))
                {
                    // At least two arguments are required; only the first, the decimals count,
                    // shapes the result.
                    int decimals = args[0].ToInt32();
                    args[1].ToInt32();
                    string text = JavascriptAction.GetFieldValue(field);
                    if (text == null || text.Length == 0)
                    {
                        // An empty value is replaced by a StringTable default so the conversion
                        // below still has text to parse.
                        text = StringTable.Get(-210983196);
                    }
                    text = text.Replace(',', '.');
                    double number = Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);
                    // The stored fraction is scaled to a percentage before rounding: 0.256 with
                    // one decimal becomes 25.6.
                    number *= 100d;
                    string format = string.Concat(StringTable.Get(-211507347), decimals.ToString(), StringTable.Get(-211507354));
                    return WrapString(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
                }
                else if (name == StringTable.Get(-211507557))
                {
                    // Reformats a date-like field value according to a pattern string. Both come
                    // from fixed StringTable regular expressions.
                    string pattern = args[0].ToString();
                    string text = JavascriptAction.GetFieldValue(field);
                    Regex valueRegex = new Regex(StringTable.Get(-211507303));
                    Match valueMatch = valueRegex.Match(text ?? string.Empty);
                    Regex patternRegex = new Regex(StringTable.Get(-211507249));
                    Match patternMatch = patternRegex.Match(pattern);
                    string result = text;
                    // Both regexes must match; otherwise the original text is returned unchanged.
                    if (patternMatch.Success && valueMatch.Success)
                    {
                        // patternGroup is a cursor through the pattern's groups. Each value group
                        // consumes one token group followed by one separator group.
                        int patternGroup = 1;
                        try
                        {
                            result = string.Empty;
                            for (int group = 1; group < valueMatch.Groups.Count; group++)
                            {
                                // int.Parse throws on a non-numeric group. The catch below then
                                // restores the original text.
                                int part = int.Parse(valueMatch.Groups[group].Value);
                                // When the pattern has fewer groups than the value, token and
                                // separator become empty, so that value part contributes nothing.
                                string token = patternGroup < patternMatch.Groups.Count ? patternMatch.Groups[patternGroup++].Value : string.Empty;
                                string separator = patternGroup < patternMatch.Groups.Count ? patternMatch.Groups[patternGroup++].Value : string.Empty;
                                string formatted = string.Empty;

                                if (token == StringTable.Get(-210988098))
                                {
                                    // Values outside 1 to 12 throw, which abandons the whole
                                    // conversion.
                                    if (part < 1 || part > 12)
                                    {
                                        throw new ArgumentException(StringTable.Get(-211503061));
                                    }
                                    formatted = part.ToString();
                                }
                                else if (token == StringTable.Get(-210975865))
                                {
                                    if (part < 1 || part > 12)
                                    {
                                        throw new ArgumentException(StringTable.Get(-211503061));
                                    }
                                    formatted = string.Format(StringTable.Get(-211503025), part);
                                }
                                else if (token == StringTable.Get(-211503099))
                                {
                                    // The DateTime constructor throws ArgumentOutOfRangeException
                                    // for a month outside 1 to 12, and the catch handles it like
                                    // the explicit range checks.
                                    DateTime monthDate = new DateTime(1, part, 1);
                                    formatted = monthDate.ToString(StringTable.Get(-211503038));
                                }
                                else if (token == StringTable.Get(-210861011))
                                {
                                    // Day parts are limited to 1 to 31 without regard to the
                                    // month, so 31 is accepted alongside any month.
                                    if (part < 1 || part > 31)
                                    {
                                        throw new ArgumentException(StringTable.Get(-211502988));
                                    }
                                    formatted = part.ToString();
                                }
                                else if (token == StringTable.Get(-211219766))
                                {
                                    if (part < 1 || part > 31)
                                    {
                                        throw new ArgumentException(StringTable.Get(-211502988));
                                    }
                                    formatted = string.Format(StringTable.Get(-211503025), part);
                                }
                                else if (token == StringTable.Get(-211503041))
                                {
                                    // Only the last two digits are kept: 2024 gives 24 before
                                    // formatting.
                                    formatted = string.Format(StringTable.Get(-211503025), part % 100);
                                }
                                else if (token == StringTable.Get(-211503050))
                                {
                                    // Parts below 100 are widened with a pivot at 50: 99 becomes
                                    // 1999, while 50 becomes 2050 and 7 becomes 2007. Values of
                                    // 100 or more are kept as given.
                                    if (part < 100)
                                    {
                                        if (part > 50)
                                        {
                                            part += 1900;
                                        }
                                        else
                                        {
                                            part += 2000;
                                        }
                                    }
                                    formatted = string.Format(StringTable.Get(-211502946), part);
                                }

                                // An unrecognised token leaves formatted empty, so only its
                                // separator is appended.
                                result += formatted;
                                result += separator;
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure discards the partial output and returns the field's
                            // original text.
                            result = text;
                        }
                    }
                    return WrapString(result);
                }
                else if (name == StringTable.Get(-211507705))
                {
                    // Returns a number when the text parses, and the raw text otherwise.
                    string text = JavascriptAction.GetFieldValue(field);
                    double number = 0d;
                    // NumberStyles.Number accepts group separators, so "1,234.5" is returned as
                    // 1234.5. Null text fails the parse and is returned as a string wrapper.
                    if (double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                    {
                        return WrapNumber(number);
                    }
                    return WrapString(text);
                }
                else if (name == StringTable.Get(-211507657))
                {
                    // An argument whose TypeName equals the StringTable entry clears the value to
                    // an empty string; anything else is stored via ToString.
                    field.Value = args[0].TypeName == StringTable.Get(-211502963) ? string.Empty : args[0].ToString();
                }
                else if (name == StringTable.Get(-211507468))
                {
                    return WrapNumber(field.DefaultAppearance.FontSize);
                }
                else if (name == StringTable.Get(-211507487))
                {
                    // RefreshAppearance is called only after FontSize is assigned, so it sees the
                    // new size.
                    field.DefaultAppearance.FontSize = args[0].ToNumber();
                    field.RefreshAppearance();
                }
                else if (name == StringTable.Get(-211507438))
                {
                    // An unrecognised alignment string leaves the current alignment unchanged.
                    string alignment = args[0].ToString();
                    if (alignment == StringTable.Get(-210963699))
                    {
                        field.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                    else if (alignment == StringTable.Get(-210970475))
                    {
                        field.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                    else if (alignment == StringTable.Get(-210960450))
                    {
                        field.HorizontalAlignment = HorizontalAlignment.Right;
                    }
                }
                else if (name == StringTable.Get(-211507394))
                {
                    field.ReadOnly = args[0].ToBoolean();
                }
                else if (name == StringTable.Get(-211507413))
                {
                    // The cast truncates toward zero, so 2.9 selects code 2.
                    int display = (int)args[0].ToNumber();
                    // Display codes are mapped onto annotation flags. Code 1 makes the field
                    // visible again: it clears Hidden and NoView and sets Print. Code 4 clears
                    // Print, and any other code leaves the flags unchanged.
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
                else if (name == StringTable.Get(-211507371))
                {
                    // Always reports 0, whatever the field.
                    return WrapNumber(0d);
                }
                else if (name == StringTable.Get(-211507391))
                {
                    // The number goes through long and then to int without overflow checking, so
                    // the low 32 bits become the ARGB value: 4294901760 becomes -65536, which is
                    // opaque red.
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(unchecked((int)(long)args[0].ToNumber()));
                    if (color.A == 0)
                    {
                        // A zero alpha also sets Hidden, and the colour is still stored. A
                        // non-zero alpha never clears a Hidden flag set earlier.
                        field.Flags |= AnnotationFlags.Hidden;
                    }
                    // Copies the channels into the library's own Color type.
                    field.Color = Color.FromArgb(color.A, color.R, color.G, color.B);
                }
                return Undefined();
            }
        }

        /// <summary>
        /// Holds one ColorConstants instance created when the type is first initialised and shared
        /// by all users.
        /// </summary>
        private sealed class DefaultScriptProvider : ScriptProviderBase
        {
            private static readonly ColorConstants defaultHandler = new ColorConstants();
        }

        /// <summary>
        /// Gives scripts access to the document's form.
        /// </summary>
        private sealed class DocumentFormScript : DocumentScriptBase
        {
            /// <summary>
            /// The document whose form and pages every member reads or changes.
            /// </summary>
            private readonly Document document;
            /// <summary>
            /// Stays null when the single-argument constructor is used. The formatting branches
            /// dereference it without a check, so they need an instance built with the second
            /// constructor.
            /// </summary>
            private readonly FieldValueWrapper actionState;

            public DocumentFormScript(Document document)
            {
                this.document = document;
            }

            public DocumentFormScript(Document document, FieldValueWrapper actionState)
            {
                this.document = document;
                this.actionState = actionState;
            }

            /// <summary>
            /// The names registered here are not all the names Invoke answers; Invoke compares
            /// against its own StringTable entries.
            /// </summary>
            public override void RegisterScripts()
            {
                RegisterMethod(StringTable.Get(-211502915));
                RegisterMethod(StringTable.Get(-211502926));
                RegisterProperty(StringTable.Get(-211502941), ScriptArgKind.ReadOnly);
                RegisterMethod(StringTable.Get(-211502896));
                RegisterMethod(StringTable.Get(-211502910));
                RegisterMethod(StringTable.Get(-211502875));
                RegisterProperty(StringTable.Get(-210802821), ScriptArgKind.ReadOnly);
                RegisterMethod(StringTable.Get(-211507644));
                RegisterMethod(StringTable.Get(-211507598));
                RegisterMethod(StringTable.Get(-211507557));
            }

            /// <summary>
            /// Exceptions from the form indexer are logged and turned into null, and an entry that
            /// is not a Field also gives null through the as-cast. Callers therefore see null for
            /// any lookup failure.
            /// </summary>
            private Field FindField(string name)
            {
                Field field = null;
                try
                {
                    field = document.Form[name] as Field;
                }
                catch (Exception ex)
                {
                    ErrorLog.Write(ex);
                }
                return field;
            }

            /// <summary>
            /// Each branch returns on its own, and only branches without a result reach the final
            /// Undefined().
            /// </summary>
            protected override ScriptValue Invoke(string name, ScriptValue target, ScriptValue[] args)
            {
                // Unlike the field version, an empty value becomes the StringTable default instead
                // of an empty result, and no group separators are inserted.
                if (name == StringTable.Get(-211507644))
                {
                    int decimals = args[0].ToInt32();
                    args[1].ToInt32();
                    args[2].ToInt32();
                    string currency = args[4].ToString();
                    string currencyPosition = args[5].ToString();
                    string text = actionState.GetField().Value;
                    if (text == null || text.Length == 0)
                    {
                        text = StringTable.Get(-210983196);
                    }
                    text = text.IndexOf('.') >= 0 ? text.Replace(",", string.Empty) : text.Replace(',', '.');
                    // Math.Round uses banker's rounding by default, so 2.5 at zero decimals gives
                    // 2. Trailing zeros are not padded: 2.5 with two decimals prints as "2.5".
                    // "1,234.567" with two decimals gives "1234.57".
                    string result = Math.Round(Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat), decimals).ToString(CultureInfo.InvariantCulture.NumberFormat);
                    if (currency != string.Empty)
                    {
                        result = currencyPosition == StringTable.Get(-211016302) ? string.Concat(currency, result) : string.Concat(result, currency);
                    }
                    return WrapString(result);
                }
                // Same percentage calculation as the field-level branch, but the value comes from
                // the action's wrapped field.
                if (name == StringTable.Get(-211507598))
                {
                    int decimals = args[0].ToInt32();
                    args[1].ToInt32();
                    string text = actionState.GetField().Value;
                    if (text == null || text.Length == 0)
                    {
                        text = StringTable.Get(-210983196);
                    }
                    text = text.Replace(',', '.');
                    double number = Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);
                    number *= 100d;
                    string format = string.Concat(StringTable.Get(-211507347), decimals.ToString(), StringTable.Get(-211507354));
                    return WrapString(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
                }
                // Always returns an empty string.
                if (name == StringTable.Get(-211502875))
                {
                    return WrapString(string.Empty);
                }
                // Combines the numeric values of several named fields. The second argument
                // supplies both the count, via ToInt32, and the names, via GetElement.
                if (name == StringTable.Get(-211502910))
                {
                    string operation = args[0].ToString();
                    int count = args[1].ToInt32();
                    double total = 0d;
                    // The product operation starts from 1; every other operation starts from 0.
                    // Any operation other than the two compared below leaves the total at its
                    // start value.
                    if (operation == StringTable.Get(-211502798))
                    {
                        total = 1d;
                    }
                    bool noValues = true;
                    for (int p = 0; p < count; p++)
                    {
                        // Each name is fetched by index and resolved with FindField, so names that
                        // do not resolve are skipped silently.
                        string fieldName = args[1].GetElement(WrapNumber(p)).ToString();
                        Field item = FindField(fieldName);
                        if (item != null)
                        {
                            string text = JavascriptAction.GetFieldValue(item);
                            if (text != null)
                            {
                                text = text.Replace(',', '.');
                                // The flag is cleared as soon as any found field has text, even if
                                // that text later fails to parse. For fields "2,5" and "4", the
                                // sum gives 6.5 and the product gives 10.
                                noValues = false;
                                double number;
                                // Digits, a decimal point and a leading sign are accepted, so a
                                // thousands separator makes a value unparsable and it is skipped.
                                if (double.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                                {
                                    if (operation == StringTable.Get(-211502812))
                                    {
                                        total += number;
                                    }
                                    else if (operation == StringTable.Get(-211502798))
                                    {
                                        total *= number;
                                    }
                                }
                            }
                        }
                    }
                    // When no named field had a value, null is returned rather than the start
                    // value.
                    if (noValues)
                    {
                        return WrapValue(null);
                    }
                    return WrapNumber(total);
                }
                if (name == StringTable.Get(-211502926))
                {
                    // A missing name, or a lookup error logged by FindField, gives null.
                    Field found = FindField(args[0].ToString());
                    if (found == null)
                    {
                        return WrapValue(null);
                    }
                    return WrapObject(found, found.GetType());
                }
                // Creates a field from a name, a kind, a zero-based page index and a rectangle,
                // then adds it to the form.
                if (name == StringTable.Get(-211502915))
                {
                    string fieldName = args[0].ToString();
                    string fieldKind = args[1].ToString();
                    int pageIndex = args[2].ToInt32();
                    // Coordinates not supplied stay 0. The loop bound comes from the array
                    // argument's ToNumber.
                    double[] coordinates = new double[4];
                    // Up to four coordinates are read; any further entries are ignored.
                    for (int r = 0; r < args[3].ToNumber() && r < coordinates.Length; r++)
                    {
                        coordinates[r] = args[3].GetElement(WrapNumber(r)).ToNumber();
                    }
                    // The script's page index is zero-based, while the page collection and
                    // Form.Add take the index plus one.
                    Page page = document.Pages[pageIndex + 1];
                    Rectangle rect = new Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3]);
                    Field created = null;
                    // An unrecognised kind leaves created null, so nothing is added and Undefined
                    // is returned.
                    if (fieldKind == StringTable.Get(-211016275))
                    {
                        created = new TextBoxField(page, rect);
                    }
                    else if (fieldKind == StringTable.Get(-210800313))
                    {
                        created = new ButtonField(page, rect);
                    }
                    else if (fieldKind == StringTable.Get(-211502754))
                    {
                        created = new ComboBoxField(page, rect);
                    }
                    else if (fieldKind == StringTable.Get(-211502769))
                    {
                        created = new ListBoxField(page, rect);
                    }
                    else if (fieldKind == StringTable.Get(-211502723))
                    {
                        created = new RadioButtonField(page, rect);
                    }
                    else if (fieldKind == StringTable.Get(-211273152))
                    {
                        created = new SignatureField(page, rect);
                    }
                    if (created != null)
                    {
                        // The partial name is set before the field is added to the form.
                        created.PartialName = fieldName;
                        document.Form.Add(created, pageIndex + 1);
                        return WrapObject(created, created.GetType());
                    }
                    return Undefined();
                }
                if (name == StringTable.Get(-211502831))
                {
                    return WrapNumber(document.Pages.Count);
                }
                // Returns null when the instance was built without an action wrapper.
                if (name == StringTable.Get(-211502846))
                {
                    if (actionState == null)
                    {
                        return WrapValue(null);
                    }
                    return WrapObject(actionState, actionState.GetType());
                }
                // A missing name is ignored; only an existing field is deleted.
                if (name == StringTable.Get(-211502896))
                {
                    Field existing = document.Form.FindByName(args[0].ToString());
                    if (existing != null)
                    {
                        document.Form.Delete(existing);
                    }
                }
                return Undefined();
            }
        }

        /// <summary>
        /// Holds one NumberConstants instance created when the type is first initialised.
        /// </summary>
        private sealed class NumberScriptProvider : ScriptProviderBase
        {
            private static readonly NumberConstants numberHandler = new NumberConstants();
        }

        /// <summary>
        /// Binds ColorConstants and answers two read-only colour values as ARGB integers.
        /// </summary>
        internal sealed class ColorScriptHandler : MemberBinderBase
        {
            private static readonly System.Type colorValueType = typeof(ColorConstants);

            public override System.Type TargetType
            {
                get { return colorValueType; }
            }

            public override void RegisterScripts()
            {
                RegisterProperty(StringTable.Get(-210963844), ScriptArgKind.ReadOnly);
                RegisterProperty(StringTable.Get(-210964013), ScriptArgKind.ReadOnly);
            }

            protected override ScriptValue Invoke(string name, ScriptValue target, ScriptValue[] args)
            {
                // Color.Transparent.ToArgb() has alpha zero, which is the case FieldScriptBase's
                // colour setter turns into the Hidden flag.
                if (name == StringTable.Get(-211507832))
                {
                    return WrapNumber(System.Drawing.Color.Transparent.ToArgb());
                }
                if (name == StringTable.Get(-211507786))
                {
                    return WrapNumber(System.Drawing.Color.Red.ToArgb());
                }
                return Undefined();
            }
        }

        /// <summary>
        /// Binds NumberConstants and answers four read-only names with fixed numbers.
        /// </summary>
        private sealed class NumberScriptHandler : MemberBinderBase
        {
            private static readonly System.Type numberValueType = typeof(NumberConstants);

            public override void RegisterScripts()
            {
                RegisterProperty(StringTable.Get(-210858018), ScriptArgKind.ReadOnly);
                RegisterProperty(StringTable.Get(-211015413), ScriptArgKind.ReadOnly);
                RegisterProperty(StringTable.Get(-211507804), ScriptArgKind.ReadOnly);
                RegisterProperty(StringTable.Get(-211507750), ScriptArgKind.ReadOnly);
            }

            public override System.Type TargetType
            {
                get { return numberValueType; }
            }

            /// <summary>
            /// Each matched name returns its own constant. Any other name, registered or not, gets
            /// 0 instead of Undefined.
            /// </summary>
            protected override ScriptValue Invoke(string name, ScriptValue target, ScriptValue[] args)
            {
                if (name == StringTable.Get(-211507767))
                {
                    return WrapNumber(3d);
                }
                if (name == StringTable.Get(-211507720))
                {
                    return WrapNumber(2d);
                }
                if (name == StringTable.Get(-211507733))
                {
                    return WrapNumber(1d);
                }
                if (name == StringTable.Get(-211507691))
                {
                    return WrapNumber(4d);
                }
                return WrapNumber(0d);
            }
        }
    }
}
