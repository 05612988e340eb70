/// <summary>
/// Exposes an attached tag object and redeclares Equals within the contract.
/// </summary>
internal interface ITaggable
{
    object GetTag();

    bool Equals(object other);
}
