/*
 * COM-visible interface for the Base module that exposes one ElementCollection property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[TSModuleOf(TSModule.Base)]
internal interface IElementList
{
	ElementCollection Elements { get; }
}
