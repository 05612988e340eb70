/// <summary>
/// Combines four inherited interfaces and adds access to a dictionary node and a list node.
/// </summary>
internal interface IBinding : IOperatorInfo, IPageContext2, tuy, szw
{
    IDictionaryNode GetDictionary();
    IListNode GetList();
}
