/*
 * A list-backed stack of floats where Pop ignores an empty stack, Peek returns float.MinValue when
 * empty, and Sum adds values in push order.
 */
using System.Collections.Generic;

internal sealed class SampleStack {
    private List<float> values = new List<float>();

    internal SampleStack() {
    }

    internal void Push(float value) {
        this.values.Add(value);
    }
    internal void Pop() {
        if (this.values.Count == 0) {
            return;
        }
        this.values.RemoveAt(this.values.Count - 1);
    }
    internal float Peek() {
        if (this.values.Count > 0) {
            return this.values[this.values.Count - 1];
        }
        // float.MinValue is the most negative float, not zero, and cannot be told apart from a
        // pushed value equal to it.
        return float.MinValue;
    }
    internal float Sum() {
        float v = 0.0f;
        float current = 0.0f;
        var enumerator = this.values.GetEnumerator();
        while (enumerator.MoveNext()) {
            current = enumerator.Current;
            v += current;
        }
        return v;
    }
    internal void Reset() {
        this.values.Clear();
    }
}
