/*
 * Looks up a CodeEntry by id through a COM-visible DOM method exposed to scripts as
 * getElementById.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.Public)]
internal interface IElementLookup
{
    [DomName("getElementById")]
    [ScriptMember]
    CodeEntry GetElementById(string id);
}
