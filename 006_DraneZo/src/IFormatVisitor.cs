/// <summary>
/// Visitor over number format elements, with one Visit overload per element type from sections and
/// literals to fractions and exponents; each returns an object, so a visitor can build a result per
/// element.
/// </summary>
internal interface IFormatVisitor
{
    object Visit(FormatSection item);
    object Visit(FormatText item);
    object Visit(FormatLiteral item);
    object Visit(FormatNumber item);
    object Visit(FormatDate item);
    object Visit(FormatTime item);
    object Visit(FormatColor item);
    object Visit(FormatCondition item);
    object Visit(FormatPercent item);
    object Visit(FormatFraction item);
    object Visit(FormatExponent item);
    object Visit(FormatDigit item);
    object Visit(FormatGeneral item);
}
