/*
 * Holds two counter values and exposes them as a pair of property entries under fixed names, with
 * no nested nodes.
 */
#pragma warning disable
using System.Collections.Generic;

internal sealed class ValuePair3 : IGlyphTables {
    private CounterHolder firstValue;

    private CounterHolder secondValue;

    internal CounterHolder GetFirstValue() {
        return this.firstValue;
    }

    internal void SetFirstValue(CounterHolder value) {
        this.firstValue = value;
    }

    internal CounterHolder GetSecondValue() {
        return this.secondValue;
    }

    internal void SetSecondValue(CounterHolder value) {
        this.secondValue = value;
    }

    public PropertyEntry2[] GetTablesA() {
        System.Collections.Generic.List<PropertyEntry2> entries = new System.Collections.Generic.List<PropertyEntry2>();
        // Each counter is passed as an INameProvider through an explicit cast, and a null value
        // passes through unchanged. The list is rebuilt on every call, so it reflects the current
        // values.
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580726392), (INameProvider)this.firstValue));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580672697), (INameProvider)this.secondValue));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[0];
    }
}
