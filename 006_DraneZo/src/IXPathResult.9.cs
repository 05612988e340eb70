using System.Data.Common;
using System.Runtime.InteropServices;

/// <summary>
/// Mirrors the DOM XPathResult members by name; in that model only the value member matching
/// ResultType applies, iterateNext serves iterator results, and snapshotItem with snapshotLength
/// serves snapshot results.
/// </summary>
[ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IXPathResult
{
	/// <summary>
	///     resultType
	/// </summary>
	[DomProperty("resultType")]
	ResultType ResultType { get; }

	/// <summary>
	///     numberValue
	/// </summary>
	[DomProperty("numberValue")]
	double NumberValue { get; }

	/// <summary>
	///     stringValue
	/// </summary>
	[DomProperty("stringValue")]
	string StringValue { get; }

	/// <summary>
	///     booleanValue
	/// </summary>
	[DomProperty("booleanValue")]
	bool BooleanValue { get; }

	/// <summary>
	///     singleNodeValue
	/// </summary>
	[DomProperty("singleNodeValue")]
	[Browser]
	ElementRef2 SingleNodeValue { get; }

	/// <summary>
	///     invalidIteratorState
	/// </summary>
	[DomProperty("invalidIteratorState")]
	bool InvalidIteratorState { get; }

	/// <summary>
	///     snapshotLength
	/// </summary>
	[DomProperty("snapshotLength")]
	int SnapshotLength { get; }

	/// <summary>
	///     iterateNext
	/// </summary>
	[DomProperty("iterateNext")]
	ElementRef2 IterateNext();

	/// <summary>
	///     snapshotItem
	/// </summary>
	[DomProperty("snapshotItem")]
	[Browser]
	ElementRef2 SnapshotItem(int index);
}
