/*
 * COM-visible holder exposing a single style sheet property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Interface)]
internal interface ISheetHolder
{
	IStyleSheet Sheet { get; }
}
