/*
 * Disposable session whose Finish call produces a BuildResult.
 */
using System;

[ComponentFlags(SpecLevel.Level2)]
internal interface IBuildSession : IDisposable
{
	BuildResult Finish();
}
