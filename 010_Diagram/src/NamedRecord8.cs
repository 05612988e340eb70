/// <summary>
/// A TextNodeBase with fixed constructor arguments, whose GetOpacity override always returns the
/// character code of 'z' as a byte.
/// </summary>
sealed class NamedRecord8 : TextNodeBase
{
    #region construction functions

    public NamedRecord8()
        : base(0, StringTable.GetString2(-231434106), 16550)
    {
    }

    #endregion construction functions

    #region Methods

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOpacity()
    {
        return (byte)'z';
    }

    #endregion Methods


}
