/// <summary>
/// Copies every element of a source array into a target array, or every character of one text into
/// another, writing from a start index taken with them from the execution context. The case is
/// picked by matching operand types. A failed match or an out-of-range index reports an error
/// instead, and the method returns true either way.
/// </summary>
[System.Serializable]
internal sealed class ArrayCopyOp : ArrayOperationBase {

    public override string GetKindName() => StringDecoder2.GetString(1581228123);

    public override bool Process(ExecutionContext a)
    {
        int i;

        if (a.CheckTypes(typeof(PayloadNode2), typeof(IntegerValue6), typeof(ArrayNode))) {
            var source = a.PeekAnb();
            var index = a.PeekSsp();
            var target = a.PeekOpn();
            // The whole source must fit. With a source of 3 and a target of 5, index 2 writes
            // slots 2 to 4, while index 3 gives 3 + 3 = 6 > 5 and reports an error.
            if (index.GetIntValue() < 0 || index.GetIntValue() + source.Count() > target.Count()) {
                ProtocolMessage.SendError(a, new LabelProvider12());
            }
            else {
                for (i = 0; i < source.Count(); i++) {
                    target.SetElement(index.GetIntValue() + i, source.GetElement(i));
                }
                target.SetState(true);
            }
        }
        else if (a.CheckTypes(typeof(TextSegment2), typeof(IntegerValue6), typeof(TextSegment2))) {
            var sourceText = a.PeekAbei();
            var textIndex = a.PeekSsp();
            var targetText = a.PeekAbei();
            if (textIndex.GetIntValue() < 0 || textIndex.GetIntValue() + sourceText.Size() > targetText.Size()) {
                ProtocolMessage.SendError(a, new LabelProvider12());
            }
            else {
                for (i = 0; i < sourceText.Size(); i++) {
                    targetText.SetChar(textIndex.GetIntValue() + i, sourceText.CharAt(i));
                }
                targetText.SetState(true);
            }
        }
        else {
            ProtocolMessage.SendError(a, new NameOnlyHandler());
        }
        return true;
    }
}
