/*
 * Layer and resource holder that also carries int flags and a level, each with a getter and a
 * setter.
 */
using System;

#pragma warning disable CS1591
internal interface IDrawingState2 : ILayer, IResourceHolder, IDisposable, IStateHolder
{
	int GetFlags();

	void SetFlags(int flags);

	int GetLevel();

	void SetLevel(int level);
}
#pragma warning restore CS1591
