/*
 * These nested binders let a JavaScript action reach document, form-field, color, numeric-constant
 * and script-object members. Each handler reports the type it binds, registers member names with a
 * read/write mapping, and resolves a call by comparing the requested name with StringTable
 * entries. Names that match no branch fall through to a cqvj result. FieldFunctionHandler reads
 * and writes Field values, flags, color and appearance, and formats field text as a number,
 * percent or date. DocumentFunctionHandler works on the Document it was built with, finding,
 * creating, deleting and totalling its fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Text;
using Color = DraneZo.Color;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class implements JavaScript action. 
    /// Allows to execute javascript while realising the event.  
    /// </summary>
    public sealed partial class JavascriptAction : PdfAction
    {
        private sealed partial class ActionTypeHolder : NamedBinder
        {
            static ActionTypeHolder()
            {
                // One shared ycr instance is created when the type initializes; ycr is also the
                // type that ColorFunctionHandler reports.
                gjhh = new ycr();
            }
        }

        private sealed partial class NumericConstantHandler : MethodBinderBase
        {
            static NumericConstantHandler()
            {
                gjhi = typeof(ycj);
            }

            public override void RegisterArguments()
            {
                acje(StringTable.ypf(1422146451), MappingKind.ReadOnly);
                acje(StringTable.ypf(1422302268), MappingKind.ReadOnly);
                acje(StringTable.ypf(1421989188), MappingKind.ReadOnly);
                acje(StringTable.ypf(1421989206), MappingKind.ReadOnly);
            }

            public override Type GetTargetType()
            {
                return gjhi;
            }

            /// <summary>
            /// Each matched name yields a distinct number from 1 to 4, and any other name yields 0.
            /// These values match the cases of the flag switch in FieldFunctionHandler, where 0
            /// leaves the flags unchanged.
            /// </summary>
            protected override ResultValue Evaluate(string name, ResultValue target, ResultValue[] arguments)
            {
                if (name == StringTable.ypf(1421989537))
                    return cqvq(3d);
                if (name == StringTable.ypf(1421989552))
                    return cqvq(2d);
                if (name == StringTable.ypf(1421989511))
                    return cqvq(1d);
                if (name == StringTable.ypf(1421989525))
                    return cqvq(4d);
                return cqvq(0d);
            }
        }

        internal sealed partial class ScriptObjectHandler : MethodBinderBase
        {
            static ScriptObjectHandler()
            {
                gjhj = typeof(ycs);
            }

            public override Type GetScriptType()
            {
                return gjhj;
            }

            public override void RegisterScriptArguments()
            {
                acje(StringTable.ypf(1422268441), MappingKind.ReadWrite);
            }

            protected override ResultValue InvokeScriptFunction(string name, ResultValue target, ResultValue[] arguments)
            {
                // The cast throws if the wrapped object is not a ycs, so this handler only works
                // on targets of the type it reports.
                ycs scriptObject = (ycs)target.adds();
                if (name == StringTable.ypf(1421989611))
                    return cqvo(scriptObject.gjhr());
                // The setter reads arguments[0] without a length check, so it needs at least one
                // argument. It returns nothing of its own and falls through to the cqvj result
                // below.
                if (name == StringTable.ypf(1421989627))
                    scriptObject.gjhs(arguments[0].ToString());
                return cqvj();
            }
        }

        private sealed partial class TextBoxFieldTypeMap : FieldFunctionHandler
        {
            static TextBoxFieldTypeMap()
            {
                // Deriving from FieldFunctionHandler keeps all of its registration and call
                // handling. This class only changes the reported types, to TextBoxField and its
                // base Field.
                gjhk = typeof(TextBoxField);
                gjhl = typeof(Field);
            }

            public override Type GetFieldType()
            {
                return gjhk;
            }

            protected override Type GetBaseFieldType()
            {
                return gjhl;
            }
        }

        internal sealed partial class ColorFunctionHandler : MethodBinderBase
        {
            static ColorFunctionHandler()
            {
                gjhm = typeof(ycr);
            }

            public override Type GetColorType()
            {
                return gjhm;
            }

            public override void RegisterColorArguments()
            {
                acje(StringTable.ypf(1422280062), MappingKind.ReadOnly);
                acje(StringTable.ypf(1422280169), MappingKind.ReadOnly);
            }

            /// <summary>
            /// Colors are returned as ARGB integers. Transparent gives 16777215 (alpha 0, red,
            /// green and blue 255) and Red gives -65536 (alpha 255, red 255). The field color
            /// branch turns an alpha of 0 into the Hidden flag.
            /// </summary>
            protected override ResultValue EvaluateColor(string name, ResultValue target, ResultValue[] arguments)
            {
                if (name == StringTable.ypf(1421989216))
                    return cqvq(System.Drawing.Color.Transparent.ToArgb());
                if (name == StringTable.ypf(1421989242))
                    return cqvq(System.Drawing.Color.Red.ToArgb());
                return cqvj();
            }
        }

        internal partial class FieldFunctionHandler : MethodBinderBase
        {
            static FieldFunctionHandler()
            {
                gjhn = typeof(Field);
            }

            /// <summary>
            /// The four acjd entries use the same names that InvokeFieldFunction handles for
            /// number, percent and date formatting and for listing children. The acje entries carry
            /// an explicit read/write mapping.
            /// </summary>
            public override void RegisterFieldArguments()
            {
                acje(StringTable.ypf(1422268441), MappingKind.ReadWrite);
                acje(StringTable.ypf(1421989579), MappingKind.ReadWrite);
                acje(StringTable.ypf(1421989588), MappingKind.WriteOnly);
                acje(StringTable.ypf(1422056766), MappingKind.WriteOnly);
                acje(StringTable.ypf(1422291727), MappingKind.WriteOnly);
                acjd(StringTable.ypf(1421989412));
                acjd(StringTable.ypf(1421989438));
                acjd(StringTable.ypf(1421989399));
                acjd(StringTable.ypf(1421989481));
                acje(StringTable.ypf(1422230987), MappingKind.ReadOnly);
                acje(StringTable.ypf(1421989498), MappingKind.ReadWrite);
            }

            public override Type GetFieldType()
            {
                return gjhn;
            }

            protected override ResultValue InvokeFieldFunction(string name, ResultValue target, ResultValue[] arguments)
            {
                // As with the script object, the cast throws when the target does not wrap a
                // Field.
                Field field = (Field)target.adds();

                if (name == StringTable.ypf(1421989450))
                {
                    string key = StringTable.ypf(1421972751);
                    // The key is checked first, and the stored value is checked for null before it
                    // is converted. If either check fails, the call falls through to the empty
                    // cqvj result.
                    if (field.gjbb().bjfa(key) && field.gjbb()[key].bhzt() != null)
                        return cqvo(field.gjbb()[key].bhzt().bfhq());
                }
                else if (name == StringTable.ypf(1421989481))
                {
                    // The array is sized from field.Count and filled in enumeration order. Each
                    // child is wrapped with its runtime type, so a script sees the derived field
                    // class.
                    ResultValue[] children = new ResultValue[field.Count];
                    int position = 0;
                    foreach (Field child in field)
                    {
                        children[position++] = cqvn(child, child.GetType());
                    }
                    return cqvt(children);
                }
                else if (name == StringTable.ypf(1421989412))
                {
                    return FormatNumber(field, arguments);
                }
                else if (name == StringTable.ypf(1421989438))
                {
                    return FormatPercent(field, arguments);
                }
                else if (name == StringTable.ypf(1421989399))
                {
                    return FormatDate(field, arguments);
                }
                else if (name == StringTable.ypf(1421989611))
                {
                    return cqvo(gjhf(field));
                }
                else if (name == StringTable.ypf(1421989627))
                {
                    // When the argument's acja value equals the table string, the value is cleared
                    // instead of being set to the argument's text.
                    if (arguments[0].acja() == StringTable.ypf(1421988026))
                        field.Value = string.Empty;
                    else
                        field.Value = arguments[0].ToString();
                }
                else if (name == StringTable.ypf(1421989795))
                {
                    return cqvq(field.DefaultAppearance.FontSize);
                }
                else if (name == StringTable.ypf(1421989808))
                {
                    field.DefaultAppearance.FontSize = arguments[0].apns();
                    // gjbl is called only after the new font size has been stored on the default
                    // appearance.
                    field.gjbl();
                }
                else if (name == StringTable.ypf(1421989765))
                {
                    string alignment = arguments[0].ToString();
                    // Alignment text that matches none of the three names leaves
                    // HorizontalAlignment unchanged.
                    if (alignment == StringTable.ypf(1422280239))
                        field.HorizontalAlignment = HorizontalAlignment.Center;
                    else if (alignment == StringTable.ypf(1422290063))
                        field.HorizontalAlignment = HorizontalAlignment.Left;
                    else if (alignment == StringTable.ypf(1422281651))
                        field.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else if (name == StringTable.ypf(1421989785))
                {
                    field.ReadOnly = arguments[0].apnq();
                }
                else if (name == StringTable.ypf(1421989870))
                {
                    // The script's numeric constant picks which annotation flag to change; numbers
                    // outside 1 to 4 leave the flags as they are. Case 1 clears Hidden and NoView
                    // and sets Print; case 4 clears Print.
                    switch ((int)arguments[0].apns())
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
                else if (name == StringTable.ypf(1421989884))
                {
                    // This branch always yields 0, whatever the field holds.
                    return cqvq(0d);
                }
                else if (name == StringTable.ypf(1421989840))
                {
                    // The script number is truncated to int and read as packed ARGB. For example,
                    // 16777215 gives alpha 0 with white, which sets Hidden and stores a fully
                    // transparent color. Hidden is never cleared here, and the color is assigned
                    // in every case.
                    System.Drawing.Color argb = System.Drawing.Color.FromArgb((int)arguments[0].apns());
                    if (argb.A == 0)
                        field.Flags |= AnnotationFlags.Hidden;
                    field.Color = Color.FromArgb(argb.A, argb.R, argb.G, argb.B);
                }

                return cqvj();
            }

            /// <summary>
            /// Indices 0, 1, 2, 4 and 5 are read, so at least six arguments are required. The field
            /// text is normalized, parsed, formatted to the requested decimals, optionally grouped
            /// in threes, and then given a currency string.
            /// </summary>
            private ResultValue FormatNumber(Field field, ResultValue[] arguments)
            {
                int decimals = arguments[0].bkuu();
                int separatorStyle = arguments[1].bkuu();
                arguments[2].bkuu();
                string currency = arguments[4].ToString();
                string placement = arguments[5].ToString();

                string value = gjhf(field);
                // An empty or missing field value gives an empty string, not zero.
                if (value == null || value.Length == 0)
                    return cqvo(string.Empty);
                value = value.IndexOf('.') >= 0 ? value.Replace(",", string.Empty) : value.Replace(',', '.');
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);

                // The format string is assembled around the decimals count, so the precision comes
                // from the script.
                string format = string.Concat(StringTable.ypf(1421989668), decimals, StringTable.ypf(1422271787));
                string result = string.Format(CultureInfo.InvariantCulture.NumberFormat, format, number);

                // Style 0 walks the string right to left and inserts the table separator before
                // every third digit left of the point. "1234567.89" (point at 7) gets separators
                // before index 4 and index 1. Digits after the point have a distance of 0 or less
                // and are never grouped. The index check stops a leading separator, and the minus
                // check keeps "-123456" from getting one right after the sign.
                if (separatorStyle == 0)
                {
                    int pointIndex = result.IndexOf('.');
                    if (pointIndex == -1)
                        pointIndex = result.Length;
                    string grouped = string.Empty;
                    for (int index = result.Length - 1; index >= 0; index--)
                    {
                        grouped = string.Concat(result[index].ToString(), grouped);
                        int distance = pointIndex - index;
                        if (distance % 3 == 0 && distance > 0 && index > 0 && result[index - 1] != '-')
                            grouped = string.Concat(StringTable.ypf(1422275421), grouped);
                    }
                    result = grouped;
                }

                if (currency != string.Empty)
                {
                    // A placement that matches the table string puts the currency before the
                    // number; any other placement appends it.
                    if (placement == StringTable.ypf(1422299231))
                        result = string.Concat(currency, result);
                    else
                        result += currency;
                }
                return cqvo(result);
            }

            /// <summary>
            /// Only the decimals argument is used, but two arguments must be present. Empty text
            /// falls back to a table default. Only comma-to-dot is applied, with no removal of
            /// grouping, so "1,234.5" fails to parse.
            /// </summary>
            private ResultValue FormatPercent(Field field, ResultValue[] arguments)
            {
                int decimals = arguments[0].bkuu();
                arguments[1].bkuu();

                string value = gjhf(field);
                if (value == null || value.Length == 0)
                    value = StringTable.ypf(1422266931);
                value = value.Replace(',', '.');
                double percent = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
                // The fraction is scaled to a percent and rounded to the requested decimals. For
                // example, "0.1234" with 1 decimal gives 12.34, which rounds to 12.3.
                percent *= 100d;

                string format = string.Concat(StringTable.ypf(1421989668), decimals, StringTable.ypf(1421989681));
                return cqvo(string.Format(CultureInfo.InvariantCulture, format, Math.Round(percent, decimals)));
            }

            private ResultValue FormatDate(Field field, ResultValue[] arguments)
            {
                string pattern = arguments[0].ToString();
                string value = gjhf(field);
                if (string.IsNullOrEmpty(value))
                    return cqvo(string.Empty);

                // A value that does not match the date pattern yields an empty string.
                Match dateMatch = new Regex(StringTable.ypf(1421989688)).Match(value);
                if (!dateMatch.Success)
                    return cqvo(string.Empty);
                // The first two captures keep the order they had in the input. They are stored
                // under separate keys, so the pattern decides which one is printed first.
                int first = int.Parse(dateMatch.Groups[1].Value);
                int second = int.Parse(dateMatch.Groups[2].Value);
                int year = int.Parse(dateMatch.Groups[3].Value);
                // A two-digit year is mapped into a window: 0 to 79 becomes 2000 to 2079, and 80
                // to 99 becomes 1980 to 1999. For example, 05 gives 2005 and 95 gives 1995. A
                // four-digit year is kept as it is.
                if (year < 80)
                    year += 2000;
                else if (year < 100)
                    year += 1900;

                Dictionary<string, string> parts = new Dictionary<string, string>();
                parts[StringTable.ypf(1422292882)] = string.Format(StringTable.ypf(1421989660), first);
                parts[StringTable.ypf(1422080575)] = string.Format(StringTable.ypf(1421989660), second);
                // The two-digit key uses the year modulo 100, so 2005 gives 5 before the table
                // format is applied, while the full key formats 2005 itself.
                parts[StringTable.ypf(1421989743)] = string.Format(StringTable.ypf(1421989660), year % 100);
                parts[StringTable.ypf(1421989750)] = string.Format(StringTable.ypf(1421989699), year);

                // The pattern supplies three keys and the two separators between them. A key
                // absent from parts adds nothing, but both separators are always appended.
                Match patternMatch = new Regex(StringTable.ypf(1421989710)).Match(pattern);
                string firstKey = patternMatch.Groups[1].Value;
                string firstSeparator = patternMatch.Groups[2].Value;
                string secondKey = patternMatch.Groups[3].Value;
                string secondSeparator = patternMatch.Groups[4].Value;
                string thirdKey = patternMatch.Groups[5].Value;

                string result = string.Empty;
                if (parts.ContainsKey(firstKey))
                    result += parts[firstKey];
                result += firstSeparator;
                if (parts.ContainsKey(secondKey))
                    result += parts[secondKey];
                result += secondSeparator;
                if (parts.ContainsKey(thirdKey))
                    result += parts[thirdKey];
                return cqvo(result);
            }
        }

        private sealed partial class ObjectFunctionHolder : NamedBinder
        {
            static ObjectFunctionHolder()
            {
                // The shared instance is a ycj, the same type that NumericConstantHandler reports
                // as its target.
                gjho = new ycj();
            }
        }

        private sealed partial class DocumentFunctionHandler : mpt
        {
            /// <summary>
            /// With this constructor gjhv stays unset. The number, percent and script-object
            /// branches read gjhv, so the first two need the second constructor.
            /// </summary>
            public DocumentFunctionHandler(Document document)
            {
                gjhu = document;
            }

            public DocumentFunctionHandler(Document document, ycs scriptObject)
            {
                gjhu = document;
                gjhv = scriptObject;
            }

            public override void RegisterDocumentArguments()
            {
                ddic(StringTable.ypf(1421987978));
                ddic(StringTable.ypf(1421987995));
                ddid(StringTable.ypf(1421988068), MappingKind.ReadOnly);
                ddic(StringTable.ypf(1421988085));
                ddic(StringTable.ypf(1421988043));
                ddic(StringTable.ypf(1421987874));
                ddid(StringTable.ypf(1422232213), MappingKind.ReadOnly);
                ddic(StringTable.ypf(1421989412));
                ddic(StringTable.ypf(1421989438));
                ddic(StringTable.ypf(1421989399));
            }

            /// <summary>
            /// Any exception from the form lookup is passed to cpq.avwp and swallowed. The as cast
            /// also gives null for entries that are not a Field, so callers treat null as "no such
            /// field".
            /// </summary>
            private Field FindField(string name)
            {
                Field field = null;
                try
                {
                    field = gjhu.Form[name] as Field;
                }
                catch (Exception ex)
                {
                    cpq.avwp(ex);
                }
                return field;
            }

            protected override ResultValue InvokeDocumentFunction(string name, ResultValue target, ResultValue[] arguments)
            {
                Field field = null;

                // Unlike the field handler's number format, this branch reads the script object's
                // gjht value. Empty text becomes a table default, and the number is rounded with
                // Math.Round and printed with invariant ToString, with no grouping. "1,234.567"
                // with 2 decimals becomes 1234.57.
                if (name == StringTable.ypf(1421989412))
                {
                    int decimals = arguments[0].bkuu();
                    arguments[1].bkuu();
                    arguments[2].bkuu();
                    string currency = arguments[4].ToString();
                    string placement = arguments[5].ToString();

                    string value = gjhv.gjht().Value;
                    if (value == null || value.Length == 0)
                        value = StringTable.ypf(1422266931);
                    value = value.IndexOf('.') >= 0 ? value.Replace(",", string.Empty) : value.Replace(',', '.');
                    string result = Math.Round(Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat), decimals)
                        .ToString(CultureInfo.InvariantCulture.NumberFormat);
                    if (currency != string.Empty)
                    {
                        if (placement == StringTable.ypf(1422299231))
                            result = string.Concat(currency, result);
                        else
                            result += currency;
                    }
                    return cqvo(result);
                }

                if (name == StringTable.ypf(1421989438))
                {
                    int decimals = arguments[0].bkuu();
                    arguments[1].bkuu();

                    string value = gjhv.gjht().Value;
                    if (value == null || value.Length == 0)
                        value = StringTable.ypf(1422266931);
                    value = value.Replace(',', '.');
                    double percent = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
                    percent *= 100d;

                    string format = string.Concat(StringTable.ypf(1421989668), decimals, StringTable.ypf(1421989681));
                    return cqvo(string.Format(CultureInfo.InvariantCulture, format, Math.Round(percent, decimals)));
                }

                if (name == StringTable.ypf(1421987874))
                {
                    return cqvo(string.Empty);
                }

                // arguments[1] is both the count, through bkuu, and the list of names, through
                // aqed by index. The total starts at 1 for the product operation and at 0
                // otherwise. An operation matching neither name leaves it at that start value.
                if (name == StringTable.ypf(1421988043))
                {
                    string operation = arguments[0].ToString();
                    int count = arguments[1].bkuu();
                    double total = 0d;
                    if (operation == StringTable.ypf(1421987867))
                        total = 1d;
                    bool allEmpty = true;
                    for (int index = 0; index < count; index++)
                    {
                        string fieldName = arguments[1].aqed(cqvq(index)).ToString();
                        field = FindField(fieldName);
                        // Names that FindField cannot resolve are skipped and do not count as
                        // present values.
                        if (field != null)
                        {
                            string value = gjhf(field);
                            // A field counts as present once its value is non-null, even if it
                            // fails to parse; text that does not parse is skipped without changing
                            // the total. A leading sign is allowed, so negative values are
                            // counted.
                            if (value != null)
                            {
                                value = value.Replace(',', '.');
                                allEmpty = false;
                                double number;
                                // Only a decimal point and a leading sign are accepted, so
                                // "1,000.5" becomes "1.000.5" and is skipped. For values "2", "x"
                                // and "3,5", a sum gives 5.5 and a product gives 7.
                                if (double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                                {
                                    if (operation == StringTable.ypf(1421987937))
                                        total += number;
                                    else if (operation == StringTable.ypf(1421987867))
                                        total *= number;
                                }
                            }
                        }
                    }
                    // A null result signals that no listed field was found with a value, which is
                    // different from a real total of 0.
                    if (allEmpty)
                        return cqvp(null);
                    return cqvq(total);
                }

                if (name == StringTable.ypf(1421987995))
                {
                    string fieldName = arguments[0].ToString();
                    field = FindField(fieldName);
                    if (field == null)
                        return cqvp(null);
                    // The found field is wrapped with its runtime type; a missing field gives the
                    // null wrapper.
                    return cqvn(field, field.GetType());
                }

                if (name == StringTable.ypf(1421987978))
                {
                    string fieldName = arguments[0].ToString();
                    string fieldType = arguments[1].ToString();
                    int pageIndex = arguments[2].bkuu();
                    double[] coordinates = new double[4];
                    int position = 0;
                    // The loop bound is arguments[3] read as a number and capped at four entries.
                    // Coordinates that are not supplied stay 0.
                    for (int index = 0; index < arguments[3].apns() && position < coordinates.Length; index++)
                        coordinates[position++] = arguments[3].aqed(cqvq(index)).apns();

                    // The script's page index is shifted by one, both here and in Form.Add, so
                    // script page 0 refers to Pages[1].
                    Page page = gjhu.Pages[pageIndex + 1];
                    Rectangle rect = new Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3]);

                    if (fieldType == StringTable.ypf(1422299582))
                        field = new TextBoxField(page, rect);
                    else if (fieldType == StringTable.ypf(1422260970))
                        field = new ButtonField(page, rect);
                    else if (fieldType == StringTable.ypf(1421889899))
                        field = new ComboBoxField(page, rect);
                    else if (fieldType == StringTable.ypf(1421987951))
                        field = new ListBoxField(page, rect);
                    else if (fieldType == StringTable.ypf(1421889813))
                        field = new RadioButtonField(page, rect);
                    else if (fieldType == StringTable.ypf(1421987961))
                        field = new SignatureField(page, rect);

                    // A type string that matches none of the six field kinds leaves field null.
                    // Nothing is added, and the empty cqvj result is returned.
                    if (field != null)
                    {
                        field.PartialName = fieldName;
                        gjhu.Form.Add(field, pageIndex + 1);
                        return cqvn(field, field.GetType());
                    }
                    return cqvj();
                }

                if (name == StringTable.ypf(1421987894))
                {
                    return cqvq(gjhu.Pages.Count);
                }

                if (name == StringTable.ypf(1421987851))
                {
                    // Built with the one-argument constructor, this branch yields the null wrapper
                    // instead of a script object.
                    if (gjhv == null)
                        return cqvp(null);
                    return cqvn(gjhv, gjhv.GetType());
                }

                if (name == StringTable.ypf(1421988085))
                {
                    string fieldName = arguments[0].ToString();
                    // This lookup goes through glqt rather than FindField, so its exceptions are
                    // not caught here. A name that resolves to nothing leaves the form unchanged.
                    Field existing = gjhu.Form.glqt(fieldName);
                    if (existing != null)
                        gjhu.Form.Delete(existing);
                }

                return cqvj();
            }
        }
    }
}
