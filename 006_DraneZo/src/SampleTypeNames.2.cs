/*
 * Maps the four sample types UBYTE, SBYTE, UINT16 and SINT16 to names from the string table. Any
 * other value throws NotSupportedException with the type's name appended.
 */
using System;

internal sealed class SampleTypeNames
{
    public static string GetName(SampleType type)
    {
        switch (type)
        {
            case SampleType.UBYTE:
            {
                return StringTable.aeqn(-567136663);
            }

            case SampleType.SBYTE:
            {
                return StringTable.aeqn(-567136293);
            }

            case SampleType.UINT16:
            {
                return StringTable.aeqn(-567136594);
            }

            case SampleType.SINT16:
            {
                return StringTable.aeqn(-567136273);
            }

            default:
            {
                // For a value outside the enum's named members, ToString gives its number, so the
                // message still shows which value was passed.
                throw new System.NotSupportedException(StringTable.aeqn(-567094955) + type.ToString());
            }
        }
    }
};
