/// <summary>
/// A comparison callback that orders two values by three parts taken with StringOps.GetPart.
/// Missing values are first replaced by their double arguments. The first part sorts ascending, and
/// the second and third (compared as int) sort descending. Each later part decides only on a tie,
/// and a full tie gives 0.
/// </summary>
internal sealed class ValueComparer6 : ArgumentDispatcher
{
    public static ValueComparer6 Instance;

    public override double CallTwoDouble(double d1, object value1, double d2, object value2)
    {
        // Missing is tested with object ==, so only that exact instance triggers substitution.
        object second = value2 == StringOps.Missing ? (object)d2 : value2;
        object first = value1 == StringOps.Missing ? (object)d1 : value1;
        if (StringOps.GetPart(first, StringDecoder2.GetString(1581166661), 847852583, true) < StringOps.GetPart(second, StringDecoder2.GetString(1581166661), 847852583, true)) return -1d;
        if (StringOps.GetPart(first, StringDecoder2.GetString(1581166661), 847852583, true) > StringOps.GetPart(second, StringDecoder2.GetString(1581166661), 847852583, true)) return 1d;

        // For example, equal first parts with second parts 5 and 3 give -1, placing the larger one
        // first.
        if (StringOps.GetPart(first, StringDecoder2.GetString(1581218582), 4202101, true) > StringOps.GetPart(second, StringDecoder2.GetString(1581218582), 4202101, true)) return -1d;
        if (StringOps.GetPart(first, StringDecoder2.GetString(1581218582), 4202101, true) < StringOps.GetPart(second, StringDecoder2.GetString(1581218582), 4202101, true)) return 1d;

        if ((int)StringOps.GetPart(first, StringDecoder2.GetString(1580710985), 1041537810, true) > (int)StringOps.GetPart(second, StringDecoder2.GetString(1580710985), 1041537810, true)) return -1d;
        if ((int)StringOps.GetPart(first, StringDecoder2.GetString(1580710985), 1041537810, true) < (int)StringOps.GetPart(second, StringDecoder2.GetString(1580710985), 1041537810, true)) return 1d;
        return 0d;
    }
}
