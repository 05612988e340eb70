/// <summary>
/// Tries to read an item from an IRequest; the position is passed by ref so the method can update
/// it.
/// </summary>
interface ISerializableRef
{
    bool TryReadItem(IRequest request, ref int position);
}
