/*
 * Attaches one byte tag to a class, struct, method, interface or delegate; it may appear once per
 * target and derived types do not inherit it.
 */
using System;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
[MarkerAttribute2]
internal sealed class ValueTagAttribute : Attribute
{
	public ValueTagAttribute(byte tag)
	{
		this.Tag = tag;
	}

	public readonly byte Tag;
}
