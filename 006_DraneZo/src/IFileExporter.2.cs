/*
 * COM-visible contract that exports an IOutlineTree into a wrj result.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Level1)]
internal interface IFileExporter
{
    wrj Export(IOutlineTree tree);
}
