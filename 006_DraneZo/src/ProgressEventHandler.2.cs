/*
 * COM-visible delegate taking an object and a ctn.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[pmt((kar)3)]
internal delegate void ProgressEventHandler(object p0, ctn p1);
