/*
 * Describes a property whose values are positive integers, with its name from StringDecoder2 and
 * its initial value from ValueCatalog.Palette.
 */
using System.Runtime.CompilerServices;

internal sealed class IntegerTermDescriptor : ValueParserBase
{
    [SpecialName]
    public override string GetName()
    {
        return StringDecoder2.GetString(1580672231);
    }

    [SpecialName]
    public override ValueKind2 GetUnitKind()
    {
        return ValueKind2.PositiveInteger;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afmf;
    }

    /// <summary>
    /// Type code 13 must carry an integer of at least 1: 3 gives CssLength3(3, 1), while 0 throws.
    /// Code 66 goes to CssValue2.ParseValue, and any other code throws InvalidValue.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        switch (value.GetInt16())
        {
        case 13:
        {
            int number = value.GetInt32();
            bool flag = number < 1;
            if (flag)
            {
                throw CharUtils.DuplicateName(GetName());
            }
            return new CssLength3(number, 1);
        }
        case 66:
            return CssValue2.ParseValue(value);
        }
        throw CharUtils.InvalidValue(value.GetInt16());
    }
}
