/// <summary>
/// Sets a koq value either by integer index or by string key.
/// </summary>
internal interface IKeyedSetter
{
    void SetItem(int index, koq value);

    void SetItem(string key, koq value);
}
