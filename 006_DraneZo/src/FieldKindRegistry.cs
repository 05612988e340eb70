/*
 * Defines the member table for ElementBase8 objects. Its ElementType is the base type that every
 * TypeBindings class in this set returns. RegisterZbwMembers records the member names and then
 * stores the instance that GetConstant relies on. Create answers member requests by name and hands
 * unknown names to base.Create.
 */
using System;

internal sealed class FieldKindRegistry : FieldCollector2
{
    internal static readonly Type ElementType;
    private static FieldKindRegistry instance;

    static FieldKindRegistry()
    {
        FieldKindRegistry.ElementType = typeof(ElementBase8);
    }

    /// <summary>
    /// Eleven names go through amio and six through amip, of which five are Read and one is
    /// ReadWrite.
    /// </summary>
    public override void RegisterZbwMembers()
    {
        this.amio(StringDecoder2.GetString(1579564389));
        this.amio(StringDecoder2.GetString(1579564410));
        this.amio(StringDecoder2.GetString(1579564293));
        this.amio(StringDecoder2.GetString(1580436579));
        this.amio(StringDecoder2.GetString(1579564313));
        this.amio(StringDecoder2.GetString(1579564328));
        this.amio(StringDecoder2.GetString(1579564338));
        this.amio(StringDecoder2.GetString(1579564480));
        this.amio(StringDecoder2.GetString(1579564526));
        this.amio(StringDecoder2.GetString(1580436507));
        this.amio(StringDecoder2.GetString(1579564540));
        this.amip(StringDecoder2.GetString(1580718051), AccessFlags.Read);
        this.amip(StringDecoder2.GetString(1579564431), AccessFlags.Read);
        this.amip(StringDecoder2.GetString(1579561493), AccessFlags.Read);
        this.amip(StringDecoder2.GetString(1580452495), AccessFlags.Read);
        this.amip(StringDecoder2.GetString(1580722627), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1579564441), AccessFlags.Read);
        // The instance is stored last, so GetConstant works only after this method has run, and a
        // later registration replaces the stored instance.
        FieldKindRegistry.instance = this;
    }

    public override Type GetBoundType()
    {
        return FieldKindRegistry.ElementType;
    }

    protected override Operand Create(string name, Operand operand, Operand[] args)
    {
        ElementBase8 element = (ElementBase8)operand.GetValue();
        // This name is tested before element is used, so it answers even for a null element,
        // giving ekvr of whether element is null.
        if (name.Equals(StringDecoder2.GetString(1579561520)))
        {
            return this.ekvr(element == null);
        }
        // The three names that lead to ekvj() are the same strings as the first three registered
        // through amio.
        if (!(name == StringDecoder2.GetString(1579564389)))
        {
            if (!(name == StringDecoder2.GetString(1579564410)))
            {
                if (!(name == StringDecoder2.GetString(1579564293)))
                {
                    if (name == StringDecoder2.GetString(1579564456))
                    {
                        return this.ekvo(element.GetName5());
                    }
                    if (name == StringDecoder2.GetString(1579564479))
                    {
                        return this.ekvr(element.__n6aeede35ef644a4a7d29f612());
                    }
                    if (!(name == StringDecoder2.GetString(1579564101)))
                    {
                        return base.Create(name, operand, args);
                    }
                    // A missing parent gives ekvj(); otherwise ekvn receives the parent together
                    // with its runtime type rather than ElementBase8.
                    ElementBase8 parent = element.GetParent2();
                    if (parent == null)
                    {
                        return this.ekvj();
                    }
                    return this.ekvn(parent, parent.GetType());
                }
            }
            return this.ekvj();
        }
        return this.ekvj();
    }

    public static Operand GetConstant(string value)
    {
        return FieldKindRegistry.instance.ekvo(value);
    }

    protected override Type GetBaseType()
    {
        return ObjectMemberBinder.crms;
    }
}
