/*
 * Script-visible DOM NodeIterator. It exposes the reference node and the pointer-before flag as
 * properties, steps with nextNode and previousNode, and supports detach, plus INodeIterator2 and
 * IDisposable.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Element]
[BindingName("NodeIterator")]
[ComPolicy(CompatibilityMode.Extended)]
internal interface INodeIterator : INodeIterator2, System.IDisposable {
  [BindingName("referenceNode")]
  EvaluationContext2 ReferenceNode { get; }
  [BindingName("pointerBeforeReferenceNode")]
  bool PointerBeforeReferenceNode { get; }
  [BindingName("nextNode")]
  EvaluationContext2 NextNode();
  [BindingName("previousNode")]
  EvaluationContext2 PreviousNode();
  [BindingName("detach")]
  void Detach();
}
