/*
 * COM-visible callback that receives a sender and an ErrorInfo.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Level3)]
internal delegate void ProgressHandler2(object sender, ErrorInfo info);
