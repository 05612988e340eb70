/// <summary>
/// Binds NodeFilter for scripts, and its acceptNode returns a short verdict for each node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("NodeFilter")]
[ComPolicy(CompatibilityMode.Full)]
internal interface IEvaluator
{
    [BindingName("acceptNode")]
    short AcceptNode(EvaluationContext2 node);
}
