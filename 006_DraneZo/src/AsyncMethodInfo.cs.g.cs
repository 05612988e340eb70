internal class CachedResult<T> where T : struct, System.IEquatable<T> {
    private T value;
    public CachedResult(T value) {
        this.value = value;
    }
    internal T GetValue() {
        return value;
    }
    public override int GetHashCode() {
        return value.GetHashCode();
    }
}
