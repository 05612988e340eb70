/// <summary>
/// Abstract guk subclass whose derived types must implement Validate, returning a bool for a daq.
/// </summary>
abstract class ValidatorBase : guk
{
    
    public abstract bool Validate(daq p0);
}
