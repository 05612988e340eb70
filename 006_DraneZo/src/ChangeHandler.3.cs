/*
 * Declares a COM-visible callback that receives a sender and a ChangeInfo.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal delegate void ChangeHandler(object sender, ChangeInfo change);
