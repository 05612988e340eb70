/*
 * Base visitor whose every hook does nothing, so a subclass overrides only the steps it needs;
 * defaults return 0, null, false or 1 as shown.
 */
using System.Collections.Generic;

internal abstract class ContentVisitor3
{
	/// <summary>
	/// Level and owner store nothing here: the setters discard their argument and the getters
	/// return 0 and null.
	/// </summary>
	protected virtual ushort GetLevel()
	{
		return 0;
	}

	protected virtual void SetLevel(ushort n)
	{
	}

	protected virtual NestedLevel GetOwner()
	{
		return null;
	}

	protected virtual void SetOwner(NestedLevel level)
	{
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void VisitStyle(ExpressionBuilder2.MatchCursor box)
	{
	}

	/// <summary>
	/// Returns 0 by default, as does VisitSpans, for subclasses that do not handle runs.
	/// </summary>
	protected virtual int VisitRuns(List<Node2> boxes, int boxPos, List<ListLevelKind> inlineSpans)
	{
		return 0;
	}

	protected virtual void VisitNode(MarkerItem g, List<ListLevelKind> inlineSpans)
	{
	}

	protected virtual void VisitIndex(List<Node2> boxes, ref int boxPos)
	{
	}

	protected virtual int VisitSpans(List<Node2> boxes, int boxPos, List<ListLevelKind> inlineSpans)
	{
		return 0;
	}

	internal virtual void BeginDocument()
	{
	}

	/// <summary>
	/// Each item and span counts as 1 by default, so overriding one measure leaves unit counts for
	/// the other.
	/// </summary>
	protected virtual int MeasureItem(Node2 g)
	{
		return 1;
	}

	protected virtual int MeasureSpan(Node2 g)
	{
		return 1;
	}

	protected virtual void EnterStyle(ExpressionBuilder2.MatchCursor cursor)
	{
	}

	protected virtual void SetStyleIndex(ExpressionBuilder2.MatchCursor cursor, int index)
	{
	}

	protected virtual void SetStyleFlag(ExpressionBuilder2.MatchCursor cursor, bool flag)
	{
	}

	/// <summary>
	/// Returns false without touching the ref arguments, so callers keep their incoming m, kind, x
	/// and y.
	/// </summary>
	protected virtual bool TryReadCell(bool useCrop, ExpressionBuilder2.MatchCursor info, ref ushort m, ref ExpressionBuilder2.MatchKind kind, ref int x, ref int y)
	{
		return false;
	}

	/// <summary>
	/// Leaves x and y unchanged by default.
	/// </summary>
	protected virtual void AdjustBounds(bool useCrop, ref int x, ref int y)
	{
	}

	protected virtual void WriteCell(ExpressionBuilder2.MatchKind f, int x, int y)
	{
	}

	internal virtual void EndGroup()
	{
	}

	internal virtual void FinishRuns()
	{
	}

	protected virtual void OnBegin()
	{
	}

	protected virtual void OnEnd()
	{
	}

	protected virtual void OnFlush()
	{
	}

	protected virtual void VisitAnnotation(RecordWriter3 writer)
	{
	}

	protected virtual void VisitField(BinaryDataReader reader)
	{
	}
}
