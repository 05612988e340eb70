/*
 * COM-visible lookup whose GetElementById is exposed under the script name getElementById and
 * returns a Context.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface IDocumentLookup
{
    [fxe("getElementById")]
    [jwx]
    Context GetElementById(string p0);
}
