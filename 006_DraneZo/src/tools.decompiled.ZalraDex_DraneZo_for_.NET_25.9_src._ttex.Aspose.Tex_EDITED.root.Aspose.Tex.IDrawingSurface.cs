/*
 * Surface that copies, fills, draws, strokes and clips mrq shapes, and returns an IDisposable for
 * each ode listener subscription.
 */
using System;

internal interface IDrawingSurface
{
	void Copy(mrq source, mrq target);

	void Fill(mrq shape);

	void Draw(mrq shape, mrq clip, IGroupItem group, bool stroke);

	void Stroke(mrq shape, IGroupItem group);

	void Clip(mrq shape);

	IDisposable Subscribe(ode listener);
}
