/// <summary>
/// Single-method contract turning one ecy value into one uqe value.
/// </summary>
internal interface ICodec
{
    uqe Transform(ecy inse);
}
