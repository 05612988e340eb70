/// <summary>
/// Evaluates a block node, either through one SyntaxHandler when auzy.cegt() holds exactly one item
/// or through an EvalSequence otherwise. Both are created lazily on the first Process call.
/// Declarations taken from the node are bound in a fresh scope around the evaluation, and Emit
/// forwards to Process.
/// </summary>
internal sealed class RenderOperation : WrapperBase<BlockNode2> {
    private EvalSequence sequence;
    private SyntaxHandler handler;
    private System.Collections.Generic.List<Declaration> declarations;
    protected override void Initialize(EvaluationContext2 a) {
        declarations = DeclarationTable.gqmg(auzy);
        if (auzy.cegt().Count == 1) {
            handler = SyntaxHandler.Create(auzy.cegt()[0]);
            return;
        }
        sequence = new EvalSequence((FillableResource)auzy, auzy.cegt());
    }
    public GraphicsState6 Process(EvaluationContext2 a) {
        if (sequence == null && handler == null) {
            Initialize(a);
        }
        DataValueBase b = null;
        Context6 c = a.efcm;
        KeyedRegistry2 d;
        // Declarations are bound in a new scope for the evaluation, and the previous scope is put
        // back afterwards, also when evaluation throws.
        if (declarations != null) {
            b = c.fiub().fhll;
            d = BinderFactory.dpkp(c, c.fiub().fhll, false);
            EvalSequence.BindDeclarations(d, declarations);
            c.fivu(d);
        }
        GraphicsState6 e = new GraphicsState6();
        try {
            if (handler != null) {
                e = EvaluateSingle(a);
            } else if (sequence != null) {
                e = sequence.EvaluateNext(a);
            }
        } finally {
            // Restores the saved scope only when one was captured, that is, when declarations
            // exist and the previous value was non-null.
            if ((ScriptValue2)b != (ScriptValue2)null) {
                c.fivu(b);
            }
        }
        return e;
    }
    private GraphicsState6 EvaluateSingle(EvaluationContext2 a) {
        GraphicsState6 b = new GraphicsState6();
        try {
            if (handler != null) {
                GraphicsState6 h = handler.Generate(a);
                b = h;
                // When a.efcm.fisq is set after generation, the result of ResolvePending replaces
                // the handler's own.
                if (a.efcm.fisq != null) {
                    GraphicsState6 i = EvalSequence.ResolvePending(a.efcm, handler);
                    b = i;
                }
            }
        } catch (System.Exception j) {
            // ExceptionBase errors become a result from HandleException. Other exceptions go to
            // the context's error handler. Without a handler, or if it declines, the original
            // exception is rethrown with its stack intact; otherwise an error result carries the
            // handler's record and the paint of b.
            if (j is ExceptionBase) {
                b = EvalSequence.HandleException(a, j, handler);
            } else {
                Context6 k = a.efcm;
                ErrorHandler l = k.fiuj().doty();
                WrappedException2 m;
                if (l == null || !l.__n4dfdb86ea5728b1dbc8c8d4e(k, j, out m)) {
                    throw;
                }
                if (b != null) {
                    return new GraphicsState6(ResultKind2.Error, m.GetRecord(), b.paint);
                }
            }
        }
        return b;
    }
    protected override GraphicsState6 Emit(EvaluationContext2 a) {
        return Process(a);
    }
}
