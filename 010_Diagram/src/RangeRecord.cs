/// <summary>
/// Base for records that carry min and max float arrays checked against two counts. The constructor
/// validates min against the first count and max against the second before storing them.
/// WriteRangeData writes the subclass's kind and both arrays ahead of the base data.
/// </summary>
internal abstract class RangeRecord : MaskEncoder {
    private readonly int firstCount;
    private readonly int secondCount;
    private readonly float[] minValues;
    private readonly float[] maxValues;

    internal RangeRecord(BlockContext context, int first, int second, float[] min, float[] max) : base(context) {
        firstCount = first;
        secondCount = second;
        ValidateRanges(min, GetFirstCount());
        minValues = min;
        ValidateRanges(max, GetSecondCount());
        maxValues = max;
    }

    private static void ValidateRanges(float[] values, int count) {
        // For count 2, {0,1,3,5} passes: its length of 4 is a multiple of 2 and at least 4, and
        // 0<=1 and 3<=5 hold. {0,1,5,3} fails the pair check. A count of 0 makes the modulo throw
        // DivideByZeroException.
        if (values.Length % count != 0 || values.Length < count * 2) {
            throw new System.ArgumentException(StringTable.GetString2(-231355928));
        }

        for (int i = 0; i < count; i++) {
            if (values[i * 2] > values[i * 2 + 1]) {
                throw new System.ArgumentException(StringTable.GetString2(-231355959));
            }
        }
    }

    internal override void WriteRangeData(StringTableWriter writer) {
        writer.WriteValue(StringTable.GetString2(-231355992), RecordKind());
        writer.WriteValue(StringTable.GetString2(-231355980), minValues);
        writer.WriteValue(StringTable.GetString2(-231356022), maxValues);
        base.WriteRangeData(writer);
    }

    internal float[] GetMinValues() {
        return minValues;
    }

    internal float[] GetMaxValues() {
        return maxValues;
    }

    internal int GetFirstCount() {
        return firstCount;
    }

    internal int GetSecondCount() {
        return secondCount;
    }

    protected abstract int RecordKind();
}
