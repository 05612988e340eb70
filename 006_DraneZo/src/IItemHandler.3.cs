/// <summary>
/// Single-method contract that handles one aatu item.
/// </summary>
internal interface IItemHandler
{
    void Handle(global::aatu item);
}
