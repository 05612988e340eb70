/*
 * Takes a whole list of DraneZo.Comparison.DiffOperation values in one ApplyOperations call.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

internal interface IDiffSink
{
    void ApplyOperations( System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations );
}
