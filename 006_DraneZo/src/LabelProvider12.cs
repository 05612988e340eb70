/*
 * Supplies a fixed label read from a decoded string.
 */
using System;

[Serializable]
internal sealed class LabelProvider12 : DescriptorBase3 {
    public override string GetLabel() {
        var text = StringDecoder2.GetString(1580223317);
        return text;
    }
}
