/*
 * Receives a whole list of DiffOperation items in one Visit call.
 */
using System.Collections.Generic;
using DraneZo.Comparison;
internal interface IDiffVisitor {
    void Visit(List<DiffOperation> operations);
}
