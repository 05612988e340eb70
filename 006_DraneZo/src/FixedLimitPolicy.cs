/// <summary>
/// Supplies one lazily created shared instance whose GetMaxLength returns 100000 whatever index and
/// page are passed.
/// </summary>
internal sealed class FixedLimitPolicy : LengthValue2 {
    private static LengthValue2 instance;

    public static LengthValue2 GetInstance() {
        if (instance == null) {
            instance = new FixedLimitPolicy();
        }

        return instance;
    }

    public int GetMaxLength(int index, ElementBase4 page) {
        return 100000;
    }
}
