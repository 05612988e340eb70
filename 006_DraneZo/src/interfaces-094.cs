/*
 * Declares contracts and plain records for an object model in which IPropertyDictionary maps
 * strings to PdfObject values. The file also covers an offset-and-bytes chunk record, a layout
 * record, an on/off toggle, glyph-based factories, a readiness hook, plugin ordering by type and a
 * clonable style builder.
 */
#pragma warning disable

internal interface INullableFlags
{
	// -------------------- Methods

	 bool IsIndirect();

	 bool IsModified();

	 INamedNodeCollection GetNamedNodes();

	 /// <summary>
	 /// Returns Nullable&lt;int&gt;, so an implementer can report that there is no object number
	 /// with null instead of a sentinel value.
	 /// </summary>
	 System.Nullable<int> GetObjectNumber();
}

/// <summary>
/// Only public fields with no checks; nothing here ties Length to Data.Length.
/// </summary>
internal sealed class ImageChunk
{
	public long Offset;

	public int Length;

	public byte[] Data;

	public int Flags;
}

internal interface IToggleable
{
	// -------------------- Methods

	 bool IsEnabled();

	 void IsEnabled(bool p0);
}

/// <summary>
/// The where clause limits T0 to ElementBase5 or types derived from it. The Create overloads take
/// two Glyph arrays, two uint arrays or two uint-keyed Glyph dictionaries, each with a string.
/// </summary>
internal interface IStyleFactory<T0> where T0 : ElementBase5
{
	// -------------------- Methods

	 T0 Create(Glyph[] p0, Glyph[] p1, string p2);

	 T0 Create(uint[] p0, uint[] p1, string p2);

	 T0 Create(System.Collections.Generic.IDictionary<uint, Glyph> p0, System.Collections.Generic.IDictionary<uint, Glyph> p1, string p2);

	 T0 CreateDefault();

	 T0 CreateEmpty();
}

/// <summary>
/// Enumerating it yields KeyValuePair&lt;string, PdfObject&gt; entries, so foreach gives each key
/// together with its value.
/// </summary>
internal interface IPropertyDictionary : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
	// -------------------- Methods

	 INamedValue GetName();

	 PdfObject GetParentObject();

	 IToggleable2 GetPrimaryToggle();

	 IToggleable2 GetSecondaryToggle();

	 bool IsModified();

	 bool IsIndirect();

	 IBufferOperations GetBuffer();
}

/// <summary>
/// IsReady can be set from outside as well as read, next to the OnReady callback hook.
/// </summary>
internal interface IReadyNotifier : ICssStyleSheet, eru
{
	// -------------------- Methods

	 void Initialize(string p0);

	 bool IsReady
	{
		get;

		set;
	}

	 void OnReady(System.Action p0);
}

/// <summary>
/// Each generic method accepts only types assignable to T0, so a wrong registration type is
/// rejected when the code is built. OnTop and OnBottom take no type.
/// </summary>
internal interface IPluginOrdering<T0>
{
	// -------------------- Methods

	void InsteadOf<TRegistrationType>() where TRegistrationType : T0;

	void Before<TRegistrationType>() where TRegistrationType : T0;

	void After<TRegistrationType>() where TRegistrationType : T0;

	void OnTop();

	void OnBottom();
}

/// <summary>
/// Offers only InsteadOf from IPluginOrdering, with the same T0 constraint.
/// </summary>
internal interface IPluginInsertion<T0>
{
	// -------------------- Methods

	void InsteadOf<TRegistrationType>() where TRegistrationType : T0;
}

internal interface IStyleBuilder : IDocumentWriter3
{
	// -------------------- Methods

	 ColorValue6 Build(IGraphicsFactory3 p0, INodeOperation p1);

	 IStyleBuilder Clone();

	 System.Collections.Generic.List<INodeOperation> GetFilters();

	 void SetFilters(System.Collections.Generic.List<INodeOperation> p0);
}

/// <summary>
/// Start, End and Capacity are long and the other fields are int; all of them start at 0.
/// </summary>
internal sealed class LayoutMetrics2
{
	public int Id;

	public long Start;

	public int Level;

	public int Spacing;

	public int Depth;

	public long End;

	public long Capacity;
}
