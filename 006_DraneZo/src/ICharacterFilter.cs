/// <summary>
/// Decides for one lci value whether it passes, returning true to accept it.
/// </summary>
internal interface ICharacterFilter
{
    bool Accept(lci character);
}
