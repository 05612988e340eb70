internal interface IStyleSetter2
{
    /// <summary>
    /// Both methods address their entry by name alone.
    /// </summary>
    void SetValue(string name);

    void ClearValue(string name);
}
