/// <summary>
/// Evaluates an array literal into a new ObjectSet. Create returns one shared EmptyArrayLiteral
/// when the node has no elements. Otherwise the first Evaluate converts the node's elements into
/// expressions once and caches them. Each later Evaluate builds a fresh array: plain elements go in
/// order, holes keep null slots, and spread sources are spliced in by bulk copy or item by item
/// through SpreadElementWriter.
/// </summary>
internal sealed class ArrayLiteral : ExpressionBase {
    /// <summary>
    /// Set by Initialize when any element node is a spread. It switches Evaluate from presizing the
    /// array to growing it.
    /// </summary>
    private bool hasSpread;
    private bool initialized;
    /// <summary>
    /// Stays empty until the first Evaluate. A null entry marks an element node that was null.
    /// </summary>
    private ExpressionBase[] elements = global::System.Array.Empty<ExpressionBase>();

    private ArrayLiteral(ArrayExpressionNode arrayNode)
        : base(arrayNode) {
    }

    public static ExpressionBase Create(ArrayExpressionNode arrayNode) {
        if (arrayNode.GetElements().Count == 0) {
            return ArrayLiteral.EmptyArrayLiteral.Instance;
        }
        return new ArrayLiteral(arrayNode);
    }

    private void Initialize() {
        ReadOnlyArray<ListBackedPropertyHost> items = ((ArrayExpressionNode)Node).GetElements();
        elements = new ExpressionBase[items.Count];
        for (int num = 0; num < elements.Length; num++) {
            ListBackedPropertyHost item = items[num];
            if (item != null) {
                elements[num] = ExpressionBase.FromNode(item);
                if (item.GetKind() == NodeKind5.SpreadElement) {
                    hasSpread = true;
                }
            }
        }
        initialized = true;
    }

    protected override object Evaluate(EvaluationContext2 context) {
        if (!initialized) {
            Initialize();
            initialized = true;
        }
        Context6 runtime = context.Runtime;
        // With spreads the final length is unknown, so the array starts at 0 and grows. Without
        // them it is presized to the element count.
        ObjectSet result = runtime.GetRealm().GetIntrinsics().GetArrayFactory()
            .CreateArray(hasSpread ? 0u : ((uint)elements.Length), null);
        uint num = 0u;
        foreach (ExpressionBase element in elements) {
            if (element == null) {
                // A hole still takes a slot, so later elements keep their positions.
                result.SetItem(num++, null, false);
                continue;
            }
            if (hasSpread && element is NamedReference7) {
                ((NamedReference7)element).TryResolve(context, out ScriptValue2 resolved, out ResolvedSymbol symbol);
                ObjectSet spreadArray = resolved as ObjectSet;
                // Array sources are bulk-copied. For [x, ...b] with 3 items in b, x lands at 0 and
                // num is 1, so newLength is 4, b fills slots 1 to 3 and num ends at 4.
                if (spreadArray != null) {
                    uint spreadLength = spreadArray.GetLength();
                    uint newLength = num + spreadLength;
                    result.EnsureLength(newLength, false);
                    result.CopyItems(spreadArray, 0u, num, spreadLength);
                    num += spreadLength;
                    result.SetLength((ulong)newLength);
                } else {
                    // Any other resolved value is walked item by item, and the writer's count
                    // moves num past what it wrote.
                    SpreadElementWriter writer = new SpreadElementWriter(runtime, result, symbol, num);
                    writer.Execute();
                    num += writer.count;
                }
            } else {
                ScriptValue2 value = element.Emit(context);
                result.SetItem(num++, value, false);
            }
        }
        // Since the array began at length 0, its length is set to exactly the slots written.
        if (hasSpread) {
            result.SetLength((ulong)num);
        }
        return result;
    }

    private sealed class SpreadElementWriter : StreamWorker {
        private readonly ObjectSet target;
        private long position;

        internal uint count;

        public SpreadElementWriter(Context6 runtime, ObjectSet target, ResolvedSymbol symbol, long start)
            : base(runtime, symbol, 0) {
            this.target = target;
            // Starts one before start because ProcessItem increments first, so start 2 puts the
            // first item at 2.
            position = start - 1;
        }

        protected override void ProcessItem(ScriptValue2[] args, ScriptValue2 item) {
            position++;
            count++;
            target.SetItem((uint)position, item, false);
        }
    }

    internal sealed class EmptyArrayLiteral : ExpressionBase {
        public static ArrayLiteral.EmptyArrayLiteral Instance = new ArrayLiteral.EmptyArrayLiteral();

        /// <summary>
        /// Both members build a new empty array on each call, so callers of the shared instance
        /// never share one array.
        /// </summary>
        protected override object Evaluate(EvaluationContext2 context) {
            return new ObjectSet(context.Runtime, global::System.Array.Empty<ScriptValue2>());
        }

        public override ScriptValue2 Emit(EvaluationContext2 context) {
            return new ObjectSet(context.Runtime, global::System.Array.Empty<ScriptValue2>());
        }
    }
}
