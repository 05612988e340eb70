/*
 * Binds four read-write names on TextValue3 objects, whose base type is
 * FieldKindRegistry.ElementType. Create maps get-style and set-style names onto the object's
 * stored value, text and owner value. Getters wrap the result with ekvo, and setters write args[0]
 * as a string and then defer to base.Create. Names of length 9 and 13 both reach GetText and
 * SetText. Any name that does not match, including null, ends in a ScriptException.
 */
using System;

internal sealed class IcqTypeBindings : FieldCollector2
{
    private static readonly Type boundType;

    static IcqTypeBindings()
    {
        IcqTypeBindings.boundType = typeof(TextValue3);
    }

    /// <summary>
    /// The second and third names are the same pair that every TypeBindings class in this set
    /// registers alongside its own names.
    /// </summary>
    public override void RegisterIcqProperties()
    {
        this.amip(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580704460), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return IcqTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }

    protected override Operand Create(string name, Operand operand, Operand[] args)
    {
        TextValue3 textValue = (TextValue3)operand.GetValue();
        if (name != null)
        {
            // The switches on length and first character only choose which single string
            // comparison runs; the name must still equal that string. For example, a 7-character
            // name starting with 'g' is compared only to GetString(1579561112), and on a mismatch
            // both breaks lead to the throw.
            switch (name.Length)
            {
                case 7:
                    switch (name[0])
                    {
                        case 'g':
                            if (!(name == StringDecoder2.GetString(1579561112)))
                            {
                                break;
                            }
                            return this.ekvo(textValue.GetStoredValue());
                        case 's':
                            if (!(name == StringDecoder2.GetString(1579561134)))
                            {
                                break;
                            }
                            // Setters read args[0], so they need at least one argument. The value
                            // is stored as its ToString text, and the returned operand comes from
                            // base.Create.
                            textValue.SetStoredValue(args[0].ToString());
                            return base.Create(name, operand, args);
                    }
                    break;
                case 9:
                    switch (name[0])
                    {
                        case 'g':
                            if (!(name == StringDecoder2.GetString(1581204329)))
                            {
                                break;
                            }
                            return this.ekvo(textValue.GetText());
                        case 's':
                            if (!(name == StringDecoder2.GetString(1581204345)))
                            {
                                break;
                            }
                            textValue.SetText(args[0].ToString());
                            return base.Create(name, operand, args);
                    }
                    break;
                case 11:
                    switch (name[0])
                    {
                        case 'g':
                            if (!(name == StringDecoder2.GetString(1579561148)))
                            {
                                break;
                            }
                            return this.ekvo(textValue.GetOwnerValue());
                        case 's':
                            if (!(name == StringDecoder2.GetString(1579561806)))
                            {
                                break;
                            }
                            textValue.SetOwnerValue(args[0].ToString());
                            return base.Create(name, operand, args);
                    }
                    break;
                case 13:
                    switch (name[0])
                    {
                        case 'g':
                            if (!(name == StringDecoder2.GetString(1579561184)))
                            {
                                break;
                            }
                            // This pair reads and writes the same text as the 9-character pair
                            // above.
                            return this.ekvo(textValue.GetText());
                        case 's':
                            if (!(name == StringDecoder2.GetString(1579561100)))
                            {
                                break;
                            }
                            textValue.SetText(args[0].ToString());
                            return base.Create(name, operand, args);
                    }
                    break;
            }
        }
        // Reached by a null name, by lengths other than 7, 9, 11 and 13, and by any failed
        // comparison.
        throw new ScriptException(StringDecoder2.GetString(1579561816));
    }
}
