/*
 * Records an owner, a position, a name and a value type, and supplies a zero-like default for that
 * type.
 */
using System;

internal sealed class TypedDefault {
    internal BlockKind owner;
    internal int index;
    internal string name;
    internal DataType2 valueType;
    internal TypedDefault(BlockKind owner, int index, string name, DataType2 valueType) {
        this.owner = owner;
        this.index = index;
        this.name = name;
        this.valueType = valueType;
    }
    /// <summary>
    /// Strings give the empty string, numbers give zero, booleans give false, dates give
    /// DateTime.MinValue and objects give null. Any other DataType2 value throws
    /// ProcessingException.
    /// </summary>
    internal object GetDefaultValue() {
        switch (valueType) {
        case DataType2.String:
            return string.Empty;
        case DataType2.Integer:
            return 0;
        case DataType2.Double:
            return 0d;
        case DataType2.Boolean:
            return false;
        case DataType2.DateTime:
            return System.DateTime.MinValue;
        case DataType2.Object:
            return null;
        default:
            throw new ProcessingException(ErrorCode.InvalidData, StringTable2.fmp(1901499304));
        }
    }
}
