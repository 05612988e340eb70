internal interface IUnsignedArraySource
{
    /// <summary>
    /// The elements are uint, so none is negative.
    /// </summary>
    uint[] GetUnsignedData();
}
