/// <summary>
/// Holds the data of a layout element identified by an id and kind passed to SizedElementBase. This
/// covers an anchor table, 16-bit width and height, start and end counter maps and indices, and a
/// list of segments, all exposed through getters. GetSegments copies the list into a new array on
/// each call, so changes to that array leave the list untouched. GetKindName returns a decoded
/// constant string.
/// </summary>
internal sealed class RunLayout : SizedElementBase {
    private RangeTable4 anchor;
    private ushort width;
    private ushort height;
    private CounterMap start;
    private CounterMap end;
    private int startIndex;
    private int endIndex;
    private readonly System.Collections.Generic.List<ItemList15> segments = new System.Collections.Generic.List<ItemList15>();
    internal RunLayout(long id, int kind) : base(id, kind) {
    }
    internal RangeTable4 GetAnchor() {
        return anchor;
    }
    internal ushort GetWidth() {
        return width;
    }
    internal ushort GetHeight() {
        return height;
    }
    internal CounterMap GetStart() {
        return start;
    }
    internal CounterMap GetEnd() {
        return end;
    }
    internal int GetStartIndex() {
        return startIndex;
    }
    internal int GetEndIndex() {
        return endIndex;
    }
    internal ItemList15[] GetSegments() {
        return segments.ToArray();
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName() {
        return StringDecoder2.GetString(1580479286);
    }
}
