/*
 * Declares contracts for start and end points with progress and an active flag, type lookup from a
 * FontEntry2, a three-part integer version record, and a disposable colour source.
 */
#pragma warning disable

internal interface IAnimatedValues
{
	// -------------------- Methods

	 PointCoord StartPoint();

	 void StartPoint(PointCoord p0);

	 PointCoord EndPoint();

	 void EndPoint(PointCoord p0);

	 float Progress();

	 void Progress(float p0);

	 bool IsActive();

	 void IsActive(bool p0);

	 /// <summary>
	 /// Add accepts either a whole list or a single CommandResult, while RemoveItem takes one at a
	 /// time.
	 /// </summary>
	 void Add(System.Collections.Generic.List<CommandResult> p0);

	 void Add(CommandResult p0);

	 ContentBuffer Ruler();

	 void RemoveItem(CommandResult p0);
}

/// <summary>
/// TryResolve takes the Type by ref, so the caller's variable must be assigned before the call and
/// may be replaced by it; a bool comes back as well.
/// </summary>
internal interface ITypeResolver
{
	// -------------------- Methods

	 bool TryResolve(FontEntry2 p0, ref System.Type p1);
}

/// <summary>
/// All three fields start at 0, so a fresh instance reads as 0.0.0 until they are set.
/// </summary>
internal sealed class VersionTriple
{
	internal int Major;

	internal int Minor;

	internal int Patch;
}

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Priority((PriorityLevel)3)]
internal interface IColorSource2 : ITypedObject, System.IDisposable
{
	// -------------------- Methods

	System.Drawing.Color GetColor();
}
