/// <summary>
/// Holds a nested FlagSource that forwards boolean reads and writes to its tiy field's eyoh and
/// eyoi methods.
/// </summary>
internal sealed class FlagAwaiter : nvc<bool> {
    private sealed class FlagSource {
        public tiy source;
        internal bool GetValue() {
            return source.eyoh();
        }
        internal void SetValue(bool value) {
            source.eyoi(value);
        }
    }
}
