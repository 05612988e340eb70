/*
 * Builds a Url from a base address and an address. Url's constructor receives the address first
 * and the base address second.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class ObjectFactory5
{
	public Url Create(string baseAddress, string address)
	{
		return new Url(address, baseAddress);
	}
}
