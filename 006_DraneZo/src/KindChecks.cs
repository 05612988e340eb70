/// <summary>
/// Static predicates on an integer kind: equal to 2; neither 1 nor 8; between 4 and 6 inclusive.
/// </summary>
internal abstract class KindChecks {
    public static bool IsTypeTwo(int kind) {
        return kind == 2;
    }

    public static bool IsNotTypeEightOrOne(int kind) {
        if (kind == 1) {
            return false;
        }
        return kind != 8;
    }

    public static bool IsInFourToSix(int kind) {
        return kind >= 4 && kind <= 6;
    }
}
