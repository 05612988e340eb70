using System.Runtime.InteropServices;
using DraneZo.Tagged;
using DraneZo;

/// <summary>
/// Custom XPathResult interface.
/// <para>
/// Encapsulate XPathResult object.
/// </para>
/// </summary>
[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IXPathResult
{
	/// <summary>
	/// Get the resultType.
	/// </summary>
	[Tag("resultType")]
	ArgumentsInfo ResultType2 { get; }
	/// <summary>
	/// Get the numberValue.
	/// </summary>
	[Tag("numberValue")]
	double NumberValue2 { get; }
	/// <summary>
	/// Get the stringValue.
	/// </summary>
	[Tag("stringValue")]
	string StringValue2 { get; }
	/// <summary>
	/// Get the booleanValue.
	/// </summary>
	[Tag("booleanValue")]
	bool BooleanValue2 { get; }
	/// <summary>
	/// Get the singleNodeValue.
	/// </summary>
	[Tag("singleNodeValue")]
	[Exposed]
	Node4 SingleNodeValue2 { get; }
	/// <summary>
	/// Get the invalidIteratorState.
	/// </summary>
	[Tag("invalidIteratorState")]
	bool InvalidIteratorState2 { get; }
	/// <summary>
	/// Get the snapshotLength.
	/// </summary>
	[Tag("snapshotLength")]
	int SnapshotLength2 { get; }
	/// <summary>
	/// Iteration walks the result one node at a time; InvalidIteratorState signals that iteration
	/// can no longer continue.
	/// </summary>
	[Tag("iterateNext")]
	Node4 IterateNext();
	/// <summary>
	/// Snapshot access by index is bounded by SnapshotLength.
	/// </summary>
	[Tag("snapshotItem")]
	[Exposed]
	Node4 SnapshotItem(int index);
}
