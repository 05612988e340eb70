/*
 * Resolves a Binding from one of four path forms: property path, key path, index path or accessor.
 * Each form has three overloads, taking an element with a name, an object with a name, or an
 * object with a zip archive, for twelve methods in all.
 */
using System.Runtime.CompilerServices;
using DraneZo;


#pragma warning disable 1591

internal interface IBindingResolver2
{
	Binding Resolve(ElementRef element, PropertyPath path, string name);
	Binding Resolve(ObjectRef target, PropertyPath path, string name);
	/// <summary>
	/// The archive overloads take an IZipArchive in place of the name string.
	/// </summary>
	Binding Resolve(ObjectRef target, PropertyPath path, IZipArchive archive);
	Binding Resolve(ElementRef element, KeyPath path, string name);
	Binding Resolve(ObjectRef target, KeyPath path, string name);
	Binding Resolve(ObjectRef target, KeyPath path, IZipArchive archive);
	Binding Resolve(ElementRef element, IndexPath path, string name);
	Binding Resolve(ObjectRef target, IndexPath path, string name);
	Binding Resolve(ObjectRef target, IndexPath path, IZipArchive archive);
	Binding Resolve(ElementRef element, Accessor accessor, string name);
	Binding Resolve(ObjectRef target, Accessor accessor, string name);
	Binding Resolve(ObjectRef target, Accessor accessor, IZipArchive archive);
}

#pragma warning restore 1591
