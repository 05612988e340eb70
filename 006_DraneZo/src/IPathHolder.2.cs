/*
 * COM-visible, disposable interface extending IFill, with get and set pairs for a segment style
 * and for PathOptions.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Version3)]
internal interface IPathHolder : IFill, IDisposable
{
	IShapeStyle2 GetPathSegment();

	void SetPathSegment(IShapeStyle2 segment);

	PathOptions GetPathOptions();

	void SetPathOptions(PathOptions options);
}
