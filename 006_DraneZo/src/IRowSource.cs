internal interface IRowSource
{
    /// <summary>
    /// Looks up a measure source by name.
    /// </summary>
    IMeasureSource GetSource(string name);
}
