/*
 * An action whose Execute hands a new fmx to the stream twice, first as is and then converted to
 * MatrixSurrogate, and always returns true.
 */
using System;

#nullable enable
[Serializable]
internal sealed class DescribedAction : evq
{
    public override string Describe()
    {
        return StringTable.cpps(-1036950059);
    }

    public override bool Execute(ValueStream stream)
    {
        fmx item = new fmx();
        stream.__nba6c476ee2190432e38f86f5(item);
        stream.__nb9b892c492f20249aad5352f((MatrixSurrogate)item);
        return true;
    }
}
