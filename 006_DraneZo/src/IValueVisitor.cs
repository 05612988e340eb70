/// <summary>
/// Visitor over thirteen value kinds, one method each, all returning object so that a single
/// visitor can produce any result type. Adding a kind means adding a method to every
/// implementation.
/// </summary>
internal interface IValueVisitor
{
    object VisitNumber(NumberValue value);
    object VisitString(StringValue value);
    object VisitBoolean(BooleanValue value);
    object VisitNull(NullValue value);
    object VisitArray(ArrayValue value);
    object VisitObject(ObjectValue value);
    object VisitProperty(PropertyValue value);
    object VisitFunction(FunctionValue value);
    object VisitReference(ReferenceValue value);
    object VisitDate(DateValue value);
    object VisitRegex(RegexValue value);
    object VisitUndefined(UndefinedValue value);
    object VisitError(ErrorValue value);
}
