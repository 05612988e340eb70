/// <summary>
/// Declares the record layout for the base reader as two single-precision float fields, in that
/// order.
/// </summary>
abstract class FloatPairOperation : RecordReaderBase2
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Collections.Generic.List<System.Type> GetFieldTypes() { return new System.Collections.Generic.List<System.Type>() { typeof(System.Single), typeof(System.Single) }; }
}
