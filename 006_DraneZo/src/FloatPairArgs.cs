/*
 * Declares a record layout of exactly two float fields, in that order.
 */
using System;
using System.Collections.Generic;

internal abstract class FloatPairArgs : RecordReaderBase2 {
    protected override List<Type> GetFieldTypes() {
        return new List<Type>{ typeof(float), typeof(float) };
    }
}
