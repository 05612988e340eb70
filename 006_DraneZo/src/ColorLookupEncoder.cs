/*
 * Builds a sampled lookup function from a table in which each row holds input values followed by
 * output values, and writes it out as 8-bit samples. Create scans every column for its minimum and
 * maximum, and uses them as the domain for inputs and the range for outputs. It then passes the
 * table to Resample, which rebuilds it as 256 evenly spaced rows when the input steps are uneven.
 * WriteEntries writes the sample count and the bits per sample. WriteData scales each value into
 * 0..255 and emits the output bytes row by row, then hands off to the base writer.
 */
using System;

internal sealed class ColorLookupEncoder : FunctionBase {
    /// <summary>
    /// Rows of inputCount input values followed by outputCount output values; after Create these
    /// may be the 256 resampled rows.
    /// </summary>
    private readonly float[][] samples;
    private readonly int sampleCount;
    /// <summary>
    /// Fixed at 8; WriteData throws for any other width.
    /// </summary>
    private readonly int bitsPerSample = 8;
    private ColorLookupEncoder(DocumentContext5 context, int inputCount, int outputCount, int count, float[][] table, float[] domain, float[] range) : base(context, inputCount, outputCount, domain, range) {
        samples = table;
        sampleCount = count;
    }
    internal static ColorLookupEncoder Create(DocumentContext5 context, float[][] table, int count, int inputCount, int outputCount) {
        int column, component, row;
        // Each row is read as width columns, inputs first, so every row must hold at least this
        // many values.
        int width = inputCount + outputCount;
        float[] minimums = new float[width];
        float[] maximums = new float[width];
        int index;
        // Starting at the infinities lets the first row set both bounds; with count 0 the domain
        // and range keep these infinite values.
        for (index = 0; index < width; index++) {
            minimums[index] = float.PositiveInfinity;
            maximums[index] = float.NegativeInfinity;
        }
        for (row = 0; row < count; row++) {
            for (component = 0; component < width; component++) {
                if (minimums[component] > table[row][component]) {
                    minimums[component] = table[row][component];
                }
                if (maximums[component] < table[row][component]) {
                    maximums[component] = table[row][component];
                }
            }
        }
        // Stored as min,max pairs: input column c fills domain[2c] and domain[2c+1], and output
        // column c fills range[2(c - inputCount)] and the next slot.
        float[] domain = new float[inputCount * 2];
        float[] range = new float[outputCount * 2];
        for (column = 0; column < width; column++) {
            if (column < inputCount) {
                domain[column * 2] = minimums[column];
                domain[column * 2 + 1] = maximums[column];
            } else {
                range[(column - inputCount) * 2] = minimums[column];
                range[(column - inputCount) * 2 + 1] = maximums[column];
            }
        }
        // A one-element array carries the row count into Resample and brings back the new count,
        // which becomes 256 if the table was rebuilt.
        int[] countHolder = new int[1];
        countHolder[0] = count;
        table = Resample(table, domain, range, countHolder, inputCount, outputCount);
        count = countHolder[0];
        return new ColorLookupEncoder(context, inputCount, outputCount, count, table, domain, range);
    }
    /// <summary>
    /// Supports a single input only. If the input steps are even, the table is returned unchanged.
    /// Otherwise 256 rows are placed at domain[0] + step * (domain width / 256), and each output is
    /// linearly interpolated between the two source rows around that input. For example, with lower
    /// row (0.4, 10) and upper row (0.6, 20), input 0.5 gives 10 / 0.2 * 0.1 + 10 = 15. The result
    /// is then clamped to that output's range pair.
    /// </summary>
    private static float[][] Resample(float[][] table, float[] domain, float[] range, int[] countHolder, int inputCount, int outputCount) {
        if (inputCount != 1) {
            throw new System.NotImplementedException(StringTable5.Lookup(-845088582));
        }
        int component, step;
        float[][] result = table;
        int previous, current, row;
        float[] spacing = new float[inputCount];
        if (HasIrregularSpacing(table, countHolder[0], inputCount, spacing)) {
            spacing[0] = (domain[1] - domain[0]) / 256f;
            result = new float[256][];
            for (row = 0; row < 256; row++) {
                result[row] = new float[inputCount + outputCount];
            }
            previous = -1;
            current = 0;
            // The source cursor only moves forward, which relies on the input column rising from
            // row to row. It advances until the source input reaches or passes the grid point, or
            // until the last row is reached.
            for (step = 0; step < 256; step++) {
                result[step][0] = domain[0] + step * spacing[0];
                while (current < countHolder[0] - 1 && result[step][0] > table[current][0]) {
                    current++;
                    previous++;
                }
                float lower;
                float upper = table[current][0];
                // Until the cursor has moved, previous is -1, and both the lower input and the
                // lower output are taken as 0.
                lower = previous >= 0 ? table[previous][0] : 0f;
                for (component = inputCount; component < outputCount + inputCount; component++) {
                    float upperValue = table[current][component];
                    float lowerValue = previous >= 0 ? table[previous][component] : 0f;
                    if (upper - lower != 0f) {
                        float delta = upperValue - lowerValue;
                        float span = upper - lower;
                        float offset = result[step][0] - lower;
                        result[step][component] = delta / span * offset + lowerValue;
                        if (result[step][component] < range[(component - inputCount) * 2]) {
                            result[step][component] = range[(component - inputCount) * 2];
                        }
                        if (result[step][component] > range[(component - inputCount) * 2 + 1]) {
                            result[step][component] = range[(component - inputCount) * 2 + 1];
                        }
                    } else {
                        result[step][component] = upperValue;
                    }
                }
            }
            countHolder[0] = 256;
        }
        return result;
    }
    /// <summary>
    /// Reports whether consecutive input differences vary, while leaving the smallest difference
    /// per input in spacing. With inputs 0, 0.5, 1.5 the differences are 0.5 then 1.0, and 1.0
    /// differs from the stored 0.5, so the result is true. Floats are compared exactly. With fewer
    /// than three rows there is at most one difference, so the result is false.
    /// </summary>
    private static bool HasIrregularSpacing(float[][] table, int count, int inputCount, float[] spacing) {
        int component, row, index;
        float difference;
        bool irregular = false;
        for (index = 0; index < inputCount; index++) {
            spacing[index] = float.PositiveInfinity;
        }
        for (row = 1; row < count; row++) {
            for (component = 0; component < inputCount; component++) {
                difference = table[row][component] - table[row - 1][component];
                if (difference != spacing[component] && spacing[component] != float.PositiveInfinity) {
                    irregular = true;
                }
                if (difference < spacing[component]) {
                    spacing[component] = difference;
                }
            }
        }
        return irregular;
    }
    internal override void WriteEntries(AttributeWriter writer) {
        base.WriteEntries(writer);
        // The sample count is written as a one-element array, one entry per input dimension since
        // only one input is supported.
        writer.SetEntry(StringTable5.Lookup(-845088396), new int[]{sampleCount});
        writer.SetEntry(StringTable5.Lookup(-845088392), bitsPerSample);
    }
    public override void WriteData(AttributeWriter writer) {
        if (bitsPerSample != 8) {
            throw new System.NotImplementedException(StringTable5.Lookup(-845088493));
        }
        int component, sample, row;
        double low;
        int entry, channel;
        byte[][] encoded = new byte[sampleCount][];
        for (row = 0; row < sampleCount; row++) {
            encoded[row] = new byte[GetInputCount() + GetOutputCount()];
        }
        for (component = 0; component < GetInputCount() + GetOutputCount(); component++) {
            double high;
            if (component < GetInputCount()) {
                low = GetDomain()[component * 2];
                high = GetDomain()[component * 2 + 1];
            } else {
                low = GetRange()[(component - GetInputCount()) * 2];
                high = GetRange()[(component - GetInputCount()) * 2 + 1];
            }
            // A zero-width interval uses scale 1, so every value there encodes as 0. Otherwise,
            // for example, low 0, high 2 and value 1 gives 127.5, which Math.Round rounds to even,
            // giving 128.
            double scale = high - low != 0d ? 255d / (high - low) : 1d;
            for (sample = 0; sample < sampleCount; sample++) {
                double value = samples[sample][component];
                encoded[sample][component] = (byte)System.Math.Round((value - low) * scale);
            }
        }
        // Only output columns are emitted; input columns are quantized but not written.
        for (entry = 0; entry < sampleCount; entry++) {
            for (channel = GetInputCount(); channel < GetInputCount() + GetOutputCount(); channel++) {
                WriteByte(encoded[entry][channel]);
            }
        }
        base.WriteData(writer);
    }
    protected override int GetFunctionType() {
        return 0;
    }
}
