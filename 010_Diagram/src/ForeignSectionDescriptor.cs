/*
 * A fixed descriptor: a LabeledIntToken built from the constant 2, a string-table label and a
 * fixed integer code.
 */
using Aspose.Diagram;
using Aspose.Diagram.Rendering;
using System.Runtime.CompilerServices;
internal sealed class ForeignSectionDescriptor : LabeledIntToken {

    public ForeignSectionDescriptor() : base(2, StringTable.GetString2(-231465917), 1073742091) {
    }
}
