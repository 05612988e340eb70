/// <summary>
/// Picks a looked-up phrase from the hundreds part of the absolute value, for example 150 / 100 =
/// 1, with a sign-dependent prefix in some cases. Zero returns early. One static builder is cleared
/// and reused on every call. int.MinValue makes Math.Abs throw OverflowException.
/// </summary>
internal sealed class NumberWordWriter
{
private static readonly System.Text.StringBuilder builder = new System.Text.StringBuilder();

internal static string ToWords(int number) {
if (number == 0) {
return StringTable5.Lookup(-843633372);
}
builder.Length = 0;
switch (System.Math.Abs(number) / 100) {
case 0:
if (number < 0) {
builder.Append(StringTable5.Lookup(-843633354));
}
builder.Append(StringTable5.Lookup(-844717900));
break;
case 1:
if (number < 0) {
builder.Append(StringTable5.Lookup(-843633210));
}
builder.Append(StringTable5.Lookup(-844717755));
break;
case 2:
if (number > 0) {
builder.Append(StringTable5.Lookup(-843633196));
}
builder.Append(StringTable5.Lookup(-844942686));
break;
default:
builder.Append(StringTable5.Lookup(-844686815));
break;
}
return builder.Append(StringTable5.Lookup(-843633179)).ToString();
}
}
