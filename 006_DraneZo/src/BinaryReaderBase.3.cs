/*
 * Abstract COM-visible contract that reads a requested count of bytes from a source.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccessAttribute(JsExposureKind.IE10)]
internal abstract class BinaryReaderBase {
	public abstract Byte[] ReadBytes(hg source, UInt32 count);
}
