/*
 * COM-visible visitor whose generic Visit methods each require a type with a parameterless
 * constructor and return an IStructureVisitor, so calls can be chained.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropTarget(InteropVersion.Version1)]
internal interface IStructureVisitor
{
	IStructureVisitor Visit3<T>() where T : IStreamObject, new();

	IStructureVisitor Visit<T>() where T : IReference, new();

	IStructureVisitor Visit2<T>() where T : ziu, new();
}
