internal interface IOptionSetting
{
    bool IsEnabled();

    bool IsLocked();

    /// <summary>
    /// The getters take no name, while Enable and Lock each take one.
    /// </summary>
    void Enable(string name);

    void Lock(string name);
}
