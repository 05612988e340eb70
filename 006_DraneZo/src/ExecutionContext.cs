/*
 * Holds an interpreter's working state: an operand stack inherited from ValueStack, the current
 * DrawingState, and counters for save depth, events, batches and suspensions. GSave stores a clone
 * of the current state on the scope stack fetched from the DocumentProcessor, and PopTimestamp and
 * ReleaseCurrent bring saved states back; a positive stamp on a saved state marks a boundary where
 * ReleaseCurrent stops. PushEvent and PopEvent pair such stamped saves with entries on the event
 * stack, so popping an event unwinds the states saved after it. The Peek, Duplicate, Roll, marker
 * and MatchesTop helpers work on the inherited Items and Size storage, with the top at Size - 1.
 * Most remaining members forward to the DocumentProcessor or its stream.
 */
using System;
using System.Collections.Generic;

internal sealed class ExecutionContext : ValueStack
{
    /// <summary>
    /// Host processor; the scope stack, event stack, command queue and binding table are fetched
    /// from it on every call rather than kept here.
    /// </summary>
    private DocumentProcessor m_pdfContext;
    /// <summary>
    /// Live drawing state; GSave leaves this object in place and stores a clone, while PopTimestamp
    /// and ReleaseCurrent replace it with a saved state.
    /// </summary>
    private DrawingState _resources;
    private CommandTable _localWorkingStack;
    private readonly bool _isTagged;
    /// <summary>
    /// Nesting counter for BeginSuspend and EndSuspend; IsSuspended is true while it is above zero.
    /// </summary>
    private int _suspendCount;
    /// <summary>
    /// Counter behind NextSequence; ResetSequence sets it to 0, so the next value handed out is 1.
    /// </summary>
    private int _sequence;
    private bool _isEnabled = true;
    private bool _isLogging = false;
    private int _batchDepth = 0;
    /// <summary>
    /// States saved by GSave minus those restored by PopTimestamp and ReleaseCurrent; PopEvent
    /// compares it before and after a release to see whether anything was restored.
    /// </summary>
    private int _saveDepth = 0;
    /// <summary>
    /// Events pushed minus events counted off by PopEvent and by FindPath.
    /// </summary>
    private int _eventCount = 0;

    public ExecutionContext(DocumentProcessor pdfContext, DrawingState pageRes, bool isCompressed)
    {
        m_pdfContext = pdfContext;
        _resources = pageRes;
        this._isTagged = isCompressed;
        _localWorkingStack         = new CommandTable();
    }

    /// <summary>
    /// Plain save with stamp 0, which ReleaseCurrent unwinds through rather than stopping at.
    /// </summary>
    public void GSave()
    {
        GSave(0L);
    }

    public void GSave(long ptr)
    {
        // The clone, not the live state, goes onto the scope stack, so later changes to _resources
        // do not alter the saved snapshot.
        DrawingState resources = _resources.CloneTyped();
        resources.SetStamp(ptr);

        GetScopeStack().TransformNode(resources);
        _saveDepth++;
    }

    /// <summary>
    /// Restores the last saved state: the live state gets __n7c7ff23f494b57e36bc7feea and is then
    /// replaced by what the scope stack's __ncbea4891ce18420ec8de53dc returns; each call lowers
    /// _saveDepth by one, matching one GSave.
    /// </summary>
    public void PopTimestamp()
    {
        _resources.__n7c7ff23f494b57e36bc7feea();
        _resources = GetScopeStack().__ncbea4891ce18420ec8de53dc();
        _saveDepth--;
    }

    public void ReleaseCurrent(bool isRemoveClipboard)
    {
        DrawingState resources = null;
        // The surface is captured before unwinding so that, when it is a RecordingCanvas and the
        // stream is not yet prepared, its content is merged into the surface of each restored
        // state in turn.
        GraphicsElement clipzipBoardItem = _resources.GetSurface();

        // Restores states one by one until the scope stack yields null or a state with a positive
        // stamp is restored; after GSave(0), GSave(t), GSave(0) one call restores two states,
        // stops at the one stamped t and leaves the first save in place.
        while (((resources = GetScopeStack().__ncbea4891ce18420ec8de53dc()) != null))
        {
            _resources.__n7c7ff23f494b57e36bc7feea();
            _resources = resources;
            if (clipzipBoardItem is RecordingCanvas && !m_pdfContext.GetStream().GetIsPrepared())
            {
                ((IState)resources.GetSurface()).Merge((RecordingCanvas)clipzipBoardItem);
            }

            _saveDepth--;
            if (resources.GetStamp() > 0L)
            {
                break;
            }
        }

        // When isRemoveClipboard is set, a copy of the stamped state that stopped the unwind is pushed back,
        // so the boundary stays in place for a later release.
        if (resources != null && isRemoveClipboard)
        {
            GSave(resources.GetStamp());
        }
    }

    public void PushEvent(SourceItem path)
    {
        // UtcNow.ToBinary() holds positive ticks plus the UTC kind flag, so the stamp is positive
        // and ReleaseCurrent treats the matching save as a boundary.
        DateTime now = DateTime.UtcNow;
        long resourcesPtr = now.ToBinary();
        // PopEvent later finds this event by comparing fcwb() values against its own.
        path.fcvu(this, resourcesPtr);
        
        GetEventStack().Copy(path);
        // This stamped save is the boundary PopEvent unwinds to.
        GSave(resourcesPtr);
        _eventCount++;
    }

    public void PopEvent(SourceItem path)
    {
        long resourcesPtr = path.fcwb();
        // FindPath walks the event stack past entries with other stamps, lowering _eventCount for
        // each, until it meets this stamp or runs out.
        SourceItem sourceItem = FindPath(resourcesPtr);
        if (sourceItem != null)
        {
            path.fcvv(this, sourceItem);
        }
        // ReleaseCurrent runs at least once and repeats only while the event was found, the last
        // call restored something, and the restored state carries another stamp, as when a nested
        // event's boundary is met first; without a match just one release is done.
        int depth;
        do
        {
            depth = _saveDepth;
            ReleaseCurrent(isRemoveClipboard: false);
        }
        while (sourceItem != null && _saveDepth != depth && _resources.GetStamp() != resourcesPtr);
        if (sourceItem != null)
        {
            // Only the matched entry is counted off here; FindPath already counted off the ones it
            // walked past.
            _eventCount--;
        }
    }

    private SourceItem FindPath(long resourcesPtr)
    {
        SourceItem sourceItem = null;
        // Null from the event stack ends the search, and the method then returns null.
        while ((sourceItem = GetEventStack().CloneTyped()) != null)
        {
            if (sourceItem.fcwb() == resourcesPtr)
            {
                break;
            }

            _eventCount--;
        }

        return sourceItem;
    }

    public bool IsTaggedContent()
    {
        return _isTagged;
    }

    public int GetEventCount()
    {
        return _eventCount;
    }

    public bool GetIsEnabled()
    {
        return _isEnabled;
    }

    public void SetIsEnabled(bool show)
    {
        _isEnabled = show;
    }

    public bool GetIsLogging()
    {
        return _isLogging;
    }

    public void SetIsLogging(bool value)
    {
        // Only an actual change is forwarded, and only when the processor has a root element,
        // whose bxuk receives the new value.
        if (value != _isLogging)
        {
            _isLogging = value;
            if (m_pdfContext.GetRootElement() != null)
            {
                m_pdfContext.GetRootElement().bxuk(value);
            }
        }
    }

    public ScopeStack GetBindingTable()
    {
        ScopeStack scopeStack = m_pdfContext.GetPageState();
        return scopeStack;
    }

    public ReferenceFinder GetValueStackView()
    {
        ReferenceFinder finder = m_pdfContext.GetCommandQueue();
        return finder;
    }

    public NodeCopier GetScopeStack()
    {
        NodeCopier copier = m_pdfContext.GetSegments();
        return copier;
    }

    public SingleUseWrapper GetEventStack()
    {
        SingleUseWrapper wrapper = m_pdfContext.GetCache();
        return wrapper;
    }

    /// <summary>
    /// Queues the array on the command queue, runs the processor's ProcessAllTry, then calls
    /// __n8c4763d5e04cbe367d5eecd8 on the queue.
    /// </summary>
    public void ExecuteAction(ArrayNode markedContent)
    {
        ((ObjectArrayList)GetValueStackView()).Append(markedContent);
        m_pdfContext.ProcessAllTry();
        GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
    }

    public void BeginSuspend()
    {
        _suspendCount++;
    }

    public void EndSuspend()
    {
        _suspendCount--;
    }

    public bool IsSuspended()
    {
        bool num = _suspendCount > 0;
        return num;
    }

    /// <summary>
    /// The typed overloads below wrap primitives in IntegerValue6, LongValue, NumericValue5 or
    /// SerializableFlag before appending.
    /// </summary>
    public void Push(ProtocolMessage o)
    {
        base.Append(o);
    }

    public void Push(int value)
    {
        base.Append(new IntegerValue6(value));
    }

    public void Push(long value)
    {
        base.Append(new LongValue(value));
    }

    public void Push(double value)
    {
        base.Append(new NumericValue5(value));
    }

    public void Push(bool value)
    {
        base.Append(new SerializableFlag(value));
    }

    /// <summary>
    /// Each typed accessor casts what the base's __n8c4763d5e04cbe367d5eecd8 returns; an object of
    /// another type throws InvalidCastException, while null passes through as null.
    /// </summary>
    public ConformanceLevelBase PeekPex()
    {
        return (ConformanceLevelBase)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public NumericValue3 PeekDnh()
    {
        return (NumericValue3)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public IntegerValue6 PeekSsp()
    {
        return (IntegerValue6)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public LongValue PeekZdl()
    {
        return (LongValue)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public NumericValue5 PeekDouble()
    {
        return (NumericValue5)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public SerializableFlag PeekTmr()
    {
        return (SerializableFlag)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public StringLiteral PeekIxt()
    {
        return (StringLiteral)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public CodeToken PeekAdy()
    {
        return (CodeToken)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public DrawingState PeekDrawingState()
    {
        return (DrawingState)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public PayloadNode2 PeekOpn()
    {
        return (PayloadNode2)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public ArrayNode PeekAnb()
    {
        return (ArrayNode)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public TextSegment2 PeekAbei()
    {
        return (TextSegment2)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public ConfigTable PeekConfigTable()
    {
        return (ConfigTable)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public RecordBase2 PeekJgd()
    {
        return (RecordBase2)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public SourceItem PeekSsu()
    {
        return (SourceItem)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public IStreamSource PeekZgd()
    {
        return (IStreamSource)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public IStreamWriter3 PeekStreamWriter()
    {
        return (IStreamWriter3)base.__n8c4763d5e04cbe367d5eecd8();
    }

    public void SwapTopTwo()
    {
        // Needs at least two items; swaps the two references without cloning.
        object obj = Items[Size - 1];
        Items[Size - 1] = Items[Size - 2];
        Items[Size - 2] = obj;
    }

    public void DuplicateTop()
    {
        // Pushes Clone() of the top rather than a second reference to it.
        base.Append(((ProtocolMessage)Items[Size - 1]).Clone());
    }

    public void DuplicateTopN(int n)
    {
        // end is fixed before appending, so only the original n items are copied even as Size
        // grows: [a b c] with n=2 becomes [a b c b' c'].
        int end = Size;
        for (int i = Size - n; i < end; i++)
        {
            base.Append(((ProtocolMessage)Items[i]).Clone());
        }
    }

    public void DuplicateBelow(int n)
    {
        // n=1 copies Items[Size-2], so [a b c] becomes [a b c b']; n of zero or less adds nothing.
        if (n > 0)
        {
            base.Append(((ProtocolMessage)Items[Size - n - 1]).Clone());
        }
    }

    public void Roll(int n, int j)
    {
        // A negative shift becomes the equivalent positive one, e.g. n=3, j=-1 becomes j=2.
        if (j < 0)
        {
            j = n + j;
        }
        // A shift of 0 or of the full n leaves the order unchanged.
        if ((j == n) || (j == 0))
        {
            return;
        }
        // Rotates the top n items upward by j: the top j items are kept aside, the rest move up j
        // slots, and the kept ones fill the bottom; [a b c] with n=3, j=1 becomes [c a b], and
        // with j=-1 becomes [b c a].
        object[] array = new object[j];
        for (int i = 0; i < j; i++)
        {
            array[i] = Items[Size - j + i];
        }
        for (int num = n - j - 1; num >= 0; num--)
        {
            Items[Size - n + j + num] = Items[Size - n + num];
        }
        for (int num2 = 0; num2 < j; num2++)
        {
            Items[Size - n + num2] = array[num2];
        }
    }

    public bool TryFindMarker()
    {
        int num = Size - 1;
        bool flag;
        if (num < 0)
        {
            flag = false;
        }
        else
        {
            // Searches down from the top for a TextToken2; when found, Size is cut to its index,
            // dropping the marker and all above it, so [x M y z] leaves [x]; an empty stack or no
            // marker returns false with Size unchanged.
            while ((num >= 0) && !(Items[num] is TextToken2))
            {
                num--;
            }
            if (num < 0)
            {
                flag = false;
            }
            else
            {
                Size = num;
                flag = true;
            }
        }
        return flag;
    }

    public bool TryPopMarker()
    {
        bool result = TryFindMarker();
        if (result)
        {
            // Raising Size by one keeps the marker itself, so [x M y z] leaves [x M].
            Size++;
        }
        return result;
    }

    /// <summary>
    /// Types are checked bottom-to-top over the top items, the last argument against the top; a
    /// stack shorter than the type list gives false.
    /// </summary>
    public bool MatchesTop(Type type)
    {
        if (Size < 1)
        {
            return false;
        }
        if (IsOfType(Items[Size - 1], type))
        {
            return true;
        }
        return false;
    }

    public bool MatchesTop(Type type1, Type type2)
    {
        if (Size < 2)
        {
            return false;
        }
        if (IsOfType(Items[Size - 2], type1) && IsOfType(Items[Size - 1], type2))
        {
            return true;
        }
        return false;
    }

    public bool MatchesTop(Type type1, Type type2, Type type3)
    {
        if (Size < 3)
        {
            return false;
        }
        if (IsOfType(Items[Size - 3], type1) && IsOfType(Items[Size - 2], type2) && IsOfType(Items[Size - 1], type3))
        {
            return true;
        }
        return false;
    }

    public bool MatchesTop(Type type1, Type type2, Type type3, Type type4)
    {
        if (Size < 4)
        {
            return false;
        }
        if (IsOfType(Items[Size - 4], type1) && IsOfType(Items[Size - 3], type2) && IsOfType(Items[Size - 2], type3) && IsOfType(Items[Size - 1], type4))
        {
            return true;
        }
        return false;
    }

    public bool MatchesTop(Type type1, Type type2, Type type3, Type type4, Type type5)
    {
        if (Size < 5)
        {
            return false;
        }
        if (IsOfType(Items[Size - 5], type1) && IsOfType(Items[Size - 4], type2) && IsOfType(Items[Size - 3], type3) && IsOfType(Items[Size - 2], type4) && IsOfType(Items[Size - 1], type5))
        {
            return true;
        }
        return false;
    }

    private static bool IsOfType(object o, Type type)
    {
        // Accepts the exact type, a subclass or any assignable type such as an implemented
        // interface; a null item throws NullReferenceException here.
        Type type2 = o.GetType();
        return type2.IsSubclassOf(type) || type2 == type || type.IsAssignableFrom(type2);
    }

    public bool MatchesTop(Type[] types)
    {
        // types[0] is checked against the deepest of the top types.Length items; an empty array
        // matches any stack.
        if (Size < types.Length)
        {
            return false;
        }
        for (int i = 0; i < types.Length; i++)
        {
            if (!IsOfType(Items[Size - types.Length + i], types[i]))
            {
                return false;
            }
        }
        return true;
    }

    public void EnterBatch()
    {
        _batchDepth++;
    }

    public void ExitBatch()
    {
        // The decrement comes before the check, so after the exception the depth stays at -1 until
        // the next EnterBatch.
        _batchDepth--;
        if (_batchDepth < 0)
        {
            throw new InvalidOperationException("SetFontCount < 0");
        }
    }

    public bool IsInBatch()
    {
        bool num = _batchDepth > 0;
        return num;
    }

    public void Commit()
    {
        m_pdfContext.__n9229ff1e0ea6a8fbee2b6d63();
    }

    public int NextSequence()
    {
        // Pre-increment: the first call after ResetSequence returns 1.
        _sequence++;
        int num = _sequence;
        return num;
    }

    public void ResetSequence()
    {
        _sequence = 0;
    }

    /// <summary>
    /// Replaces the live state without touching the scope stack or _saveDepth.
    /// </summary>
    public void SetCurrentScope(DrawingState res)
    {
        _resources = res;
    }

    public DrawingState GetCurrentScope()
    {
        DrawingState resources = _resources;
        return resources;
    }

    public CommandTable GetStackFrames()
    {
        CommandTable zero = _localWorkingStack;
        return zero;
    }

    public bool IsHostReady()
    {
        bool flag = m_pdfContext.GetEnabled();
        return flag;
    }

    public void WriteMessage(string format)
    {
        m_pdfContext.__nd6f52228beca0a50d98c7ffd(format);
    }

    public bool IsDebuggerAttached()
    {
        bool flag = DocumentProcessor.GetGlobalFlag();
        return flag;
    }

    public bool IsHostFlagW()
    {
        bool flag = m_pdfContext.GetAutoFlush();
        return flag;
    }

    public bool IsHostFlagY()
    {
        bool flag = m_pdfContext.GetPending();
        return flag;
    }

    public string GetHostLabel()
    {
        string str = m_pdfContext.GetStream().GetFilePath();
        return str;
    }

    public Dictionary<ProtocolMessage, ConfigTable> GetLocalMap()
    {
        Dictionary<ProtocolMessage, ConfigTable> Dictionary = m_pdfContext.GetOwnedMap();
        return Dictionary;
    }

    public Dictionary<ProtocolMessage, ConfigTable> GetGlobalMap()
    {
        Dictionary<ProtocolMessage, ConfigTable> Dictionary = m_pdfContext.GetSecondaryMap();
        return Dictionary;
    }

    public bool? GetHostNullableFlag()
    {
        bool? nullable = m_pdfContext.GetStream().GetCachedFlag();
        return nullable;
    }

    public void SetHostNullableFlag(bool? value)
    {
        m_pdfContext.GetStream().SetCachedFlag(value);
    }

    public bool GetHostFlagR()
    {
        bool flag = m_pdfContext.GetStream().GetIsDirty();
        return flag;
    }

    public void SetHostFlagS(bool value)
    {
        m_pdfContext.GetStream().SetIsDirty(value);
    }

    public bool GetHostFlagT()
    {
        bool flag = m_pdfContext.GetStream().GetIsEncrypted();
        return flag;
    }

    public void SetHostFlagU(bool value)
    {
        m_pdfContext.GetStream().SetIsEncrypted(value);
    }

    internal StreamBase GetHostFilter()
    {
        StreamBase overrideSpacing = m_pdfContext.GetPageTree();
        return overrideSpacing;
    }

    internal TimerState GetHostRecord()
    {
        TimerState currentStyle = m_pdfContext.GetStream().GetOffsetTable();
        return currentStyle;
    }

    internal bool IsHostModeSet()
    {
        // Any update mode other than the enum's zero value counts as set.
        bool flag = (int)m_pdfContext.GetStream().GetUpdateMode() != 0;
        return flag;
    }

    internal BrushSettings GetHostSource()
    {
        BrushSettings holder = m_pdfContext.GetStream().GetSignatureInfo();
        return holder;
    }

    internal long GetHostPosition()
    {
        // Position of the stream underlying the processor's stream object.
        long position = m_pdfContext.GetStream().GetStream().Position;
        return position;
    }

    internal long[] GetHostOffsets(string markedContentTag)
    {
        long[] sectionPosition = m_pdfContext.GetStream().GetMatchRangeForward(markedContentTag);
        return sectionPosition;
    }

    internal long[] GetHostSizes(string markedContentTag)
    {
        long[] subSectionPosition = m_pdfContext.GetStream().GetMatchRangeBackward(markedContentTag);
        return subSectionPosition;
    }

    internal string GetHostText()
    {
        string texSectionTag = m_pdfContext.GetStream().GetSignatureLabel();
        return texSectionTag;
    }

    internal void SetHostText(string texSectionTag)
    {
        m_pdfContext.GetStream().SetSignatureLabel(texSectionTag);
    }

    internal void SetHostBytes(byte[] textSection)
    {
        m_pdfContext.GetStream().LoadSignatureBlock(textSection);
    }

    public override void ClearStack()
    {
        base.ClearStack();
    }

    public override string ToString()
    {
        return "ExecutionContext";
    }
}
