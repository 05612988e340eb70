/*
 * Handler for progress notifications that takes the sender and a ksy argument, and is visible to
 * COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.All)]
internal delegate void ProgressCallback(object sender, ksy args);
