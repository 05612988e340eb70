/// <summary>
/// Orders two WordBox items. Each is taken from its object argument or, when that is
/// StringOps.Missing, from its double argument. The larger Y sorts first, then the smaller X, and
/// equal Y and X give 0. For example, first Y 10 against second Y 5 gives -1.
/// </summary>
internal sealed class EntryComparer : ArgumentDispatcher {
    public static EntryComparer Instance;

    /// <inheritdoc />
    public override double CallTwoDouble(double firstValue, object first, double secondValue, object second) {
        WordBox item = second == StringOps.Missing ? (WordBox)(object)secondValue : (WordBox)second;
        WordBox item2 = first == StringOps.Missing ? (WordBox)(object)firstValue : (WordBox)first;
        if (item2.Y > item.Y) {
            return -1d;
        }

        if (item2.Y < item.Y) {
            return 1d;
        }

        if (item2.Y == item.Y) {
            if (item2.X < item.X) {
                return -1d;
            }

            if (item2.X > item.X) {
                return 1d;
            }
        }

        return 0d;
    }
}
