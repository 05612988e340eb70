/*
 * Handler whose validation always reports an empty-result error on the evaluation stack. It also
 * exposes a name from the string table.
 */
using System;
using System.Linq;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

[Serializable]
internal sealed class NullResultHandler : TimestampProvider
{
    public override string GetHandlerName()
    {
        return StringTable5.Lookup(-845028162);
    }
    public override bool Validate(EvalStack a)
    {
        DocumentItem.ReportError(a, new EmptyResultMarker());
        // The error report is followed by true, the same value other handlers return after
        // reporting.
        return true;
    }
}
