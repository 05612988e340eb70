/*
 * Holds fixed Guid values as static readonly fields named after file and object kinds, so other
 * code can compare identifiers against ready-made Guid instances instead of parsing strings each
 * time.
 */
using System;

namespace Aspose.Cells
{
    internal class GuidConstants
    {
        /// <summary>
        /// Sound, Unknown and BMP differ only in their first group, and Ppt and Slide differ in one
        /// digit, so lookups need whole Guid equality rather than a comparison of any part.
        /// </summary>
        internal static readonly Guid Sound = new Guid("0003000d-0000-0000-c000-000000000046");

        internal static readonly Guid Unknown = new Guid("0003000c-0000-0000-c000-000000000046");

        internal static readonly Guid Pptx = new Guid("cf4f55f4-8f87-4d47-80bb-5808164bb3f8");

        internal static readonly Guid Pptm = new Guid("dc020317-e6e2-4a62-b9fa-b3efe16626f4");

        internal static readonly Guid Docx = new Guid("f4754c9b-64f5-4b40-8af4-679732ac0607");

        internal static readonly Guid Docm = new Guid("18a06b6b-2f3f-4e2b-a611-52be631b2d22");

        internal static readonly Guid Dotx = new Guid("912abc52-36e2-4714-8e62-a8b73ca5e390");

        internal static readonly Guid Dotm = new Guid("8a624388-aa27-43e0-89f8-2a12bff7bccd");

        internal static readonly Guid Pdf = new Guid("b801ca65-a1fc-11d0-85ad-444553540000");

        internal static readonly Guid BMP = new Guid("0003000a-0000-0000-c000-000000000046");

        internal static readonly Guid VSD = new Guid("00021a14-0000-0000-c000-000000000046");

        internal static readonly Guid Doc = new Guid("00020906-0000-0000-c000-000000000046");

        internal static readonly Guid MapiMessage = new Guid("00020d09-0000-0000-c000-000000000046");

        internal static readonly Guid Ppt = new Guid("64818d10-4f9b-11cf-86ea-00aa00b929e8");

        internal static readonly Guid Slide = new Guid("64818d11-4f9b-11cf-86ea-00aa00b929e8");

        internal static readonly Guid Spreadsheet = new Guid("00020820-0000-0000-c000-000000000046");
    }
}
