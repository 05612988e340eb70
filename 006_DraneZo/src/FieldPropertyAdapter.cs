/*
 * Exposes form field objects to script code by name. RegisterProperties declares which names are
 * readable, writable or removed, ComponentType ties the adapter to DraneZo.Forms.Field, and Create
 * performs each call. Create casts the target operand to a Field, picks a handler from the
 * requested name, and either reads field state into an Operand or writes the arguments into the
 * field. The two formatter instances created per adapter are used only by the percent and number
 * cases. Every path that returns no value, including every setter, ends in GetEmptyValue.
 */
using System;

internal class FieldPropertyAdapter : RegistryComponent {
    /// <summary>
    /// Set once by the static constructor and returned by ComponentType, so every instance reports
    /// the same type.
    /// </summary>
    private static readonly System.Type fieldType;
    private readonly NumberFormatter3 numberFormatter;
    private readonly FormatHelper percentFormatter;

    public FieldPropertyAdapter() {
        numberFormatter = new NumberFormatter3();
        percentFormatter = new FormatHelper();
    }

    static FieldPropertyAdapter() {
        fieldType = typeof(DraneZo.Forms.Field);
    }

    public override void RegisterProperties() {
        // Each Set gives one name the listed access and each Remove drops one. The values passed
        // to Remove are the same ones Create matches for its number, percent, date, child-list and
        // checkbox cases, so Create keeps handlers for names that are removed here.
        Set(StringDecoder2.DecodeString(1580704460), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1581206688), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1581206705), AccessFlags.Write);
        Set(StringDecoder2.DecodeString(1580383467), AccessFlags.Write);
        Set(StringDecoder2.DecodeString(1580726235), AccessFlags.Write);
        Remove(StringDecoder2.DecodeString(1581207361));
        Remove(StringDecoder2.DecodeString(1581207407));
        Remove(StringDecoder2.DecodeString(1581207412));
        Remove(StringDecoder2.DecodeString(1581207298));
        Set(StringDecoder2.DecodeString(1580461781), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1581207315), AccessFlags.ReadWrite);
        Set(StringDecoder2.DecodeString(1581207331), AccessFlags.ReadWrite);
        Remove(StringDecoder2.DecodeString(1581207347));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ComponentType() {
        return fieldType;
    }

    protected override Operand Create(string name, Operand target, Operand[] args) {
        // The cast runs before the name is checked, so a target whose value is not a Field throws
        // InvalidCastException even for unknown or null names.
        DraneZo.Forms.Field field = (DraneZo.Forms.Field)target.GetValue();
        if (name != null) {
            // Dispatch narrows in three steps: by name length, then by one character, then by
            // exact string comparison. The character is index 0, except index 2 for length 15 and
            // index 4 for length 13. A new name must go under its length and that character. A
            // name that passes the first two tests but fails the string compare breaks out to the
            // empty value.
            switch (name.Length) {
                case 16:
                    switch (name[0]) {
                        case 'g':
                            if (name == StringDecoder2.DecodeString(1581207516)) {
                                // The token is returned only when heam() has the key and its
                                // entry's GetEpg() is non-null; otherwise control breaks to the
                                // empty value.
                                if (field.heam().__n85f42c72184f5789bbd55058(StringDecoder2.DecodeString(1581196543)) && field.heam()[StringDecoder2.DecodeString(1581196543)].GetEpg() != null)
                                    return ResolveByName(field.heam()[StringDecoder2.DecodeString(1581196543)].GetEpg().ReadToken());
                            }
                            break;
                        case 's':
                            if (name == StringDecoder2.DecodeString(1581207525)) {
                                // Writes under the same key that the matching 'g' case looks up.
                                // The first argument's text is wrapped in an EncodedText2 bound to
                                // heal().
                                field.heam().__n885732ca1f6f240a23f73279(StringDecoder2.DecodeString(1581196543), (IStreamObject)new EncodedText2((DocumentContext)field.heal(), args[0].ToString()));
                            }
                            break;
                        case 'A':
                            if (name == StringDecoder2.DecodeString(1581207407)) {
                                bool prepend = false;
                                // The third argument is optional. With two arguments prepend stays
                                // false; with three it is true only when the argument's text
                                // matches the compared string exactly, case included.
                                if (args.Length >= 3) {
                                    prepend = args[2].ToString() == StringDecoder2.DecodeString(1580669102);
                                }

                                string percent = percentFormatter.ezfj(args[0].AsInt(), args[1].AsInt(), prepend, FormFieldValueReader.GetFieldValue(field));
                                return ResolveByName(percent);
                            }
                            break;
                    }
                    break;
                case 15:
                    switch (name[2]) {
                        case 'N':
                            if (name == StringDecoder2.DecodeString(1581207361)) {
                                // Indexes up to args[5], so a call needs at least six arguments or
                                // indexing throws IndexOutOfRangeException. The final flag is true
                                // only on an exact, case-sensitive match.
                                string number = numberFormatter.FormatNumber(args[0].AsInt(), args[1].AsInt(), args[2].AsInt(), args[4].ToString(), args[5].ToString() == StringDecoder2.DecodeString(1580669102), FormFieldValueReader.GetFieldValue(field));
                                return ResolveByName(number);
                            }
                            break;
                        case 'D':
                            if (name == StringDecoder2.DecodeString(1581207412)) {
                                string template = args[0].ToString();
                                // The field's current value is passed to
                                // DateFormatter.ApplyTemplate with the first argument as the
                                // template, and the result is returned through ResolveByName.
                                string value = FormFieldValueReader.GetFieldValue(field);
                                string formatted = DateFormatter.ApplyTemplate(template, value);
                                return ResolveByName(formatted);
                            }
                            break;
                    }
                    break;
                case 9:
                    switch (name[0]) {
                        case 'g':
                            if (name == StringDecoder2.DecodeString(1581204329)) {
                                string value = FormFieldValueReader.GetFieldValue(field);
                                // A missing value becomes an empty string, a numeric one a double,
                                // and anything else is returned as text. NumberStyles.Number with
                                // the invariant culture accepts group separators and a decimal
                                // point, so "1,234.5" yields 1234.5 while "abc" stays text.
                                if (value == null)
                                    return ResolveByName(string.Empty);
                                double number = 0d;
                                if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
                                    return ResolveDouble(number);
                                return ResolveByName(value);
                            }
                            break;
                        case 's':
                            if (name == StringDecoder2.DecodeString(1581204345)) {
                                // When the first argument's kind equals the compared string, the
                                // value is cleared to empty; otherwise the argument's text is
                                // stored.
                                field.Value = args[0].GetKind() == StringDecoder2.DecodeString(1580452586) ? string.Empty : args[0].ToString();
                            }
                            break;
                    }
                    break;
                case 12:
                    switch (name[0]) {
                        case 'g':
                            if (name == StringDecoder2.DecodeString(1581207538)) {
                                return ResolveDouble(field.DefaultAppearance.FontSize);
                            }
                            break;
                        case 's':
                            if (name == StringDecoder2.DecodeString(1581207455)) {
                                // The size is stored before __n4cf802d6c65eef79599fc4a4 runs, so
                                // that call sees the new size.
                                field.DefaultAppearance.FontSize = args[0].AsDouble();
                                field.__n4cf802d6c65eef79599fc4a4();
                            }
                            break;
                        case 'i':
                            if (name == StringDecoder2.DecodeString(1581207347)) {
                                // Only checkbox fields report Exportable as a boolean; every other
                                // field kind gets the empty value.
                                if (field is DraneZo.Forms.CheckboxField)
                                    return ResolveBool(field.Exportable);
                                return GetEmptyValue();
                            }
                            break;
                    }
                    break;
                case 13:
                    switch (name[4]) {
                        case 'a':
                            if (name == StringDecoder2.DecodeString(1581207464)) {
                                // Three alignment strings are recognised by exact, case-sensitive
                                // comparison, and any other text leaves HorizontalAlignment
                                // unchanged. The inner breaks leave the character switch as soon
                                // as a match is applied.
                                string alignment = args[0].ToString();
                                if (alignment == StringDecoder2.DecodeString(1580718322)) {
                                    field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
                                    break;
                                }

                                if (alignment == StringDecoder2.DecodeString(1580725851)) {
                                    field.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
                                    break;
                                }

                                if (alignment == StringDecoder2.DecodeString(1580719903)) {
                                    field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
                                }
                            }
                            else if (name == StringDecoder2.DecodeString(1581207476)) {
                                // This name shares the character 'a' at index 4 with the alignment
                                // name, which is why both sit in one case as an else-if.
                                field.ReadOnly = args[0].IsTruthy();
                            }
                            break;
                        case 'f':
                            if (name == StringDecoder2.DecodeString(1581207104)) {
                                // ToArgb packs alpha, red, green and blue into a signed int, so
                                // opaque red comes back as -65536.
                                return ResolveDouble(field.Characteristics.Background.ToArgb());
                            }
                            else if (name == StringDecoder2.DecodeString(1581207148)) {
                                // The double goes through long before int, so values above
                                // int.MaxValue keep their low 32 bits. For example, 4278190335
                                // (0xFF0000FF) becomes -16776961, which gives A=255, R=0, G=0,
                                // B=255. A zero alpha also sets Hidden, and the color is still
                                // stored with A left at 0.
                                System.Drawing.Color background = System.Drawing.Color.FromArgb(unchecked((int)(long)args[0].AsDouble()));
                                if (background.A == 0) {
                                    field.Flags |= DraneZo.Annotations.AnnotationFlags.Hidden;
                                }

                                field.Characteristics.Background = System.Drawing.Color.FromArgb((int)background.A, (int)background.R, (int)background.G, (int)background.B);
                            }
                            break;
                        case 't':
                            if (name == StringDecoder2.DecodeString(1581207160)) {
                                // ToRgb is applied before packing, so the result has the same
                                // signed ARGB int form as the background getter.
                                return ResolveDouble(field.Color.ToRgb().ToArgb());
                            }
                            else if (name == StringDecoder2.DecodeString(1581207044)) {
                                // Uses the same conversion as the background setter. A zero alpha
                                // adds Hidden but never removes it, so setting an opaque color
                                // afterwards leaves the field hidden.
                                System.Drawing.Color textColor = System.Drawing.Color.FromArgb(unchecked((int)(long)args[0].AsDouble()));
                                if (textColor.A == 0) {
                                    field.Flags |= DraneZo.Annotations.AnnotationFlags.Hidden;
                                }

                                field.Color = DraneZo.Color.FromArgb((int)textColor.A, (int)textColor.R, (int)textColor.G, (int)textColor.B);
                            }
                            break;
                    }
                    break;
                case 8:
                    if (name == StringDecoder2.DecodeString(1581207298)) {
                        // The array is sized from Count and filled in enumeration order. Each
                        // child is converted with its own runtime type rather than the declared
                        // Field type.
                        Operand[] children = new Operand[field.Count];
                        int index = 0;
                        foreach (DraneZo.Forms.Field child in field) {
                            children[index++] = ConvertValue(child, child.GetType());
                        }

                        return ResolveArray(children);
                    }
                    break;
                case 11:
                    if (name == StringDecoder2.DecodeString(1581207056)) {
                        // The argument is truncated to an integer; values other than 1 to 4 change
                        // nothing. 1 clears the hidden and no-view flags and restores print.
                        switch ((int)args[0].AsDouble()) {
                            // Flags accumulate across calls. Setting 2 and then 3 leaves both
                            // Hidden and NoView on until 1 clears them; 4 only removes Print, and
                            // 1 is the only case that adds it back.
                            case 2:
                                field.Flags |= DraneZo.Annotations.AnnotationFlags.Hidden;
                                break;
                            case 4:
                                field.Flags &= ~DraneZo.Annotations.AnnotationFlags.Print;
                                break;
                            case 3:
                                field.Flags |= DraneZo.Annotations.AnnotationFlags.NoView;
                                break;
                            case 1:
                                field.Flags &= ~(DraneZo.Annotations.AnnotationFlags.Hidden | DraneZo.Annotations.AnnotationFlags.NoView);
                                field.Flags |= DraneZo.Annotations.AnnotationFlags.Print;
                                break;
                            default: 
                                break;
                        }
                    }
                    break;
            }
        }

        // Reached by null or unmatched names, by getters whose precondition fails, and after every
        // setter.
        return GetEmptyValue();
    }
}
