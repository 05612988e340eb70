/*
 * Gathers several internal helpers from a document-processing library. The licence loader sends
 * each of its operations to an invoker obtained from EmbeddedResources. Each call passes an
 * embedded stream, a fixed key string and an argument array, and the returned object is cast to
 * the expected type. The presentation loader fetches a location through a network request, reads
 * the whole response as text, parses it as XML and builds a presentation, which the Save overloads
 * write to a target and dispose. The remaining classes serialize canvas attributes, apply a clip
 * region to the current graphics state, register render targets, resolve paths and reorder text
 * runs by level before storing the merged segments back on the paragraph.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Xml;
using Aspose.Pcl.Creader.Attr;

/// <summary>
/// Every method here follows one pattern: fill an object array, get the invoker from dqeo() and the
/// stream from dqem(), then call adcc (no result) or adgd (returns object) with a method-specific
/// key. The argument array is handed over as is, so the order of its entries is the order the
/// invoked routine receives them in.
/// </summary>
internal sealed class LicenceLoader
{
    private string[] items;
    private string text;
    private DateTime firstDate;
    private DateTime secondDate;
    private bool flag;
    private static LicenceLoader instance;
    private static LazyStore<string> primaryStore;
    private static LazyStore<string> secondaryStore;
    private static readonly StringPair[] pairs;

    /// <summary>
    /// Runs once, before the first use of the type, and passes null as the argument array, so no
    /// instance or input reaches the invoked routine.
    /// </summary>
    static LicenceLoader()
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        
        Stream resources = EmbeddedResources.dqem();
        string key = "R\u8106\u5c74\u7e35\u3374\u0006\u0006sI3e^W2F\0\0";

        invoker.adcc(resources, key, null);
    }

    internal void InitializeWithAssembly(string path, Assembly assembly)
    {
        // The instance goes first, followed by the path and the assembly.
        object[] args = new object[3];
        args[0] = this;
        args[1] = path;
        args[2] = assembly;
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream = EmbeddedResources.dqem();
        string key = "A\u8122\u5c7a\u7e1f\u3377\u0003A(&iSe^W2A\0\0";
        invoker.adcc(stream, key, args);
    }

    internal void InitializeFromStream(Stream source)
    {
        // Same shape as InitializeWithAssembly, but with two entries: the instance and the source
        // stream.
        object[] args = new object[2];
        args[0] = this;
        args[1] = source;
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream = EmbeddedResources.dqem();
        string key = "\u006d\u81a1\u5cd0\u7eca\u3351\u0006\u0006#L_)Le^W2_\0\0";
        invoker.adcc(stream, key, args);
    }

    internal static Licence LoadPrimary()
    {
        // No arguments are passed, and the result is cast directly to Licence. A null result comes
        // back as null, and a result of another type throws InvalidCastException.
        return (Licence)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u007f\u8133\u5c93\u7ef4\u337e\u0003eC)goe^W26", null);
    }

    internal static Licence LoadSecondary()
    {
        return (Licence)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u007f\u8150\u5c8b\u7eaf\u3342\u0006K@85se^W23", null);
    }

    private bool CheckStream(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        // The object result is unboxed to bool, so a null result throws NullReferenceException
        // instead of reading as false.
        return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0071\u8164\u5c86\u7eca\u3349\u0002:=@V>e^W24", args);
    }

    private static string TransformText(string value)
    {
        object[] args = new object[1];
        args[0] = value;
        return (string)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0075\u8193\u5c90\u7edc\u3341\u0001^sgc\\e^W4%", args);
    }

    private static bool Verify(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0077\u81d9\u5c9c\u7edc\u3341\u0001!7TEFe^W4%", args);
    }

    /// <summary>
    /// This overload takes three strings, uses its own key and otherwise passes its arguments in
    /// the order given.
    /// </summary>
    private static bool Verify(string first, string second, string third)
    {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = third;
        return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u007f\u81cb\u5c94\u7ef4\u337e\u0001+Oeffe^W4*", args);
    }

    /// <summary>
    /// The byte arrays are placed in the array by reference alongside the key string, and the bool
    /// result is unboxed like the other Verify overloads.
    /// </summary>
    private static bool Verify(byte[] data, byte[] signature, string key)
    {
        object[] args = new object[3];
        args[0] = data;
        args[1] = signature;
        args[2] = key;
        return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u007f\u80ab\u5c8e\u7ef9\u3376\u0000%F`eSe^W3p", args);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0079\u81b8\u5cb6\u7ef2\u3379\u00027FT`6e^W4A", args);
    }

    private static string ReadResourceText(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        return (string)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0073\u81bb\u5c9a\u7e90\u3344\u0002CX^b\\e^W4N", args);
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] args = new object[1];
        args[0] = assembly;
        return (string)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0072\u81b2\u5ca2\u7e81\u3336\u0002rmT?Ee^W4K", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2];
        args[0] = assembly;
        args[1] = name;
        return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u007f\u81bf\u5cfc\u7ef0\u333c\u0001WmfGFe^W4K", args);
    }

    private static Stream OpenFile(string path)
    {
        object[] args = new object[1];
        args[0] = path;
        return (Stream)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0071\u8182\u5ca2\u7eae\u3347\u00026IXE3e^W4L", args);
    }

    private static LazyStore<string> CreateStore(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (LazyStore<string>)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u0073\u81bf\u5cfc\u7ea3\u3342\u00010(;tqe^W4I", args);
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        object[] args = new object[1];
        args[0] = xml;
        return (XmlNodeList)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "~\u81b5\u5cad\u7eaf\u3343\u00024k%m.e^W4:", args);
    }

    private static bool IsValid(string value)
    {
        object[] args = new object[1];
        args[0] = value;
        return (bool)EmbeddedResources.dqeo().adgd(EmbeddedResources.dqem(), "\u007f\u8185\u5c81\u7e90\u3344\u0002U!qK=e^W47", args);
    }

    /// <summary>
    /// Both fields are readonly and set only by the constructor, so a default(StringPair) has both
    /// members null.
    /// </summary>
    private struct StringPair
    {
        internal readonly string First;
        internal readonly string Second;
        internal StringPair(string first, string second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
internal sealed class TextEntry
{
    private string text;

    public string GetEmptyText()
    {
        return string.Empty;
    }

    protected string GetText()
    {
        return this.text;
    }

    /// <summary>
    /// Always yields 0.
    /// </summary>
    public int GetDefaultIndex()
    {
        int result = 0;
        
        return result;
    }
}

/// <summary>
/// Reads one value from the element returned by ekel() and hands it to the target from ekem() after
/// converting it to float.
/// </summary>
internal sealed class FloatValueApplier : rkb
{
    protected override void ApplyFloatValue()
    {
        // The as-cast yields null when ekel() returns something other than lsd, and the czmt call
        // on it then throws NullReferenceException.
        lsd value = ekel() as lsd;
        ekem().cnpy((float)value.czmt());
    }
}

/// <summary>
/// Builds a canvas from the region's fthk() result, then passes the same canvas instance to two
/// calls on ekem(), in this order.
/// </summary>
internal sealed class RegionApplier : rkb
{
    protected override void ApplyRegion()
    {
        wte region = ekel() as wte;
        ICanvas canvas = ICanvas.conz(region.fthk(), true);
		ekem().cnst(canvas);
		ekem().__nccb96c09166d7230ab726ff7(canvas);
    }
}

/// <summary>
/// Writes a canvas's fill mode and up to five optional attributes under names taken from
/// StringTable, and reads them back into a new canvas.
/// </summary>
internal sealed class CanvasSerializer : kjn
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override string TypeName()
    {
        return StringTable.alfo(-1309935033);
    }

    public override bool CanHandle(IDocumentElement element)
    {
		// Returns false for null as well as for any element that is not an ICanvas.
		return element is ICanvas;
    }

    protected override void WriteAttributes(IDocumentElement element, hmy output)
    {
        ICanvas canvas = element as ICanvas;
		// The fill mode is written every time, boxed as Enum. The five attributes below are
		// written only when their getter returns non-null, so a null value leaves no entry at all.
		output.byhv().bwfu(StringTable.alfo(-1310423411), (Enum)canvas.conw());
		if (canvas.__nb4ea1a10a313be2e740cea4b() != null)
		{
			output.byhv().bwfu(StringTable.alfo(-1309934788), canvas.__nb4ea1a10a313be2e740cea4b());
		}
		if (canvas.__n4f87a593eddb8ceb7c936ad8() != null)
		{
			output.byhv().bwfr(StringTable.alfo(-1310614726), canvas.__n4f87a593eddb8ceb7c936ad8());
		}
		if (canvas.__n017f84c481aa06d48520bc9f() != null)
		{
			output.byhv().bwfr(StringTable.alfo(-1309934810), (IDocumentElement)canvas.__n017f84c481aa06d48520bc9f());
		}
		if (canvas.__n59fec239c35a59f9a44cf788() != null)
		{
			output.byhv().bwfr(StringTable.alfo(-1310614990), canvas.__n59fec239c35a59f9a44cf788());
		}
		if (canvas.__nb1b384f70f78a921b8b70a04() != null)
		{
			output.byhv().bwfr(StringTable.alfo(-1309908233), canvas.__nb1b384f70f78a921b8b70a04());
		}
    }

    protected override IDocumentElement ReadAttributes(aarx input)
    {
		// Each attribute is applied only when its lookup succeeds, so an input missing some names
		// still yields a canvas with the rest set.
		ICanvas canvas = new ICanvas();
		ILayer layer;
		if (input.guhc(StringTable.alfo(-1309934788), out layer))
		{
			canvas.__nd1bbcaf3d4a2ca77a644b115(layer);
		}
		ICanvas winding;
		if (input.guho(StringTable.alfo(-1309934810), out winding))
		{
			canvas.__nb33bce06cb2462d0d0014b08(winding);
		}
		ipl antiAlias;
		if (input.guhk(StringTable.alfo(-1309908233), out antiAlias))
		{
			canvas.__n7f5b3afa90f4f130284eaccd(antiAlias);
		}
		dtp opacity;
		if (input.guhp(StringTable.alfo(-1310614990), out opacity))
		{
			canvas.__n0c751074d121d613b94e3d16(opacity);
		}
		iqm clip;
		if (input.guhq(StringTable.alfo(-1310614726), out clip))
		{
			canvas.__nbf86e7d5437ac350aa2f1935(clip);
		}
		// Alternate only seeds the ref argument. When the lookup fails, conx is not called, and
		// the canvas keeps whatever fill mode its constructor gave it.
		FillMode fillMode = FillMode.Alternate;
		if (input.guhb<FillMode>(StringTable.alfo(-1310423411), ref fillMode))
		{
			canvas.conx(fillMode);
		}
		return canvas;
    }
}

internal sealed class PresentationLoader
{
    /// <summary>
    /// Static, so one value is shared by every instance and every thread, and SetCurrentPath
    /// replaces it for all of them.
    /// </summary>
    private static string currentPath = StringTable.alfo(-1309923006);

    public static string GetCurrentPath()
    {
        return PresentationLoader.currentPath;
    }

    public static void SetCurrentPath(string path)
    {
        PresentationLoader.currentPath = path;
    }

    public Presentation Load(string path)
    {
        return this.Load(path, new LoadOptions2());
    }

    public Presentation Load(string path, LoadOptions2 options)
    {
        // The base passed alongside the path is the current directory with a trailing separator,
        // for example C:\work becomes C:\work\.
        ColorSpace3 location = new ColorSpace3(path, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
        QueryRequest request = vza.foqk(location);
        // The nested finally blocks dispose in reverse order of creation: response, then session,
        // then arguments, then request. They run whether the load returns or throws.
        try
        {
            ArgumentList arguments = new ArgumentList(options);
            try
            {
                ServiceSession session = new ServiceSession(arguments);
                try
                {
                    ResourceResponse response = arguments.Network.__nc5f722965a1946deb64bbf3f(request);
                    try
                    {
                        // When cqan() reports false, gume receives the requested Href as the
                        // single argument for the message from the table.
                        if (!response.cqan())
                        {
                            ReadOnlyGuard.gume(StringTable.alfo(-1310149326), new object[]
                            {
                                request.cvxd().Href
                            });
                        }
                        Stream stream = response.cqaf().btls();
                        // The return value is fully built before the finally blocks run, because
                        // LoadFromStream reads the stream to its end first. The response can
                        // therefore be disposed afterwards without losing data.
                        return this.LoadFromStream(stream, location.Href, options);
                    }
                    finally
                    {
                        // Session and arguments are created with new, so they cannot be null; only
                        // response and request are checked.
                        if (response != null)
                        {
                            ((IDisposable)response).Dispose();
                        }
                    }
                }
                finally
                {
                    ((IDisposable)session).Dispose();
                }
            }
            finally
            {
                ((IDisposable)arguments).Dispose();
            }
        }
        finally
        {
            if (request != null)
            {
                ((IDisposable)request).Dispose();
            }
        }
    }

    public Presentation Load(Stream stream, string path)
    {
        return this.LoadFromStream(stream, path, new LoadOptions2());
    }

    public Presentation Load(Stream stream, string path, LoadOptions2 options)
    {
        return this.LoadFromStream(stream, path, options);
    }

    /// <summary>
    /// Same fetch and cleanup as Load, except that the presentation is written to target and
    /// disposed instead of being returned.
    /// </summary>
    public void Save(string path, string target)
    {
        this.Save(path, new LoadOptions2(), target);
    }

    public void Save(string path, LoadOptions2 options, string target)
    {
        ColorSpace3 location = new ColorSpace3(path, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
        QueryRequest request = vza.foqk(location);
        try
        {
            ArgumentList arguments = new ArgumentList(options);
            try
            {
                ServiceSession session = new ServiceSession(arguments);
                try
                {
                    ResourceResponse response = arguments.Network.__nc5f722965a1946deb64bbf3f(request);
                    try
                    {
                        if (!response.cqan())
                        {
                            ReadOnlyGuard.gume(StringTable.alfo(-1310149326), new object[]
                            {
                                request.cvxd().Href
                            });
                        }
                        Stream stream = response.cqaf().btls();
                        // The loaded presentation stays local to this method and is disposed right
                        // after bnbc writes it to target.
                        Presentation presentation = this.LoadFromStream(stream, location.Href, options);
                        try
                        {
                            presentation.bnbc(target);
                        }
                        finally
                        {
                            if (presentation != null)
                            {
                                ((IDisposable)presentation).Dispose();
                            }
                        }
                    }
                    finally
                    {
                        if (response != null)
                        {
                            ((IDisposable)response).Dispose();
                        }
                    }
                }
                finally
                {
                    ((IDisposable)session).Dispose();
                }
            }
            finally
            {
                ((IDisposable)arguments).Dispose();
            }
        }
        finally
        {
            if (request != null)
            {
                ((IDisposable)request).Dispose();
            }
        }
    }

    /// <summary>
    /// The caller keeps ownership of the stream. Neither this overload nor LoadFromStream disposes
    /// it, and reading starts at its current position.
    /// </summary>
    public void Save(Stream stream, string path, string target)
    {
        using (Presentation presentation = this.LoadFromStream(stream, path, new LoadOptions2()))
        {
            presentation.bnbc(target);
        }
    }

    public void Save(Stream stream, string path, LoadOptions2 options, string target)
    {
        using (Presentation presentation = this.LoadFromStream(stream, path, options))
        {
            presentation.bnbc(target);
        }
    }

    /// <summary>
    /// Uses a fixed path from the string table and default options, and goes straight to fnvg
    /// without reading any stream.
    /// </summary>
    public Presentation LoadDocument(XmlSource source)
    {
        PresentationReader reader = new PresentationReader();
        return reader.fnvg(source, StringTable.alfo(-1309871706), new LoadOptions2());
    }

    private Presentation LoadFromStream(Stream stream, string path, LoadOptions2 options)
    {
        // The StreamReader uses its default UTF-8 encoding with byte-order-mark detection and
        // loads the whole text into memory. It is not disposed, so the underlying stream stays
        // open.
        string text = new StreamReader(stream).ReadToEnd();
        XmlParser parser = new XmlParser();
        return new PresentationReader().fnvg(parser.bsoq(text), path, options);
    }
}

internal sealed class RenderTargetRegistry : fxp.fxs
{
    /// <summary>
    /// Adds nineteen entries, each the default value of its type cast to IRenderTarget3. It then
    /// passes the registry through the nested chain, innermost first: eywz, eakq, ajds, then bxmm.
    /// The base registration runs last.
    /// </summary>
    public override void RegisterTypes(vep registry)
    {
        registry.Add((IRenderTarget3)default(aalt));
        registry.Add((IRenderTarget3)default(cfc));
        registry.Add((IRenderTarget3)default(dyz));
        registry.Add((IRenderTarget3)default(zif));
        registry.Add((IRenderTarget3)default(csw));
        registry.Add((IRenderTarget3)default(icr));
        registry.Add((IRenderTarget3)default(mgm));
        registry.Add((IRenderTarget3)default(xce));
        registry.Add((IRenderTarget3)default(fjk));
        registry.Add((IRenderTarget3)default(gab));
        registry.Add((IRenderTarget3)default(xoy));
        registry.Add((IRenderTarget3)default(adj));
        registry.Add((IRenderTarget3)default(zar));
        registry.Add((IRenderTarget3)default(lok));
        registry.Add((IRenderTarget3)default(pnr));
        registry.Add((IRenderTarget3)default(wsb));
        registry.Add((IRenderTarget3)default(mav));
        registry.Add((IRenderTarget3)default(rss));
        registry.Add((IRenderTarget3)default(zlt));
        hjl.bxmm(aed.ajds(pty.eakq(tbr.eywz(registry))));
        base.RegisterTypes(registry);
    }
}

internal sealed class PathResolver : ResolverBase
{
    /// <summary>
    /// Stores the path and context and resets the other fields: an empty string and two false
    /// flags.
    /// </summary>
    public PathResolver(string path, ResolveContext context)
    {
        this.bqxi = path;
        this.bqxg = context;
        this.bqxh = string.Empty;
        this.bqxl = false;
        this.bqxn = false;
    }

    public override void __ne483ba66dec0495caf8ba0d7(ResolveContext iSegment)
    {
    }

    /// <summary>
    /// Copies the stored path into bqxj, and only here.
    /// </summary>
    public override void Commit()
    {
        this.bqxj = this.bqxi;
    }
}

/// <summary>
/// Holds at most one clip-region attribute, writes it out followed by operator code 98, and applies
/// it to the current graphics state.
/// </summary>
internal sealed class ClipRegionNode : AttributeNode
{
    private AttributeValue clipRegion;

    public override void Apply(IGraphicsStateWriter writer)
    {
        // The explicit cast throws InvalidCastException if the writer is not an IGraphicsContext3.
        // The fbu branch and the fallback branch run the same steps and differ only in whether the
        // state is cast to ckc or vup.
        IGraphicsContext3 context = (IGraphicsContext3)writer;
		if (context is fbu)
		{
			ckc state = (ckc)context.GetCurrentState2();
			if (this.clipRegion != null)
			{
				// Only when a clip region is set: overprint is switched on, the state is prepared,
				// and any active shading is handled before the clip is configured.
				context.SetOverprint(true);
				state.__nfca7b494babfc534ddb019e4();
				if (context.GetShading().__n85e5b4afabbcf60287022668())
				{
					context.GetShading().__nfff88d9ebeff52e6d016ac44();
				}
				// If the state's flag is set and afzy() is empty, the clip is cleared with null.
				// Otherwise the state is updated, and the clip is marked active with an Include or
				// Exclude mode.
				if (state.__ne02643ad978969d6255186a2() && state.afzy().Count == 0)
				{
					state.__n7d3114e8a04fb824e606c30a(null);
				}
				else
				{
					state.__n09236ce76d058f3e742876e2();
					if (state.afzy().Count > 0)
					{
						state.__ne8133cd23e4a9c98c76d3844();
					}
					// bbxb derives the mode from the stored attribute. A mode of 1 selects
					// Include, and any other value, including 0, selects Exclude.
					int mode = AttributeNode.bbxb(this.clipRegion);
					state.agaa().__n65c90fd69d6968d3d5876842(true);
					if (mode == 1)
					{
						state.agaa().__nc79380939282c896104b4124(vjl.Include);
					}
					else
					{
						state.agaa().__nc79380939282c896104b4124(vjl.Exclude);
					}
				}
			}
			// Runs whether or not a clip region is set, so the shading is always reset to null
			// afterwards.
			state.__nc43b55a075786dc788347caf();
			context.GetShading().__n022a593cc0f0a38e7836dddc(null);
			// Returning here keeps the fallback branch from applying the same steps a second time.
			return;
		}
		vup currentState = (vup)context.GetCurrentState2();
		if (this.clipRegion != null)
		{
			context.SetOverprint(true);
			currentState.__nfca7b494babfc534ddb019e4();
			if (context.GetShading().__n85e5b4afabbcf60287022668())
			{
				context.GetShading().__nfff88d9ebeff52e6d016ac44();
			}
			if (currentState.__ne02643ad978969d6255186a2() && currentState.afzy().Count == 0)
			{
				currentState.__n7d3114e8a04fb824e606c30a(null);
			}
			else
			{
				currentState.__n09236ce76d058f3e742876e2();
				if (currentState.afzy().Count > 0)
				{
					currentState.__ne8133cd23e4a9c98c76d3844();
				}
				int mode2 = AttributeNode.bbxb(this.clipRegion);
				currentState.agaa().__n65c90fd69d6968d3d5876842(true);
				if (mode2 == 1)
				{
					currentState.agaa().__nc79380939282c896104b4124(vjl.Include);
				}
				else
				{
					currentState.agaa().__nc79380939282c896104b4124(vjl.Exclude);
				}
			}
		}
		currentState.__nc43b55a075786dc788347caf();
		context.GetShading().__n022a593cc0f0a38e7836dddc(null);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        // Uses the same code, 98, that Write emits after the attribute.
        return AttributeNode.bbws(98);
    }

    public override void Write(ContentWriter2 writer)
    {
        // The attribute is written before the operator code, so the value precedes the operator in
        // the output.
        AttributeNode.bbwt(this.clipRegion, writer);
		writer.fsuy(98);
    }

    /// <summary>
    /// Values with any other name are ignored. A later ClipRegion value replaces an earlier one.
    /// </summary>
    protected internal override void ReadAttribute(AttributeValue opsNumberArray)
    {
        if (opsNumberArray.cjkb() == AttrName.ClipRegion)
        {
            this.clipRegion = opsNumberArray;
        }
    }

    public AttributeValue GetClipRegion()
    {
        return this.clipRegion;
    }

    public void SetClipRegion(AttributeValue value)
    {
        this.clipRegion = value;
    }
}

internal sealed class BidiReorderer
{
    /// <summary>
    /// Created on first use in StoreResult and reused for every later conversion.
    /// </summary>
    private static Converter<vsy, bao> toSegmentConverter;

    public static void ExecuteStack(yqa source)
    {
        // ahjj fills a new stack, and FilterStack keeps the items whose cxry() is false, in the
        // stack's top-first enumeration order. cxrz then runs on each kept item in that order.
        List<lir> items = BidiReorderer.FilterStack(source.ahjj(new Stack<lir>()));
        BidiReorderer.ExecuteAll(items);
    }

    public static void Rebuild(pfq paragraph)
    {
        List<vsy> list = BidiReorderer.CollectRuns(paragraph.dxvd(), new List<vsy>());
        for (int i = 0; i < list.Count; i++)
        {
            vsy run = list[i];
            // For each run where fnny() holds and fnnu() is -1, the array from fnnw() is zeroed in
            // place and then written back with fnnx. A null array is skipped.
            if (run.fnny())
            {
                if (run.fnnu() == -1)
                {
                    int[] array = run.fnnw();
                    if (array != null)
                    {
                        for (int j = 0; j < array.Length; j++)
                        {
                            array[j] = 0;
                        }
                        run.fnnx(array);
                    }
                }
            }
        }
        List<vsy> runs = BidiReorderer.Flatten(list);
        // FindLevelRange returns {lowest, highest}. For an empty run list these stay int.MaxValue
        // and int.MinValue, so the reversal below is skipped.
        int[] range = BidiReorderer.FindLevelRange(runs, null);
        int lowest = range[0];
        int highest = range[1];
        if (highest > 0)
        {
            int level = highest;
            // Reversal goes from the highest level down to the lowest odd one. For example, lowest
            // 0 and highest 3 give lowestOdd 1, so runs are reversed at levels 3, 2 and 1. Lowest
            // 2 with highest 3 gives lowestOdd 3, so only level 3 is reversed.
            int lowestOdd = ((lowest & 1) == 0) ? (lowest + 1) : lowest;
            while (level >= lowestOdd)
            {
                runs = BidiReorderer.ReverseFromLevel(runs, level);
                level--;
            }
        }
        // fnod(true) is applied to every run after all reversals, and then the runs are converted
        // and stored on the paragraph.
        BidiReorderer.ApplyAll(runs, true);
        BidiReorderer.StoreResult(paragraph, BidiReorderer.PassThrough(runs));
    }

    private static void ExecuteAll(List<lir> items)
    {
        IResultSource<lir> source = new pny<lir>(items);
        while (source.HasResult())
        {
            lir item = source.GetResult();
            item.cxrz();
        }
    }

    private static List<vsy> CollectRuns(List<bao> segments, List<vsy> runs)
    {
        IResultSource<bao> source = new pny<bao>(segments);
        while (source.HasResult())
        {
            bao segment = source.GetResult();
            runs = segment.__n1e339404037b468a4f8a0e57(runs);
        }
        return runs;
    }

    /// <summary>
    /// Flattens one level only: runs where fnny() holds are kept, and the others are replaced by
    /// the children from fnnz(), which are not expanded further.
    /// </summary>
    private static List<vsy> Flatten(List<vsy> runs)
    {
        List<vsy> list = new List<vsy>();
        IResultSource<vsy> source = new pny<vsy>(runs);
        while (source.HasResult())
        {
            vsy run = source.GetResult();
            if (run.fnny())
            {
                list.Add(run);
            }
            else
            {
                list.AddRange(run.fnnz());
            }
        }
        // List<T> does not override Equals, so this compares references. A freshly built list
        // never equals the input, so the new list is returned.
        if (!list.Equals(runs))
        {
            runs = list;
        }
        return runs;
    }

    /// <summary>
    /// Each run widens the two-entry range through fnoa. A caller-supplied range is extended rather
    /// than reset.
    /// </summary>
    private static int[] FindLevelRange(List<vsy> runs, int[] range)
    {
        if (range == null)
        {
            int[] array = range = new int[2];
            array[0] = int.MaxValue;
            array[1] = int.MinValue;
        }
        IResultSource<vsy> source = new pny<vsy>(runs);
        while (source.HasResult())
        {
            vsy run = source.GetResult();
            run.fnoa(range);
        }
        return range;
    }

    /// <summary>
    /// Copies runs below the level unchanged and reverses each maximal block at or above it. For
    /// example, levels [0,1,2,1,0] at level 1 give [r0,r3,r2,r1,r4], and fnoc is called on r1, r2
    /// and r3.
    /// </summary>
    private static List<vsy> ReverseFromLevel(List<vsy> runs, int level)
    {
        List<vsy> list = new List<vsy>();
        int count = runs.Count;
        int j = 0;
        while (j < count)
        {
            vsy run = runs[j];
            if (run.fnnu() < level)
            {
                list.Add(run);
            }
            else
            {
                int start = j;
                int end = start;
                while (end < count && runs[end].fnnu() >= level)
                {
                    end++;
                }
                if (start < end)
                {
                    list.AddRange(BidiReorderer.ReverseRange(runs, start, end));
                }
                // Jumps to the last index of the block so that the j++ below continues just past
                // it.
                j = end - 1;
            }
            j++;
        }
        if (!list.Equals(runs))
        {
            runs = list;
        }
        return runs;
    }

    /// <summary>
    /// Covers the half-open range [start, end), reading from end-1 down to start. fnoc is called on
    /// every run moved, so a run in several reversed blocks gets one call per level.
    /// </summary>
    private static List<vsy> ReverseRange(List<vsy> runs, int start, int end)
    {
        int length = end - start;
        List<vsy> list = new List<vsy>(length);
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                vsy run = runs[start + (length - i - 1)];
                run.fnoc();
                list.Add(run);
            }
        }
        return list;
    }

    private static void ApplyAll(List<vsy> runs, bool value)
    {
        IResultSource<vsy> source = new pny<vsy>(runs);
        while (source.HasResult())
        {
            vsy run = source.GetResult();
            run.fnod(value);
        }
    }

    private static List<vsy> PassThrough(List<vsy> runs)
    {
        return runs;
    }

    /// <summary>
    /// Converts each run to a segment through fnnt, merges the segments with lma.cyco, and stores
    /// the merged list on the paragraph through dxvc.
    /// </summary>
    private static void StoreResult(pfq paragraph, List<vsy> runs)
    {
        if (BidiReorderer.toSegmentConverter == null)
        {
            BidiReorderer.toSegmentConverter = new Converter<vsy, bao>(BidiReorderer.ToSegment);
        }
        List<bao> segments = runs.ConvertAll<bao>(BidiReorderer.toSegmentConverter);
        paragraph.dxvc(BidiReorderer.Merge(segments));
    }

    private static List<bao> Merge(List<bao> segments)
    {
        return new lma(segments).cyco();
    }

    /// <summary>
    /// A foreach over Stack&lt;T&gt; yields the most recently pushed item first, and the resulting
    /// list keeps that order.
    /// </summary>
    private static List<lir> FilterStack(Stack<lir> stack)
    {
        List<lir> list = new List<lir>();
        foreach (lir current in stack)
        {
            if (current.cxry())
            {
                continue;
            }
            list.Add(current);
        }
        return list;
    }

    private static bao ToSegment(vsy run)
    {
        return run.fnnt();
    }
}
