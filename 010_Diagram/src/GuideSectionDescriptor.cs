/*
 * A LabeledIntToken descriptor built like the foreign section one, but with constant 3 and its own
 * label and code. It reports type code 122.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class GuideSectionDescriptor : LabeledIntToken {

    public GuideSectionDescriptor() : base(3, StringTable.GetString2(-231418491), 1073741989) {
    }

    protected override byte TypeCode() {
        return 122;
    }
}
