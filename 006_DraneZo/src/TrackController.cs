/*
 * Keeps a layout cursor and the shared LayoutSettings margins in step with an emitter document
 * while nodes are added. Nodes enter the document through AddNode or RegisterNodes, and AddNode
 * also appends any reactions gathered by nodeTools to the document's Page track. Bleed plus border
 * width marks the line start; MoveByStep indents by rewriting those margins and uses a snapshot so
 * repeated calls start from the same saved values. Horizontal and vertical deltas are queued and
 * committed later, or at once depending on the track's state. nodeTools and the line arranger are
 * not set by the constructor and must be assigned before the methods that use them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Tracks the write cursor, margins and pending offsets while nodes are laid out.
/// </summary>
internal sealed class TrackController
{
    /// <summary>
    /// Supplies the cursor, position and Page track used throughout; SetDocument can swap it, after
    /// which all cursor reads go to the new document.
    /// </summary>
    private EmitterBase2 _document;
    private readonly ContentFlags _flags;
    /// <summary>
    /// Not assigned here; AddNode, MoveByStep, UpdateCursorPosition(true) and TakeAccumulated
    /// dereference it.
    /// </summary>
    internal AttributeNamespace nodeTools;
    private readonly LayoutSettings _settings;
    /// <summary>
    /// Null until SetToolbox; ApplyNodeChange, GetActiveTool and SetActiveTool throw
    /// InvalidOperationException while it is null.
    /// </summary>
    private LineArranger _toolbox;
    /// <summary>
    /// Null until the first CaptureBounds, and RestoreBounds does nothing until then.
    /// </summary>
    private Snapshot _snapshot;
    /// <summary>
    /// Queued by QueuePendingDelta and zeroed again when committed.
    /// </summary>
    private float _pendingHorizontal;
    private float _pendingVertical;
    /// <summary>
    /// Static and not filled here; MoveByStep indexes it with index and, inside description
    /// sections, with index - 1, so index must then be at least 1.
    /// </summary>
    internal static float[] StepSizes;
    private float _referenceOffset;
    private float _referenceSpan;
    private float _referenceEnd;
    private SampleStack _accumulator = new SampleStack();

    internal TrackController(LayoutSettings settings, EmitterBase2 document)
    {
        ValidationHelpers.ThrowIfNull(settings, StringDecoder2.GetString(1580698838));
        ValidationHelpers.ThrowIfNull(document, StringDecoder2.GetString(1579503771));
        _settings = settings;
        _document = document;
        // Starts the cursor at the line start with Y 0, which also forces the document position to
        // 0 and re-enables the track.
        ResetPosition(_settings.GetBleed() + settings.GetBorderWidth(), 0f);
        _flags = new ContentFlags();
    }

    internal void AddNode(ParseResult node, IDictionary<ParseResult, List<ParseResult>> addedNodes)
    {
        _document.Add(node);
        // Reactions are appended to the track after the node itself; a node without reactions is
        // not recorded in addedNodes.
        List<ParseResult> reactions = nodeTools.CollectReactions(node, ReactionHandler.ReactionMode.ReactOnNodeAdding);
        if (reactions.Count == 0)
        {
            return;
        }
        _document.Page.GetItems().AddRange(reactions);
        if (addedNodes != null)
        {
            // With a Dictionary, recording the same node twice throws ArgumentException.
            addedNodes.Add(node, reactions);
        }
    }

    internal void RegisterNodes(List<ParseResult> nodes)
    {
        _document.Add(nodes);
    }

    internal void NormalizeTrack(LayoutGroup group)
    {
        ValidationHelpers.ThrowIfNull(group, StringDecoder2.GetString(1579504800));
        _document.GetPosition();
        // A null group throws; an empty group is left unmeasured.
        if (!group.IsEmpty())
        {
            group.MeasureAt(LayoutUtils.BoundaryKind.Up);
        }
    }

    internal void ApplyNodeChange(List<ParseResult> nodes, bool flag)
    {
        if (_toolbox == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503777));
        }
        _toolbox.ArrangeItems(nodes, flag);
    }

    internal void RemoveNode(ParseResult node)
    {
        _document.RemoveNode(node);
    }

    internal TextAlignment4 GetActiveTool()
    {
        if (_toolbox == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503777));
        }
        return _toolbox.GetState();
    }

    internal float GetPosition()
    {
        return _document.GetPosition();
    }

    internal LayoutGroup GetTrack()
    {
        return _document.Page;
    }

    internal FloatPoint2 GetCursor()
    {
        return _document.GetCursor();
    }

    internal void AttachCursor(FloatPoint2 cursor)
    {
        _document.AttachCursor(cursor);
    }

    internal FloatPoint2 GetPreviousCursor()
    {
        return _document.GetPreviousCursor();
    }

    internal void DetachCursor(FloatPoint2 cursor)
    {
        _document.DetachCursor(cursor);
    }

    internal void ResetPosition(float x, float y)
    {
        // Forced, so the document position becomes y even when y is larger than the current
        // position.
        EnsureDocumentLength(y, true);
        GetCursor().X = x;
        GetCursor().Y = y;
        GetTrack().Reset();
        GetTrack().SetEnabled(true);
        // All three reference values restart at the new Y.
        SetReferenceOffset(y);
        SetReferenceSpan(y);
        SetReferenceEnd(y);
    }

    internal bool IsAtOrigin()
    {
        // Exact float comparison; otherwise the only other origin case is a track holding exactly
        // one item that is a Node9.
        if (GetTrack().IsEmpty() && GetCursor().X.Equals(_settings.GetBleed() + _settings.GetBorderWidth()))
        {
            return true;
        }
        return HasSingleMarker(GetTrack());
    }

    private static bool HasSingleMarker(LayoutGroup group)
    {
        List<ParseResult> items = group.GetItems();
        if (items.Count != 1)
        {
            return false;
        }
        if (items[0] is Node9)
        {
            return true;
        }
        return false;
    }

    internal void MoveByStep(int index)
    {
        // Restoring before capturing means repeated calls indent from the margins saved at the
        // first call instead of compounding; the cursor then starts from the bleed.
        RestoreBounds();
        CaptureBounds();
        UpdateCursorPosition(false);
        // E.g. StepSizes[index] = 2 with font size 10 gives step 20.
        float step = StepSizes[index] * _settings.GetDocumentFontSpec().GetFontSize();
        float actualStep = step;
        if (nodeTools.GetCurrentSection() != null)
        {
            if (nodeTools.CurrentSectionKind == TextMode.TextModeKind.DESCRIPTION)
            {
                // Inside a description section the previous table entry is used, e.g. 1.5 * 10 =
                // 15.
                actualStep = StepSizes[index - 1] * _settings.GetDocumentFontSpec().GetFontSize();
            }
        }
        // In any other kind of section the whole step becomes the new bleed: border goes to 0 and
        // the sidebar shrinks by the same amount.
        if (nodeTools.GetCurrentSection() != null && nodeTools.CurrentSectionKind != TextMode.TextModeKind.DESCRIPTION)
        {
            GetCursor().X += step;
            _settings.SetBorderWidth(0f);
            _settings.SetBleed(_settings.GetBleed() + step);
            _settings.SetSidebarWidth(_settings.GetSidebarWidth() - step);
            return;
        }
        // Top offset is taken from the bleed before it changes. With no section, actualStep equals
        // step, so only the cursor moves; with step 20 and actualStep 15 the border becomes -5 and
        // bleed grows by 5, so bleed plus border stays at the old bleed while the sidebar shrinks
        // by 5.
        _settings.SetTopOffset(_settings.GetBleed() + step);
        GetCursor().X += actualStep;
        _settings.SetBorderWidth(actualStep - step);
        _settings.SetBleed(_settings.GetBleed() + (step - actualStep));
        _settings.SetSidebarWidth(_settings.GetSidebarWidth() - (step - actualStep));
    }

    internal void CaptureBounds()
    {
        _snapshot = new Snapshot();
        _snapshot.SetStart(_settings.GetBleed());
        _snapshot.SetSize(_settings.GetSidebarWidth());
        _snapshot.SetSpan(_settings.GetBorderWidth());
    }

    internal void RestoreBounds()
    {
        if (_snapshot == null)
        {
            return;
        }
        _settings.SetBleed(_snapshot.GetStart());
        _settings.SetSidebarWidth(_snapshot.GetSize());
        _settings.SetBorderWidth(_snapshot.GetSpan());
    }

    internal void ResetToEnd()
    {
        ResetPosition(_settings.GetBleed() + _settings.GetBorderWidth(), 0f);
    }

    internal void UpdateCursorPosition(bool atEnd)
    {
        GetCursor().X = atEnd ? _settings.GetBleed() + _settings.GetBorderWidth() : _settings.GetBleed();
        // Bold text in a description section resumes at the top offset that MoveByStep recorded,
        // not at the line start.
        if (atEnd && (nodeTools.IsBold && nodeTools.GetCurrentSection() != null && nodeTools.CurrentSectionKind == TextMode.TextModeKind.DESCRIPTION))
        {
            GetCursor().X = _settings.GetTopOffset();
        }
    }

    internal void CommitPendingHorizontal()
    {
        GetCursor().X += _pendingHorizontal;
        _pendingHorizontal = 0f;
    }

    internal void CommitPendingVertical()
    {
        GetCursor().Y += _pendingVertical;
        _pendingVertical = 0f;
    }

    /// <summary>
    /// A new delta replaces any uncommitted one rather than adding to it.
    /// </summary>
    internal void QueuePendingDelta(float delta, bool vertical)
    {
        if (vertical)
        {
            _pendingVertical = delta;
            if (GetTrack().IsEmpty())
            {
                // With nothing on the track yet, the vertical move is applied at once.
                CommitPendingVertical();
            }
            return;
        }
        _pendingHorizontal = delta;
        // A track disabled by ClampCursor commits horizontal moves immediately.
        if (!GetTrack().IsEnabled())
        {
            CommitPendingHorizontal();
        }
    }

    internal void SnapCursor()
    {
        FloatPoint2 cursor = GetCursor();
        // Within 0.002 of the line start the cursor snaps there and the method returns unchanged.
        if (Math.Abs(cursor.X - _settings.GetBleed() - _settings.GetBorderWidth()) <= 0.002)
        {
            cursor.X = _settings.GetBleed() + _settings.GetBorderWidth();
        }
        if (cursor.X.Equals(_settings.GetBleed() + _settings.GetBorderWidth()))
        {
            return;
        }
        // Near-bleed values snap to the bleed before the border is added.
        if (Math.Abs(cursor.X - _settings.GetBleed()) <= 0.002)
        {
            cursor.X = _settings.GetBleed();
        }
        // After any snap to the bleed, the border width is added. If the result passes bleed plus sidebar,
        // the cursor wraps to the line start.
        cursor.X = cursor.X + _settings.GetBorderWidth();
        if (cursor.X > _settings.GetBleed() + _settings.GetSidebarWidth())
        {
            UpdateCursorPosition(true);
        }
    }

    internal void ClampCursor()
    {
        FloatPoint2 cursor = GetCursor();
        // Acts only when the cursor sits exactly at the line start or the settings report a
        // matching offset.
        if (!cursor.X.Equals(_settings.GetBleed() + _settings.GetBorderWidth()))
        {
            if (!_settings.MatchesOffset(cursor))
            {
                return;
            }
        }
        // Places the cursor 0.001 past the bleed and disables the track until the next
        // ResetPosition re-enables it.
        cursor.X = _settings.GetBleed() + 0.001f;
        GetTrack().SetEnabled(false);
    }

    internal FloatPoint2 GetCursorAtEnd()
    {
        // Moves the cursor as a side effect before returning it.
        UpdateCursorPosition(true);
        return GetCursor();
    }

    internal void SetActiveTool(TextAlignment4 tool)
    {
        if (_toolbox == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503777));
        }
        _toolbox.SetState(tool);
    }

    internal EmitterBase2 GetDocument()
    {
        return _document;
    }

    internal void SetDocument(EmitterBase2 document)
    {
        _document = document;
    }

    internal void EnsureDocumentLength(float length, bool force)
    {
        // Unforced calls only move the position back, e.g. from 50 to 30; a request for 70 leaves
        // 50.
        if (force || length < _document.GetPosition())
        {
            _document.SetPosition(length);
        }
    }

    internal void SetPrimaryFlag(bool value)
    {
        // Primary, secondary and tertiary map to the locked, hidden and dirty flags.
        _flags.SetIsLocked(value);
    }

    internal bool GetPrimaryFlag()
    {
        return _flags.GetIsLocked();
    }

    internal void SetSecondaryFlag(bool value)
    {
        _flags.SetIsHidden(value);
    }

    internal bool GetSecondaryFlag()
    {
        return _flags.GetIsHidden();
    }

    internal void SetTertiaryFlag(bool value)
    {
        _flags.SetIsDirty(value);
    }

    internal bool GetTertiaryFlag()
    {
        return _flags.GetIsDirty();
    }

    internal ContentFlags GetFlags()
    {
        return _flags;
    }

    internal void ResetFlags()
    {
        _flags.SetAllFlags();
    }

    internal bool IsCursorAtStart()
    {
        // Exact float comparison with no snapping tolerance, unlike SnapCursor.
        return GetCursor().X.Equals(_settings.GetBleed() + _settings.GetBorderWidth());
    }

    internal float GetReferenceOffset()
    {
        return _referenceOffset;
    }

    internal void SetReferenceOffset(float value)
    {
        _referenceOffset = value;
    }

    internal float GetReferenceSpan()
    {
        return _referenceSpan;
    }

    internal void SetReferenceSpan(float value)
    {
        _referenceSpan = value;
    }

    internal float GetReferenceEnd()
    {
        return _referenceEnd;
    }

    internal void SetReferenceEnd(float value)
    {
        _referenceEnd = value;
    }

    internal LineArranger GetToolbox()
    {
        return _toolbox;
    }

    internal void SetToolbox(LineArranger toolbox)
    {
        _toolbox = toolbox;
    }

    internal SampleStack GetAccumulator()
    {
        return _accumulator;
    }

    internal float TakeAccumulated()
    {
        // Reads the top of the stack with Peek; a value other than float.MinValue or 0, e.g. 1.5,
        // is applied negated as SetScale(-1.5), and the value is returned in every case.
        float value = _accumulator.Peek();
        if (!value.Equals(float.MinValue))
        {
            if (!value.Equals(0f))
            {
                nodeTools.SetScale(-value);
            }
        }
        return value;
    }

    /// <summary>
    /// Saved margin values that can be restored later.
    /// </summary>
    internal sealed class Snapshot
    {
        /// <summary>
        /// CaptureBounds stores the sidebar width in size, the border width in span and the bleed
        /// in start.
        /// </summary>
        private float _size;
        private float _span;
        private float _start;

        internal float GetSize()
        {
            return _size;
        }

        internal void SetSize(float value)
        {
            _size = value;
        }

        internal float GetSpan()
        {
            return _span;
        }

        internal void SetSpan(float value)
        {
            _span = value;
        }

        internal float GetStart()
        {
            return _start;
        }

        internal void SetStart(float value)
        {
            _start = value;
        }
    }
}
