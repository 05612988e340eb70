/// <summary>
/// Declares applying, removing, updating and clearing formats, where apply takes a replace flag.
/// </summary>
internal interface IFormatApplier {
    void Apply(IFormatInfo format, bool replace);

    void Remove(IFormatInfo format);

    void Update(IFormatInfo format);

    void Clear();
}
