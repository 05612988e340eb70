/*
 * Names the scope of a copy: workbook, worksheet, range or combine.
 */
using System;

namespace Aspose.Cells {
    internal enum CopyType {
        Workbook,
        Worksheet,
        Range,
        Combine,
    }
}
