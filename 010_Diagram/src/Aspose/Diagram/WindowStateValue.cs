/*
 * Window state flags: low bits 1 to 1024 hold the docked, Doubleing and anchor members, while
 * Active, Restored, Minimized and Maximized use bits 2^26, 2^28, 2^29 and 2^30; 512 is unnamed.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum WindowStateValue {
        Restored = 268435456,
        Maximized = 1073741824,
        Minimized = 536870912,
        DockedLeft = 1,
        DockedTop = 2,
        DockedRight = 4,
        DockedBottom = 8,
        Doubleing = 16,
        AnchorLeft = 32,
        AnchorTop = 64,
        AnchorRight = 128,
        AnchorBottom = 256,
        AnchorMerged = 1024,
        Active = 67108864,
        Undefined = int.MinValue,
    }
}
