/// <summary>
/// Returns a primary value and a secondary PathElement.
/// </summary>
internal interface IDualAccessor
{
    qfi GetPrimary();

    PathElement GetSecondary();
}
