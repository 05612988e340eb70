/// <summary>
/// Its one override adds an AutoLinkTokenizer to the builder, chained with a TaskListBlockParser.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Scope((ElementKind)1)]
internal sealed class ElementVisitor2 : ComponentBase2
{
public override void __n723ae55edd3abffd87e1ee6b(IFluentBuilder node)
{
node.Add15<AutoLinkTokenizer>().With<TaskListBlockParser>();
}
}
