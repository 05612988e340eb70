/*
 * Declares contracts for float-array math with range and step values, a collection adapter keyed
 * by int, string-named resource streams, and an abstract resolver that builds IRenderSettings from
 * three inputs.
 */
#pragma warning disable

internal interface IVectorMath
{
	// -------------------- Methods

	 void Apply(float[] p0, IFloatArrayHandler p1);

	 bool IsValid(float[] p0);

	 float Evaluate(float p0, float p1);

	 float Transform(float p0);

	 float GetMinimum();

	 float GetMaximum();

	 float GetStep();

	 float GetLength();
}

/// <summary>
/// CreateList&lt;T&gt; and CreateDictionary&lt;TKey, TValue&gt; return object, so callers must cast
/// the result to the collection type they expect.
/// </summary>
internal interface ICollectionAdapter : ICollectionLike, IPropertyAccessor
{
	// -------------------- Methods

	 object CreateList<T>();

	 object CreateDictionary<TKey, TValue>();

	 int FindSlot(int p0);

	 bool ContainsKey(int p0);

	 bool Remove(int p0);

	 void Add(int p0);

	 object GetValue();
}

/// <summary>
/// OpenStream takes a string and CloseStream takes a System.IO.Stream, which is IDisposable.
/// </summary>
internal interface IResourceStreams : IStreamTextCodec
{
	// -------------------- Methods

	 System.IO.Stream OpenStream(string p0);

	 void CloseStream(System.IO.Stream p0);
}

internal abstract class ResourceReaderBase
{
	// -------------------- Methods

	internal abstract IRenderSettings Resolve(ICompressionFactory p0, IGraphicsFactory2 p1, CreationContext p2);
}
