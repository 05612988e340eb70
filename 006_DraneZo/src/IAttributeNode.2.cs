/*
 * COM-visible interface whose one read-only property, tagged with the script name "ownerElement",
 * returns a dyg.
 */
using System.Runtime.InteropServices;

[ComVisible(true), utq, jnt, fjm(bhs.All)]
interface IAttributeNode
{

    [rrz("ownerElement")]
    dyg OwnerElement { get; }
}
