/// <summary>
/// Returns the pages as an array of OperatorOperand values.
/// </summary>
internal interface IPageSource
{
    OperatorOperand[] GetPages();
}
