/// <summary>
/// Combines IPathCollection and IPageContext2 and adds access to a DraneZo.Resources object.
/// </summary>
internal interface ICommand2 : IPathCollection, IPageContext2
{
	DraneZo.Resources Resources();
}
