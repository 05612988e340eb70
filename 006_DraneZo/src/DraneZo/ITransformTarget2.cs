/*
 * Disposable, shader-capable object with a settable IMatrix transform that creates a
 * System.Drawing Brush.
 */
using System.Drawing;

namespace DraneZo
{
	internal interface ITransformTarget2 : IShaderCapable, ITypedObject, System.IDisposable
	{
		IMatrix TransformMatrix
		{
			get;
			set;
		}

		Brush CreateBrush();
	}
}
