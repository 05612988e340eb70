/*
 * Abstract base for font elements: static Create overloads hand every kind of input to one shared
 * DocumentLoader, and Build makes a FontFile2 for format value 0. Save overloads write the element
 * through a FontSerializer and, in the public forms, free that serializer's resources afterwards.
 * The static constructor sets up the loader, the path regex used by SplitPath and the logger
 * before any of these are used. Some members do no work of their own and pass the instance to the
 * script engine to get or set their value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

internal abstract partial class ElementBase5 : IFontDescriptor, IFileSystem, ISaveable, IValueHolder3
{
	/// <summary>
	/// Created in the constructor and handed out by GetLayout.
	/// </summary>
	private niy layout;

	private static Regex pathRegex;

	private CursorState3 cursorState;

	private IVisualizer style;

	internal CounterTriple resourceSet;

	private static DocumentLoader loader;

	private static ILogger2 logger;

	internal bool IsRegistered
	{
		[DebuggerNonUserCode]
		get
		{
			// The engine call gets this instance, and its result is cast to bool, so anything else
			// it returns throws InvalidCastException.
			return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), StringTable5.Lookup(-844835440), this);
		}
	}

	public abstract ElementBase5 CreateCopy(FontFormat2 format);

	public abstract IAnnotationOwner CreateRenderer();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract FontFormat2 GetKind();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetLabel();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract void SetLabel(string value);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract ColumnFlags GetFlags();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetTitle();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract void SetTitle(string value);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetDescription();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract void SetDescription(string value);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract LocaleTable GetLocale();

	internal abstract void SetLocale(LocaleTable value);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract LocaleTable GetSize();

	internal abstract void SetSize(LocaleTable value);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetIndex();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract FontMetrics4 GetFormat();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract IHandleTable GetEncoding();

	public abstract GlyphMetrics GetGlyphMetrics(Glyph glyph);

	public abstract Glyph[] Entries();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract sbu Root();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract FontFile3 GetParent();

	/// <summary>
	/// Both fields are filled here, so GetLayout returns a non-null value straight after
	/// construction.
	/// </summary>
	internal ElementBase5()
	{
		this.resourceSet = new CounterTriple();
		this.layout = new niy();
	}

	internal niy GetLayout()
	{
		return this.layout;
	}

	/// <summary>
	/// Runs once before the first static or instance use, so the Create overloads and SplitPath
	/// always find loader and pathRegex set.
	/// </summary>
	static ElementBase5()
	{
		ElementBase5.pathRegex = new Regex(StringTable5.Lookup(-844868366));
		ElementBase5.loader = new DocumentLoader();
		ElementBase5.logger = AppServices.GetInstance().GetPcdProvider().__n3b046a16dcb1e806a76caeaf();
	}

	/// <summary>
	/// The Create overloads differ only in the input they pass to the one shared loader.
	/// </summary>
	public static ElementBase5 Create(FontFile3 fontFile)
	{
		return ElementBase5.loader.Load(fontFile);
	}

	internal static ElementBase5 Create(IChildNodeProvider provider, ITransformer transformer)
	{
		return ElementBase5.loader.Load(provider, transformer);
	}

	public static ElementBase5 Create(FontFormat2 format, IDataSource2 source)
	{
		return ElementBase5.loader.Load(format, source);
	}

	public static ElementBase5 Create(FontFormat2 format, string path)
	{
		return ElementBase5.loader.Load(format, path);
	}

	public static ElementBase5 Create(FontFormat2 format, byte[] data)
	{
		return ElementBase5.loader.Load(format, data);
	}

	internal static ElementBase5 Build(FontFormat2 format)
	{
		// Format value 0 is the only one built here; every other value throws wvl.
		if (format == 0)
		{
			return FontFile2.cguc();
		}
		throw new wvl();
	}

	internal static ElementBase5 Build(FontFormat2 format, ElementBase5 source, FontBase options)
	{
		if (format == 0)
		{
			// The options go through an `as` cast, so options that are not a FontOptionsTrue reach
			// cguc as null.
			return FontFile2.cguc(source, options as FontOptionsTrue);
		}
		throw new wvl();
	}

	/// <summary>
	/// Uses the default aziy options and then releases the serializer's resources; the stream is
	/// left open for the caller.
	/// </summary>
	public virtual void Save(Stream stream)
	{
		FontSerializer serializer = FontSerializer.akbd(this, stream, ElementBase5.SaveOptions2.aziy);
		serializer.Save();
		ElementBase5.ReleaseResources(serializer);
	}

	public virtual void Save(string path)
	{
		FontSerializer serializer;
		// File.Create replaces any existing file, and the resources are released before the using
		// block closes the stream.
		using (Stream stream = File.Create(path))
		{
			FontSerializer created = FontSerializer.akbd(this, stream, ElementBase5.SaveOptions2.aziy);
			serializer = created;
			serializer.Save();
			ElementBase5.ReleaseResources(serializer);
		}
	}

	public void Save(Stream stream, gwm format)
	{
		FontFile2 fontFile;
		// A FontFile2 is written as it is unless cgtz() reports wdy.bzpf and the format is not
		// bed; in that case, and for every other element type, a converted copy from the provider
		// is written instead.
		if (this is FontFile2)
		{
			FontFile2 self = this as FontFile2;
			fontFile = self;
			if (fontFile.cgtz() == wdy.bzpf && format != gwm.bed)
			{
				fontFile = AppServices.GetInstance().GetIdyProvider().__n619834a9ddfef7d85740637b(this, format).__n5154aca5a3a9a169748e5f89();
			}
		}
		else
		{
			fontFile = AppServices.GetInstance().GetIdyProvider().__n619834a9ddfef7d85740637b(this, format).__n5154aca5a3a9a169748e5f89();
		}
		// The aizx format writes the provider's text, encoded with that source's own encoding, and
		// returns early so no serializer is created.
		if (format == gwm.aizx)
		{
			ITextSource textSource = AppServices.GetInstance().GetIdyProvider().__n57d95c9618d5fbf37c85dde2(fontFile);
			using (BinaryStreamWriter writer = new BinaryStreamWriter(stream, false))
			{
				byte[] bytes = textSource.TextEncoding().GetBytes(textSource.GetText());
				writer.WriteBytes(bytes);
				return;
			}
		}
		// Every serializer other than the aizx path must be an AnalyzerBase; any other kind throws
		// FatalException.
		if (!(FontSerializer.akbd(fontFile, stream, ElementBase5.SaveOptions2.aziy) is AnalyzerBase analyzer))
		{
			throw new FatalException(StringTable5.Lookup(-844868444));
		}
		// Format values outside these four cases write nothing, but resources are still released
		// below.
		switch (format)
		{
		case gwm.aziy:
			analyzer.Save();
			break;
		case gwm.agbh:
			analyzer.bjne();
			break;
		case gwm.miml:
			analyzer.bjnf();
			break;
		case gwm.bed:
			analyzer.bjng();
			break;
		}
		ElementBase5.ReleaseResources(analyzer);
	}

	/// <summary>
	/// These internal overloads take explicit options and, unlike the public ones, do not call
	/// ReleaseResources.
	/// </summary>
	internal void Save(Stream stream, ElementBase5.SaveOptions2 options)
	{
		FontSerializer serializer = FontSerializer.akbd(this, stream, options);
		serializer.Save();
	}

	internal void Save(string path, ElementBase5.SaveOptions2 options)
	{
		FontSerializer serializer;
		using (Stream stream = File.Create(path))
		{
			FontSerializer created = FontSerializer.akbd(this, stream, options);
			serializer = created;
			serializer.Save();
		}
	}

	internal static void SplitPath(string path, out string name, out string suffix)
	{
		// If the regex does not match, name stays the whole input and suffix stays empty; on a
		// match both come from two named groups.
		name = path;
		suffix = string.Empty;
		Match match = ElementBase5.pathRegex.Match(name);
		if (match.Success)
		{
			name = match.Groups[StringTable5.Lookup(-844868247)].Value;
			suffix = match.Groups[StringTable5.Lookup(-844868230)].Value;
		}
	}

	/// <summary>
	/// The names string is parsed into codes first and a parse failure throws; the result then has
	/// one glyph per code, in the same order.
	/// </summary>
	public virtual Glyph[] FindEntries(string names)
	{
		if (!avp.amql(names, out var codes))
		{
			throw new Exception(StringTable5.Lookup(-844868342));
		}
		Glyph[] array = new Glyph[codes.Length];
		for (int i = 0; i < codes.Length; i++)
		{
			Glyph glyph = this.GetEncoding().__n7bfd0437728ecef116668b04(codes[i]);
			if (glyph == null)
			{
				// An unmapped code gets a fallback glyph instead of null, chosen by whether Root()
				// is sbu.beeg.
				glyph = ((this.Root() != sbu.beeg) ? GlyphName.eiqi() : Version2.GetZero());
			}
			array[i] = glyph;
		}
		return array;
	}

	private static void ReleaseResources(FontSerializer serializer)
	{
		// Hands the serializer's state to the cleaner, then runs the extra cleanup only when the
		// aazh check on akbf() passes.
		ResourceCleaner.bphi(serializer.__n3e01e7c958fc19dfb0541093());
		if (aazh.gxss(serializer.akbf()))
		{
			ResourceCleaner.bphk();
		}
	}

	/// <summary>
	/// Returns this same object as its IFileSystem interface; AsContainer does the same for
	/// ISaveable.
	/// </summary>
	[DebuggerNonUserCode]
	[System.Runtime.CompilerServices.SpecialName]
	public IFileSystem AsHost()
	{
		return this;
	}

	[DebuggerNonUserCode]
	[System.Runtime.CompilerServices.SpecialName]
	public ISaveable AsContainer()
	{
		return this;
	}

	/// <summary>
	/// Matching is done on the lower-cased value, and both flags can be set at once; null input, or
	/// input with neither substring, gives aiel.
	/// </summary>
	internal static ColumnFlags ParseFlags(string value)
	{
		ColumnFlags flags = 0;
		if (value != null)
		{
			string text = value.ToLower();
			if (text.IndexOf(StringTable5.Lookup(-844748461)) != -1)
			{
				flags |= ColumnFlags.bebj;
			}
			if (text.IndexOf(StringTable5.Lookup(-844748619)) != -1)
			{
				flags |= ColumnFlags.aien;
			}
		}
		if (flags == 0)
		{
			flags = ColumnFlags.aiel;
		}
		return flags;
	}

	[DebuggerNonUserCode]
	void IValueHolder3.SetValue(CursorState3 value)
	{
		// The value is passed to the script engine along with this instance, and GetValue below
		// reads it back the same way.
		ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), StringTable5.Lookup(-844752250), this, value);
	}

	[DebuggerNonUserCode]
	CursorState3 IValueHolder3.GetValue()
	{
		return (CursorState3)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), StringTable5.Lookup(-844835343), this);
	}

	internal IVisualizer GetStyle()
	{
		return this.style;
	}

	internal void SetStyle(IVisualizer value)
	{
		this.style = value;
	}
}
