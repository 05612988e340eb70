/*
 * Passes the context's color to the state when it has one, and otherwise passes its index.
 */
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using DraneZo;

internal sealed class ConditionalAction : GuardedOperation {
    protected override void Execute()
    {
        // The context must be a StreamRefFactory; otherwise factory is null and the next line
        // throws.
        StreamRefFactory factory = GetContext() as StreamRefFactory;
        if (factory.HasColor()) { GetState().bcri().gqzt(factory.GetColor()); return; }
        GetState().bcri().gqzk(factory.GetIndex());
    }
}
