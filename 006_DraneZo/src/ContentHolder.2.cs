/*
 * COM-visible interface exposing a single read-only nxi Content property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[pmt((kar)1)]
internal interface ContentHolder
{
	nxi Content { get; }
}
