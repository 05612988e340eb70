using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface ITextDumper
{
    /// <summary>
    /// Output goes to a TextWriter that the caller supplies.
    /// </summary>
    void WriteTo(TextWriter writer);
}
