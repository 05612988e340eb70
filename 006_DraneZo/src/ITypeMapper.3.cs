/// <summary>
/// Carries a value with source and target types and creates a ScalarStyle converter.
/// </summary>
internal interface ITypeMapper {
    object GetValue();
    System.Type GetSourceType();
    System.Type GetTargetType();
    ScalarStyle CreateConverter();
}
