/// <summary>
/// Supplies a heading string through a single getter.
/// </summary>
internal interface IHeadingProvider
{
    string GetHeading();
}
