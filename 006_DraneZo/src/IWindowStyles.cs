/*
 * COM-visible jwb extension whose two overloads both map to the script name getComputedStyle, one
 * of them taking an extra string.
 */
using System.Runtime.InteropServices;

[ComVisible(true), utq, jnt, fjm(bhs.All)]
interface IWindowStyles : jwb
{

    [rrz("getComputedStyle")]
    wbw GetComputedStyle(dyg p0);

    [rrz("getComputedStyle")]
    wbw GetComputedStyle(dyg p0, string p1);
}
