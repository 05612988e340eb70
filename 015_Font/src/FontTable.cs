using System;
using System.Collections.Generic;
using Aspose.Font.Glyphs;

/// <summary>Base class for binary data chunk.</summary>
internal abstract class FontTable : GlyphTableBase
{
	#region Fields

	/// <summary>Glyph ids within charstring index and corresponding offsets in file.</summary>
	protected System.Collections.Generic.SortedDictionary<GlyphId, int> GlyphIndices;

	/// <summary>Charstring type</summary>
	protected int OperationType;

	/// <summary>Wether duplicate glyph ids are allowed.</summary>
	private bool allowsDuplicates;

	private SuccessHandler successHandler;

	private FailureHandler failureHandler;

	#endregion

	protected abstract string GetFontName();

	/// <summary>Initializes a new instance of charstring. </summary>
	/// <param name="offset">Charstring data start offset within font data.</param>
	/// <param name="nextOffset">Charstring data end offset within font data.</param>
	/// <param name="debugPath">Name used in error messages.</param>
	internal FontTable(long offset, long nextOffset, string debugPath) : base(offset, nextOffset)
	{
		this.InitializeIndices(debugPath);
	}

	/// <summary>Initializes a new instance of charstring. </summary>
	/// <param name="offset">Charstring data start offset within font data.</param>
	/// <param name="debugPath">Name used in error messages.</param>
	internal FontTable(long offset, string debugPath) : base(offset)
	{
		this.InitializeIndices(debugPath);
	}

	internal bool AllowsDuplicates()
	{
		return allowsDuplicates;
	}

	internal void SetAllowsDuplicates( bool value)
	{
		allowsDuplicates = value;
	}

	#region Methods

	/// <summary>Creates the glyph index dictionary.</summary>
	private void InitializeIndices( string debugPath )
	{
		// Ids are ordered by their 32-bit value; the comparer throws, naming debugPath, for an id
		// without that form. Duplicates are rejected by default.
		this.GlyphIndices = new System.Collections.Generic.SortedDictionary<GlyphId, int>(new GlyphIdComparer(debugPath));
		this.SetAllowsDuplicates( false);
	}

	/// <summary>
	/// When duplicates are allowed, the first offset is kept and later ones are ignored.
	/// </summary>
	protected void AddIndex(GlyphId glyphId, int offset)
	{
		try
		{
			this.GlyphIndices.Add(glyphId, offset);
		}
		catch (ArgumentException exc) when (this.GlyphIndices.ContainsKey(glyphId))
		{
			// duplicate glyph id
			if (!this.AllowsDuplicates()) throw new GlyphLabelFormatter(glyphId, this.GetFontName(), exc);
		}
	}

	/// <summary>
	/// Returns -1 for an id not present.
	/// </summary>
	protected int FindIndex(GlyphId glyphId)
	{
		try
		{
			int result = this.GlyphIndices[glyphId];
			return result;
		}
		catch (System.Collections.Generic.KeyNotFoundException)
		{
			int result = -1;
			return result;
		}
	}

	#endregion Methods

	/// <summary>
	/// Reads a 16-bit type at the stored position: 1 runs the success handler, 2 the failure
	/// handler, anything else throws. With no handler set, nothing beyond the type is read.
	/// </summary>
	internal override void ReadFrom( BinaryFontReader executor )
	{
		executor.SeekTo(this.version);
		this.OperationType = executor.ReadUInt16();
		// execute glyph dependend on type
		if (OperationType == 1)
		{
			if (this.GetSuccessHandler() != null) this.GetSuccessHandler().Invoke(executor);
			return;
		}

		if (OperationType == 2)
		{
			if (this.GetFailureHandler() != null) this.GetFailureHandler().Invoke(executor);
			return;
		}

		throw new FontException2(String.Format(StringDecoder.GetString(1905190231), OperationType, GetFontName()));
	}

	internal SuccessHandler GetSuccessHandler()
	{
		return successHandler;
	}

	internal void SetSuccessHandler( SuccessHandler handler)
	{
		this.successHandler = handler;
	}

	internal FailureHandler GetFailureHandler()
	{
		return failureHandler;
	}

	internal void SetFailureHandler( FailureHandler handler)
	{
		this.failureHandler = handler;
	}

	/// <summary>Charstring type 1 execution delegate.</summary>
	/// <param name="p0">The reader.</param>
	internal delegate void SuccessHandler(BinaryFontReader p0);

	/// <summary>Charstring type 2 execution delegate.</summary>
	/// <param name="p0">The reader.</param>
	internal delegate void FailureHandler(BinaryFontReader p0);

	/// <summary>Compares two glyph ids.</summary>
	protected sealed class GlyphIdComparer : System.Collections.Generic.IComparer<GlyphId>
	{
		string debugPath;
		public GlyphIdComparer(string debugPath)
		{
			this.debugPath = debugPath;
		}

		/// <summary>Performs comparison of two objects of <see cref="Aspose.Font.Glyphs.GlyphId" /> type.</summary>
		/// <param name="key1">First object to compare.</param>
		/// <param name="key2">Second object to compare.</param>
		/// <returns>Comparison result.</returns>
		public int Compare(GlyphId key1, GlyphId key2)
		{
			GlyphUInt32Id first = key1.ToGlyphUInt32Id();
			GlyphUInt32Id second = key2.ToGlyphUInt32Id();
			if (first == null || second == null)
			{
				throw new System.ArgumentException(String.Format(StringDecoder.GetString(1905190181), (object) this.debugPath));
			}

			var value1 = first.Value;
			var value2 = second.Value;

			return value1.CompareTo(value2);
		}
	}
}
