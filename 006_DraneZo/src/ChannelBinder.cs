/*
 * Builds one ContextualMatcher child for each entry of dxex.gmri(), in the same order. Every entry
 * must report id 2 and be a RecordEntry2; otherwise the build stops with a BindingException or a
 * Table2 exception whose message includes dxex.gmrf().
 */
using System.Text;

internal sealed class ChannelBinder : FlagSettingRule
{
    protected override void EnsureChildren()
    {
        RecordEntry2 record = default;
        // The array is allocated before any entry is checked, so a throw leaves children partly
        // filled.
        children = new ITokenReader[dxex.gmri().Count];
        for (int index = 0; index < dxex.gmri().Count; index++)
        {
            if (dxex.gmri()
                    [index]
                    .GetId() == 2)
            {
                RecordEntry2 candidate = dxex.gmri()[index] as RecordEntry2;
                record = candidate;
                if (record == null)
                {
                    throw
                        new BindingException(string.Format(StringDecoder2.GetString(1580479960)
                                    , dxex.gmrf()));
                }

                children[index] =
                    new ContextualMatcher(record, dxex);
            }
            else
            {
                throw new Table2(string.Format(StringDecoder2.GetString(1580479884)
                            , dxex.gmrf()
                            , dxex.gmri()[index].GetId()));
            }
        }
    }
}
