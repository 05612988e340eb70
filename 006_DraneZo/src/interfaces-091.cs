/*
 * Declares small contracts for shader support, string rewriting, a node tree exposing fonts,
 * transforms and metrics, and a style parser over XmlReaderWrapper. It also declares a bit-flag
 * enum and a three-value enum.
 */
#pragma warning disable

/// <summary>
/// Inherits System.IDisposable, so implementers must provide Dispose as well as SupportsShader.
/// </summary>
internal interface IShaderCapable : ITypedObject, System.IDisposable
{
	// -------------------- Methods

	bool SupportsShader
	{
		get;
	}
}

internal interface IStringTransformer
{
	// -------------------- Methods

	 string Transform(string p0);
}

internal interface IDocumentNode2
{
	// -------------------- Methods

	 IDocumentNode2 GetParent();

	 string GetName();

	 int GetId();

	 bool IsVisible();

	 IFontDescriptor GetFont();

	 double GetFontSize();

	 bool IsEmbedded();

	 System.Collections.Generic.Dictionary<int, ibz> GetSpacing();

	 double GetWidth();

	 double GetHeight();

	 IMatrixTransform GetTransform();

	 IMatrixTransform GetInverseTransform();

	 djs GetDescriptor();

	 double GetAscent();

	 double GetDescent();

	 aboi GetResources();

	 IMetricSource GetMetric(int p0);
}

/// <summary>
/// The Flags attribute marks the values as combinable. Active, Closer and Opener are separate bits,
/// so Closer | Opener is 6, and Undefined (0) means no bit is set.
/// </summary>
[
	System.FlagsAttribute()
]
[
	System.Runtime.InteropServices.ComVisibleAttribute(true)
]
[
	Priority((PriorityLevel)1)]
internal enum ElementFlags : int
{
	Undefined = 0,

	Active = 1,

	Closer = 2,

	Opener = 4
}

/// <summary>
/// Unlike ElementFlags, this enum has no Flags attribute; its values run from 0 to 2.
/// </summary>
internal enum QuoteStyle : int
{
	No = 0,

	Single = 1,

	Double = 2
}

internal interface IStyleResolver
{
	// -------------------- Methods

	 IStyleBuilder ParseRoot(XmlReaderWrapper p0);

	 IStyleBuilder ParseItem(XmlReaderWrapper p0);
}
