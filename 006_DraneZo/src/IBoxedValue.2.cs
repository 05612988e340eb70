internal interface IBoxedValue
{
    /// <summary>
    /// Returns object, so a value-type result comes back boxed.
    /// </summary>
    object GetValue();
}
