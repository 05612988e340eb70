/// <summary>
/// Pairs an ArgbColor named unit with a float amount, both readable and replaceable through
/// same-named getter and setter overloads.
/// </summary>
internal sealed class UnitValue
{
    #region Constructors and Destructor

    public UnitValue(ArgbColor unit, float amount)
    {
        this.unit = unit;
        this.amount = amount;
    }

    #endregion

    #region Public Methods

    public ArgbColor Unit()
    {
        return unit;
    }

    public void Unit(ArgbColor unit)
    {
        this.unit = unit;
    }

    public float Amount()
    {
        return amount;
    }

    public void Amount(float amount)
    {
        this.amount = amount;
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// The ArgbColor.Empty default is always overwritten by the constructor.
    /// </summary>
    private ArgbColor unit = ArgbColor.Empty;
    private float amount;

    #endregion
}
