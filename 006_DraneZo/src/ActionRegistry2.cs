/*
 * Holds a fixed table of action instances, which GetActions returns as the same shared static
 * array. When executed, it records failure details in the session's error dictionary: a true flag,
 * this operator's name, and the operand at PeekAt(1). If a separate dictionary entry is already
 * true, it also stores copies of the evaluation stack, the operand stack and the session state. It
 * then clears the operand stack, pushes a looked-up string and returns false.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

[Serializable]
internal class ActionRegistry2 : ActionBase2, ISerializable
{
    /// <summary>
    /// Static and shared by every instance; GetActions hands out this array itself, so changes made
    /// by a caller are seen by all instances.
    /// </summary>
    private static ActionBase2[] Actions = new ActionBase2[]
    {
        new ConfigureStep(),
        new ParseStep(),
        new ValidateStep(),
        new NamedOperation(),
        new AuthStep(),
        new ReportWriter3(),
        new PopOperandOperator(),
        new NamedPlaceholder(),
        new FilterStep(),
        new LabelProvider4(),
        new NullMarker(),
        new LabelProvider3(),
        new ErrorInfo(),
        new DecodeStep(),
        new PlaceholderOperator(),
        new DisplayNameProvider(),
        new ThrottleStep(),
        new RetryStep(),
        new AbortResponse(),
        new MapStep(),
        new UnsupportedError(),
        new EmptyResultMarker(),
        new FileNotFoundResult(),
        new ErrorResult(),
        new FormatError(),
        new NotifyStep(),
        new ArchiveStep(),
        new EmptyTypeKey(),
        new FinalizeStep()
    };

    public override ActionBase2[] GetActions()
    {
        return Actions;
    }

    public override bool Execute(EvalStack stack)
    {
        ConfigSection errorInfo = stack.GetSessionState().GetErrorDictionary();
        errorInfo.SetEntryByName(StringTable5.Lookup(-845029460), new BoolValue(true));
        errorInfo.SetEntryByName(StringTable5.Lookup(-845029443), new NamedKey(GetOperatorName()));
        // PeekAt(1) is read before the operand stack is cleared further down; moving the Clear
        // above this line would lose the value.
        errorInfo.SetEntryByName(StringTable5.Lookup(-844735112), stack.GetOperandStack().PeekAt(1));

        // The snapshots are taken only when this entry already holds BoolValue(true). If the entry
        // holds anything else, only the three entries above are written.
        if (errorInfo.GetEntryByName(StringTable5.Lookup(-845031418)).Equals(new BoolValue(true)))
        {
            errorInfo.SetEntryByName(StringTable5.Lookup(-845031331), ToArrayNode(stack, stack.IsBusy()));
            errorInfo.SetEntryByName(StringTable5.Lookup(-845031328), ToArrayNode(stack.GetOperandStack(), stack.IsBusy()));
            errorInfo.SetEntryByName(StringTable5.Lookup(-845031309), ToArrayNode(stack.GetSessionState(), stack.IsBusy()));
        }

        // The operand stack is emptied and left holding exactly one looked-up string. The false
        // return goes back to the caller.
        stack.GetOperandStack().Clear();
        stack.GetOperandStack().Add(StringTable5.Lookup(-844939707));
        return false;
    }

    /// <summary>
    /// Sizes the ArrayNode from source.Count() before copying, so it has exactly one slot per item
    /// present at call time. The flag is passed through from stack.IsBusy().
    /// </summary>
    private static ArrayNode ToArrayNode(ObjectStack source, bool flag)
    {
        ArrayNode result = new ArrayNode(source.Count(), flag);
        source.CopyTo(result);
        return result;
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
    }
}
