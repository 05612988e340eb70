/// <summary>
/// Counts BeginScope calls since the last EndScope and throws once the limit is exceeded. A limit
/// of 0 or less disables the check.
/// </summary>
internal sealed class ThrottledCounter : ScopeBase {
    /* Fields */
    private int count;
    private int limit;

    internal ThrottledCounter(int maxBuffer) {

        SetLimit(maxBuffer);
    }

    /* Methods */

    internal int GetLimit() {
        var current = limit;

        return current;
    }

    internal void SetLimit(int value) {

        limit = value;
    }

    public override void BeginScope() {

        if (GetLimit() > 0) {

            // Compares the value before the increment, so with limit 3 the fifth call fails
            // (previous = 4).
            var previous = count++;

            if (previous > GetLimit())
                ThrowHelper2.ThrowUnspecified();
        }
    }

    public override void EndScope() {

        // Resets rather than decrements, so nested scopes share one count.
        count = 0;
    }
}
