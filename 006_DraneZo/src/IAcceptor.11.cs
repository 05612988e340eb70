/// <summary>
/// Accept takes an mve and answers with a bool; GetPayload hands back an mve.
/// </summary>
internal interface IAcceptor
{
    bool Accept(mve p0);
    mve GetPayload();
}
