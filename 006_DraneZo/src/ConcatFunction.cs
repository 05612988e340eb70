/// <summary>
/// Joins exactly three arguments into one string value: a fixed prefix, then the arguments with the
/// same fixed separator between them, then a fixed suffix. A null argument contributes nothing,
/// because string.Concat treats null as empty. The result is wrapped in the document context of the
/// active scope. DefaultValues reports zero width, a ratio of 255, and zero for every measured
/// argument.
/// </summary>
internal sealed class ConcatFunction : PathElement {
    public sealed override int GetSize() {
        return 3;
    }

    public sealed override IMeasurable2 GetEntries() {
        return new ConcatFunction.DefaultValues();
    }

    public sealed override Value2 Evaluate(Value2[] arguments, ScopeContext scope) {
        DocumentContext2 context = scope.GetActiveScope();

        return ValueFactory.Create(
            context, string.Concat(
                StringDecoder2.GetString(1580679879), arguments[0] ?. ToString(),
                StringDecoder2.GetString(1580709144), arguments[1] ?. ToString(),
                StringDecoder2.GetString(1580709144), arguments[2] ?. ToString(), StringDecoder2.GetString(1580704161)
            )
        );
    }

    internal sealed class DefaultValues : IMeasurable2 {
        public int GetWidth() {
            return 0;
        }

        public double GetRatio() {
            return 255d;
        }

        public int Measure(Argument2 argument) {
            return 0;
        }
    }
}
