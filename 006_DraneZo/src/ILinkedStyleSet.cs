using System.Runtime.InteropServices;
using DraneZo.Annotations;
using System.Collections.Generic;
using DraneZo.Text;
using DraneZo.Tagged;

[ComVisible(true)]
[Scope(ElementKind.Default)]
internal interface ILinkedStyleSet : ParseContext2
{
	/// <summary>
	/// Get Head.
	/// </summary>
	DiagnosticContext GetHead();
	/// <summary>
	/// Set Head.
	/// </summary>
	void SetHead(DiagnosticContext value);
	/// <summary>
	/// Get Tail.
	/// </summary>
	DiagnosticContext GetTail();
	/// <summary>
	/// Set Tail.
	/// </summary>
	void SetTail(DiagnosticContext value);
	/// <summary>
	/// The children list and history list are returned as concrete collections, so callers can
	/// mutate them directly.
	/// </summary>
	System.Collections.Generic.List<RenderProcessorBase> GetChildren();
	System.Collections.Generic.LinkedList<DiagnosticContext> GetHistory();
	/// <summary>
	/// Membership test by name across the linked set.
	/// </summary>
	bool Contains(string name);
}
