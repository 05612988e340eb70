/*
 * A disposable page resource whose selection graphics context and floating-point location can both
 * be read and replaced.
 */
using System;
using System.Drawing;

internal interface IEditablePage : IColorLayer, ISessionHost, IResourceHandle, IDisposable
{
	IGraphicsContext2 GetSelection();

	void SetSelection(IGraphicsContext2 selection);

	PointF GetLocation();

	void SetLocation(PointF location);
}
