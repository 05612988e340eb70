/*
 * An attribute with no members or data; the class itself is marked with [DataFlag].
 */
using System;

[DataFlag]
internal sealed class DataFlagAttribute : Attribute {
    public DataFlagAttribute() {
    }
}
