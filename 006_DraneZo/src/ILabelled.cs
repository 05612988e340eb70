internal interface ILabelled
{
    /// <summary>
    /// Sets the source element; GetTag returns a plain string.
    /// </summary>
    void SetSource(BaseElement2 source);
    string GetTag();
}
