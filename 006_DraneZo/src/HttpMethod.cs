/*
 * Represents a method name as an immutable text value, upper-cased when constructed. Four shared
 * instances are built once from StringDecoder2 lookups and handed out by the getters. The string
 * cast makes new instances. Because equality is by value and ignores case, a cast instance
 * compares equal to a shared one whose text matches.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal sealed class HttpMethod : System.IEquatable<HttpMethod>
{
	private readonly string value;

	public HttpMethod(string name)
	{
		// Upper-casing here keeps GetHashCode, which hashes case-sensitively, in step with the
		// case-insensitive Equals: "get" and "GET" both store "GET". A null name throws
		// NullReferenceException.
		this.value = name.ToUpper();
	}

	private static readonly HttpMethod primary = new HttpMethod(StringDecoder2.GetString(1580590655));
	private static readonly HttpMethod secondary = new HttpMethod(StringDecoder2.GetString(1580590629));
	private static readonly HttpMethod tertiary = new HttpMethod(StringDecoder2.GetString(1580270106));
	private static readonly HttpMethod quaternary = new HttpMethod(StringDecoder2.GetString(1580270127));

	public static HttpMethod GetPrimary()
	{
		return HttpMethod.primary;
	}

	public static HttpMethod GetSecondary()
	{
		return HttpMethod.secondary;
	}

	public static HttpMethod GetTertiary()
	{
		return HttpMethod.tertiary;
	}

	public static HttpMethod GetQuaternary()
	{
		return HttpMethod.quaternary;
	}

	internal string GetStoredValue()
	{
		return this.value;
	}

	public static bool operator ==(HttpMethod left, HttpMethod right)
	{
		// The reference check also returns true when both operands are null. Equals relies on this
		// when it tests other == null.
		if ((object)left == (object)right) return true;

		var leftObject = left as object;
		var rightObject = right as object;

		// Reaching here means exactly one side is null, so the pair is unequal.
		if (leftObject == null) return false;
		if (rightObject == null) return false;

		return left.Equals(right);
	}

	public static bool operator !=(HttpMethod left, HttpMethod right)
	{
		return !(left == right);
	}

	public static explicit operator HttpMethod(string name)
	{
		return new HttpMethod(name);
	}

	public bool Equals(HttpMethod other)
	{
		if (other == null) return false;

		if ((object)other == (object)this) return true;

		if ((object)this.value == (object)other.value) return true;
		return System.String.Equals(this.value, other.value, StringComparison.OrdinalIgnoreCase);
	}

	public override bool Equals(object obj)
	{
		return this.Equals(obj as HttpMethod);
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	public override string ToString()
	{
		return this.value;
	}

	/// <summary>
	/// Gives callers a static way to read the stored text; passing a null method throws
	/// NullReferenceException.
	/// </summary>
	internal static class CaseInsensitiveKeyExtensions
	{
		public static string ExtractValue(HttpMethod method)
		{
			return method.GetStoredValue();
		}
	}
}
