internal interface IRegistrar2
{
    /// <summary>
    /// Registration is by name only, and handling of duplicates is left to implementers.
    /// </summary>
    void Register(string name);
}
