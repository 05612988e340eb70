/*
 * Holds one float size. The size is parsed from the inner part of a string, written to a render
 * context and formatted back through a looked-up template.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Concurrent;
using System.Linq;

internal sealed class SizeValue : OperandBase2 {
	private float size;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey() {
		return StringTable5.Lookup(-844201241);
	}

	public float GetSize() {
		return size;
	}

	public void SetSize(float a) {
		size = a;
	}

	public override int Parse(string a) {
		__n6e0be28875c89128c361c521(a);
		// Drops the first two characters and the last one, so a 7-character input parses its
		// characters 2 to 5; input shorter than 3 characters makes Substring throw.
		size = float.Parse(a.Substring(2, a.Length - 1 - 2), ValueBase3.bmmv);
		return 0;
	}

	public override void Write(RenderContext2 a) {
		// Sizes outside 0.1 to 576 skip this call, and the call below runs either way.
		if (size >= 0.1f && size <= 576f) {
			a.__n6cd3a20b99d8b1e976480efa().__naf0dcb558f85b1d0261733a3(size, __n3f0a704f0ec5a36df3912f20());
		}

		a.__nf2e8bc8d7fa575ad476d7c3c(__n3f0a704f0ec5a36df3912f20());
	}

	public override string ToString() {
		string text = __n7504658cfab83d4f65d4ef0a(size, ValueBase3.bmmt);
		string result = ValueBase3.bmms + StringTable5.Lookup(-844201235).Replace(StringTable5.Lookup(-844751025), text);
		return __n84bb310bac4452fc0737d071(result);
	}
}
