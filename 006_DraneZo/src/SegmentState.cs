/*
 * Mutable state for walking a chain of segments. The constructor sets neutral defaults, and
 * InitializeSegments points every node reference at one new root chain.
 */
using System.Collections.Generic;

internal sealed class SegmentState
{
	internal PenStyle Kind;

	internal int Index;

	internal int Version;

	internal bool IsClosed;

	internal double Tension;

	internal double[] Weights;

	internal Transform2D StartTransform;

	internal Transform2D EndTransform;

	internal MathOperation StartCurve;

	internal MathOperation EndCurve;

	internal Transform2D CurrentTransform;

	internal double StartWeight;

	internal double EndWeight;

	internal bool IsEnabled;

	internal int Step;

	internal int FirstIndex;

	internal int LastIndex;

	internal int Count;

	internal SegmentChain FirstNode;

	internal SegmentChain RootNode;

	internal SegmentChain CurrentNode;

	internal SegmentChain PreviousNode;

	internal SegmentChain LastNode;

	internal ChangeTracker2 Tracker = new ChangeTracker2();

	internal Dictionary<int, int> IndexMap = new Dictionary<int, int>();

	/// <summary>
	/// All node references stay null here. Only InitializeSegments sets them, so it must run before
	/// any code reads them.
	/// </summary>
	public SegmentState()
	{
		Weights = new double[4];
		for (int i = 0; i < 4; i++)
		{
			Weights[i] = 0.0;
		}
		StartTransform = new Transform2D();
		StartTransform.Set(1.0, 0.0);
		EndTransform = new Transform2D();
		EndTransform.Set(1.0, 0.0);
		CurrentTransform = new Transform2D();
		CurrentTransform.Set(1.0, 0.0);
		StartCurve = new PathCurve();
		EndCurve = new PathCurve();
		StartWeight = 0.0;
		EndWeight = 0.0;
		IsEnabled = true;
		Step = 1;
		Version = 1;
		Kind = PenStyle.Solid;
	}

	public void InitializeSegments(GlyphMetrics metrics)
	{
		// First, current, previous and last all start equal to the root, so every position begins
		// at the same node.
		RootNode = new SegmentChain((ItemSource)(object)metrics.GetItems());
		FirstNode = RootNode;
		CurrentNode = RootNode;
		PreviousNode = RootNode;
		LastNode = RootNode;
	}
}
