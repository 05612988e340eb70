/// <summary>
/// Abstract base for flag-carrying operands whose subclasses supply a byte payload.
/// </summary>
abstract class BinaryBlockBase : FlagOperand, IPayloadHolder {
    public abstract byte[] Payload();
    internal BinaryBlockBase(bool flag) : base(flag) {
    }
}
