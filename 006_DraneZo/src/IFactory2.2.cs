/// <summary>
/// Creates an ISetter from an OpenType table.
/// </summary>
interface IFactory2
{
    ISetter Create(OpenTypeTable table);
}
