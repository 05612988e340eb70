/*
 * COM-visible, disposable page layout with a settable bounds rectangle and a float margin.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[Priority(PriorityLevel.High)]
[ComVisible(true)]
internal interface IPageLayout : IModelBuffer, IDocumentSession2, ITypedObject, System.IDisposable
{
	RectangleF Bounds();
	void Bounds(RectangleF bounds);
	/// <summary>
	/// The margin is a single float, so all sides share one value.
	/// </summary>
	float Margin();
	void Margin(float margin);
}
