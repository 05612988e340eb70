/// <summary>
/// Gives a name, a description and an erx owner.
/// </summary>
internal interface IIdentity
{
    string GetName();

    string GetDescription();

    erx GetOwner();
}
