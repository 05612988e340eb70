/*
 * Marks an enum with a text label; AllowMultiple lets one enum carry several labels.
 */
using System.Diagnostics;

namespace Aspose.Cells
{
    [System.AttributeUsage(System.AttributeTargets.Enum, Inherited = true, AllowMultiple = true)]
    internal sealed class EnumLabelAttribute: System.Attribute
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly string Label;

        public EnumLabelAttribute(string label)
        {
            Label = label;
        }
    }
}
