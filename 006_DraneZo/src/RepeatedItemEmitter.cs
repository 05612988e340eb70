/// <summary>
/// Pushes an array onto the value stack a set number of times, in two phases. An instance with no
/// item checks for integer and array operands, pops one entry and appends a configured copy of
/// itself, then returns false. That copy appends the array once per Process call and returns false
/// each time until count is reached, then returns true.
/// </summary>
[global::System.Serializable]
internal sealed class RepeatedItemEmitter : global::ProviderRegistry, global::ICustomSerializable
{
    private global::ArrayNode item = null;
    private int count = 0;
    private int emitted = 0;

    public RepeatedItemEmitter() { }

    private RepeatedItemEmitter(int count, global::ArrayNode item)
    {
        this.item = item;
        this.count = count;
        emitted = 0;
    }

    /// <summary>
    /// The serialization constructor restores nothing, so a deserialized instance has no item and
    /// runs the first phase.
    /// </summary>
    public RepeatedItemEmitter(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

    public override global::System.String GetKindName()
    {
        return global::StringDecoder2.GetString(1580681131);
    }

    public override bool Process(global::ExecutionContext context)
    {
        if (item == null)
        {
            if (!context.CheckOperandTypes(typeof(global::IntegerValue6), typeof(global::ArrayNode)))
            {
                global::ProtocolMessage.SendError(context, new global::NameOnlyHandler());
                return true;
            }
            global::ArrayNode array = context.PeekAnb();
            global::IntegerValue6 repeat = context.PeekSsp();
            // A negative count is reported as an error. Zero is allowed: the copy then emits
            // nothing and returns true on its first call.
            if (repeat.GetIntValue() < 0)
            {
                global::ProtocolMessage.SendError(context, new global::LabelProvider12());
                return true;
            }
            context.GetValueStackView().Pop();
            ((global::ObjectArrayList)context.GetValueStackView()).Append(new RepeatedItemEmitter(repeat.GetIntValue(), array));
            return false;
        }

        // For example, with count 3 the first three calls each append the array, and the fourth
        // returns true.
        if (emitted < count)
        {
            ((global::ObjectArrayList)context.GetValueStackView()).Append(item);
            emitted++;
            return false;
        }
        return true;
    }
}
