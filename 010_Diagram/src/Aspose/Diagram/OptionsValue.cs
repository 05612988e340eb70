/*
 * Single-bit flags declared out of numeric order; for example NoExternalDataUI | NoRefreshUI is 3.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum OptionsValue {
        NoExternalDataUI = 1,
        NoAdvConfig = 4,
        NoRefreshUI = 2,
        NoLinkOnPaste = 16,
        DelayQuery = 8,
        Undefined = int.MinValue,
    }
}
