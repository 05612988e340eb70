/*
 * ValueField starts with key "_notfound_" and both flags false. The override sets eqwe to that
 * key, or to the field name when referencePattern contains the name wrapped in the decoded
 * delimiter.
 */
using System;
using System.IO.Compression;

internal sealed class ValueField : ModelBase
{
    private string referencePattern = ".[*].";

    public ValueField(string name, ReportElement field)
    {
        eqwd = name;
        target = field;
        isActive = false;
        key = "_notfound_";
        isEnabled = false;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        if (UtilityHelpers.Contains(referencePattern, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
        {
            eqwe = eqwd;
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement f)
    {

    }
}
