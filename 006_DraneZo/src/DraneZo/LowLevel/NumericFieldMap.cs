/*
 * Lets scripts read and write a FieldHost's numeric value, its display text and its export text
 * through named calls. GetFieldValue dispatches on name length and then on the first character,
 * pairing a reading branch ('g') with a writing branch ('s') for each length. Length 13 handles
 * the raw number, 7 the display text, 11 the export text, and 9 the number as an invariant-culture
 * string. The writing branches update the field and then return whatever the base GetFieldValue
 * gives for the same arguments. Unknown or null names raise a ProxyException.
 */
using System;
using System.Globalization;
using System.Linq;
namespace DraneZo.LowLevel
{
    internal sealed partial class NumericFieldMap : AccessorBase
    {
        static NumericFieldMap() => hostType = typeof(FieldHost);
        /// <summary>
        /// Four read-write properties are registered; two of the keys are shared with
        /// ButtonFieldMap and ListBoxFieldMap.
        /// </summary>
        public override void RegisterFields() { RegisterProperty(StringTable.Get(620724619), BindingKind.ReadWrite); RegisterProperty(StringTable.Get(619431210), BindingKind.ReadWrite); RegisterProperty(StringTable.Get(618910524), BindingKind.ReadWrite); RegisterProperty(StringTable.Get(619642690), BindingKind.ReadWrite); }
        public override global::System.Type HostType() => hostType;
        protected override global::System.Type FieldType() => ObjectPrototype2.ObjectType;
        protected override Attribute GetFieldValue(string name, Attribute target, Attribute[] args)
        {
            // The target may yield no FieldHost; the two numeric readers test for that before
            // touching the field.
            FieldHost field = (FieldHost)target.GetTarget();
            if (name != null)
            {
                switch (name.Length)
                {
                    case 13:
                        switch (name[0])
                        {
                            case 'g':
                                {
                                    if (StringTable.Get(620724635) == name)
                                    {
                                        // A missing field gives a null result rather than an
                                        // exception.
                                        if (field == null)
                                            return NullResult();
                                        // A field that holds no value also gives a null result.
                                        float? value = field.GetValue();
                                        if (!value.HasValue)
                                            return NullResult();
                                        // The float is handed straight to NumberResult, so a
                                        // stored 2.5 comes back as the number 2.5.
                                        return NumberResult(value.Value);
                                    }
                                    break;
                                }
                            case 's':
                                {
                                    if (StringTable.Get(620724591) == name)
                                    {
                                        // The argument's number is narrowed to float, so
                                        // single-precision limits apply: for example, 16777217 is
                                        // stored as 16777216.
                                        field.SetValue(new float?((float)args[0].ToNumber()));
                                        // Once the field is updated, the result comes from the
                                        // base implementation called with the same name, target
                                        // and arguments.
                                        return base.GetFieldValue(name, target, args);
                                    }
                                    break;
                                }
                        }
                        break;

                    case 7:
                        switch (name[0])
                        {
                            case 'g':
                                {
                                    if (StringTable.Get(620724595) == name)
                                        return StringResult(field.GetDisplayText());
                                    break;
                                }
                            case 's':
                                {
                                    if (StringTable.Get(620724545) == name)
                                    {
                                        // The first argument is converted to a string before it is
                                        // stored, so a number such as 3 is stored as its string
                                        // form.
                                        field.SetDisplayText(args[0].ToString());
                                        return base.GetFieldValue(name, target, args);
                                    }
                                    break;
                                }
                        }
                        break;

                    case 11:
                        switch (name[0])
                        {
                            case 'g':
                                {
                                    if (StringTable.Get(620724575) == name)
                                        return StringResult(field.GetExportText());
                                    break;
                                }
                            case 's':
                                {
                                    if (StringTable.Get(620724513) == name)
                                    {
                                        field.SetExportText(args[0].ToString());
                                        return base.GetFieldValue(name, target, args);
                                    }
                                    break;
                                }
                        }
                        break;

                    case 9:
                        switch (name[0])
                        {
                            case 'g':
                                {
                                    if (StringTable.Get(619063176) == name)
                                    {
                                        if (field == null)
                                            return NullResult();
                                        float? value = field.GetValue();
                                        if (!value.HasValue)
                                            return NullResult();
                                        // The invariant culture keeps the decimal separator a dot,
                                        // so 1.5 gives "1.5" even where the current culture would
                                        // write "1,5".
                                        return StringResult(value.Value.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                    break;
                                }
                            case 's':
                                {
                                    if (StringTable.Get(619063192) == name)
                                    {
                                        // NumberStyles.Any with the invariant culture accepts
                                        // input such as "1,234.5", which becomes 1234.5, or "(5)",
                                        // which becomes -5. Text that cannot be parsed makes
                                        // float.Parse throw, and the field then keeps its old
                                        // value.
                                        field.SetValue(new float?(float.Parse(args[0].ToString(), NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture)));
                                        return base.GetFieldValue(name, target, args);
                                    }
                                    break;
                                }
                        }
                        break;
                }
            }

            // Every branch that does not return breaks out to here, so a same-length name with an
            // unmatched character or string also ends in this exception.
            throw new ProxyException(StringTable.Get(620724531));
        }
    }
}
