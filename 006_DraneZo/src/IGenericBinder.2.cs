/*
 * COM-visible fluent binder: each Bind method takes a type argument with a parameterless
 * constructor and returns the binder, so calls can chain.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Native)]
internal interface IGenericBinder
{
	IGenericBinder BindFirst<T>() where T : ikm, new();

	IGenericBinder BindSecond<T>() where T : ValueFilter, new();

	IGenericBinder BindThird<T>() where T : dke, new();
}
