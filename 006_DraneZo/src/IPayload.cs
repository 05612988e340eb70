/// <summary>
/// Every member is a getter, so a payload cannot be changed through this interface.
/// </summary>
internal interface IPayload
{
    string GetTag();

    bool IsCompressed();

    SerializeContext GetHeader();

    byte[] GetData();
}
