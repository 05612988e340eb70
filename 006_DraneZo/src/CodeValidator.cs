/*
 * A binary record that reads successfully only when bral().gnxs() is 535. The header kind is 535
 * when brah() and braj() are both non-null, and 534 otherwise. The header size is 50 for code 534
 * and 66 for any other code. The body must match a ConfigBuilder filled with 0, 534, 535 and
 * 61467.
 */
using System;
using System.IO;

internal sealed class CodeValidator : BinaryRecord5
{
    protected override bool ReadHeader()
    {
        return bral().gnxs() == 535;
    }

    public static ConfigBuilder BuildSupportedCodes()
    {
        ConfigBuilder builder = new ConfigBuilder();
        builder.dklr(0);
        builder.dklk(534);
        builder.dklk(535);
        builder.dklq(61467);
        return builder;
    }

    protected override ConfigBuilder CreateHeader()
    {
        return BuildSupportedCodes();
    }

    protected override short GetHeaderKind()
    {
        if (brah() == null)
        {
            return (short)534;
        }

        return braj() != null ? (short)535 : (short)534;
    }

    protected override int GetHeaderSize()
    {
        return bral().gnxs() != 534 ? 66 : 50;
    }

    protected override void ReadBody(BinaryReader reader)
    {
        // A fresh builder comes from BuildSupportedCodes on each call, and the reader is rejected
        // with FormatException when dkls refuses it.
        if (!ConfigBuilder.dkls(CreateHeader(), reader))
        {
            throw new FormatException(StringTable5.Lookup(-843759261));
        }
    }
}
