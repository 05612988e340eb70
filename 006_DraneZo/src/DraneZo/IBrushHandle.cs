/*
 * Disposable typed object that also reports a string name.
 */
namespace DraneZo
{
	internal interface IBrushHandle : ITypedObject, System.IDisposable
	{
		string GetName();
	}
}
