/// <summary>
/// Executes a curve operator. With a current point on the current scope, it reads six numeric
/// operands and appends a curve whose three points are successive offsets from that point. Without
/// a current point, it reports an error through ProtocolMessage. TryPopMarker runs in both cases,
/// and Process returns true.
/// </summary>
[System.Serializable]
internal sealed class TransformOperation2 : SerializedState2, System.Runtime.Serialization.ISerializable
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580569194);
    }

    private void InitializeAllowedTypes()
    {
        // Six NumericValue3 entries, matching the six operands Process reads.
        allowedTypes = new System.Type[] { typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3) };
    }

    /// <summary>
    /// Applies the operator to operands
    /// </summary>
    public override bool Process(ExecutionContext page)
    {
        var lineMatrix = page.GetCurrentScope().GetCurrentPoint();
        if(lineMatrix == null)
        {
            ProtocolMessage.SendError(page, new BlankStringRule());
        }
        else
        {
            float y = lineMatrix.Value.Y, x = lineMatrix.Value.X;
            float vertIndent, horIndent, boxWidth, boxHeight, vertOffset, horOffset;
            // The six operands come from six successive PeekDnh calls, assigned in the order
            // written here.
            horIndent = page.PeekDnh().ToSingle();
            vertIndent = page.PeekDnh().ToSingle();
            boxHeight = page.PeekDnh().ToSingle();
            boxWidth = page.PeekDnh().ToSingle();
            vertOffset = page.PeekDnh().ToSingle();
            horOffset = page.PeekDnh().ToSingle();
            // Each point adds to the one before it. If the current point is (10, 20) and the reads
            // yield 1 to 6 in turn, the curve runs through (16, 25), (20, 28) and (22, 29).
            page.GetCurrentScope().GetPath().CurveTo(x + horOffset, y + vertOffset, x + horOffset + boxWidth, y + vertOffset + boxHeight, x + horOffset + boxWidth + vertIndent, y + vertOffset + boxHeight + horIndent);
        }
        page.TryPopMarker();
        return true;
    }
}
