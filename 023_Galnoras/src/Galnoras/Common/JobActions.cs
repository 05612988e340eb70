/*
 * Job steps as int bit flags, one bit each from Convert 0x01 to ExportAnnotation 0x4000; None is
 * 0, and Convert | Compare, for example, gives 0x101.
 */
using System;

namespace Galnoras.Common
{
    [Flags]
    public enum JobActions
    {
        None = 0x00,

        Convert = 0x01,

        Combine = 0x02,

        CompressZip = 0x04,

        CompressRar = 0x08,

        Trace = 0x10,

        ConvertBody = 0x20,

        BindData = 0x40,
                
        Print = 0x80,

        Compare = 0x100,

        ImportAnnotations = 0x200,

        Split = 0x400,

        View = 0x800,

        Index = 0x1000,

        NumberLines = 0x2000,

        ExportAnnotation = 0x4000
    }
}
