/*
 * A COM-visible dispatch interface that exposes node iterator and tree walker factories, each
 * under one script binding name with three overloads.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.IInspectable)]
internal interface IDocumentTraversal
{
    /// <summary>
    /// All three createNodeIterator overloads share one binding name and differ only in how many of
    /// root, whatToShow and filter they take.
    /// </summary>
    [BindingName("createNodeIterator")]
    INodeIterator CreateNodeIterator(EvaluationContext2 root);

    [BindingName("createNodeIterator")]
    INodeIterator CreateNodeIterator(EvaluationContext2 root, long whatToShow);

    [BindingName("createNodeIterator")]
    INodeIterator CreateNodeIterator(EvaluationContext2 root, long whatToShow, IEvaluator filter);

    /// <summary>
    /// The createTreeWalker overloads follow the same pattern, adding whatToShow and then filter
    /// after root.
    /// </summary>
    [BindingName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(EvaluationContext2 root);

    [BindingName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(EvaluationContext2 root, long whatToShow);

    [BindingName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(EvaluationContext2 root, long whatToShow, IEvaluator filter);
}
