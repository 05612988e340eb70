/*
 * Maps integer character codes to DimensionBox glyphs in a Hashtable keyed by each glyph's First()
 * value. A missing code goes through a fallback chain. When built with unicodies set, the code is
 * first moved into or out of the private area by SymbolConverter and looked up again. Next come
 * the default glyph, then the space glyph; if neither exists, an InvalidOperationException is
 * thrown.
 */
using System.Collections;

internal sealed class GlyphMap
{
	[System.Runtime.CompilerServices.IndexerName("Symbol")]
	public DimensionBox this[int i]
	{
		get
		{
			DimensionBox symbol = (DimensionBox) _symbols[i];
			if (symbol != null)
			{
				return symbol;
			}
			if (_unicodies)
			{
				if (SymbolConverter.IsPrivateArea(i))
				{
					return (DimensionBox) _symbols[SymbolConverter.FromPrivateArea(i)];
				}
				else
				{
					return (DimensionBox) _symbols[SymbolConverter.ToPrivateArea(i)];
				}
			}
			return null;
		}
		
		set
		{
			_symbols[i] = value;
		}
		
	}
	
	private readonly Hashtable _symbols = new Hashtable();
	
	private DimensionBox _unknownSymbol;
	
	private bool _unicodies;
	
	public GlyphMap(bool unicodies)
	{
		_unicodies = unicodies;
	}
	
	public int GetCount()
	{
		return _symbols.Count;
	}
	
	public void Add(DimensionBox symbol)
	{
		// A glyph whose First() is already present replaces the earlier one, so GetCount does not
		// grow.
		_symbols[symbol.First()] = symbol;
	}
	
	public DimensionBox GetDefault()
	{
		return _unknownSymbol;
	}
	
	public void SetDefault(DimensionBox symbol)
	{
		_unknownSymbol = symbol;
	}
	
	public DimensionBox GetGlyph(char i)
	{
		DimensionBox symbol = this[i];
		if (symbol != null)
		{
			return symbol;
		}
		else
		{
			return this.GetFallbackSymbol();
		}
	}
	
	/// <summary>
	/// Linear scan by Second() in Hashtable enumeration order. When several glyphs share a Second
	/// value, which one is returned is not fixed.
	/// </summary>
	public DimensionBox FindByCode(int i)
	{
		foreach (DimensionBox symbol in _symbols.Values)
		{
			if (symbol.Second() == i)
			{
				return symbol;
			}
		}
		return this.GetFallbackSymbol();
	}
	
	private DimensionBox GetFallbackSymbol()
	{
		DimensionBox symbol;
		if ((symbol = _unknownSymbol) != null)
		{
			return symbol;
		}
		if ((symbol = this[' ']) != null)
		{
			return symbol;
		}
		throw new System.InvalidOperationException(StringTable.GetString2(-231349083));
	}
	
	public bool Contains(int i)
	{
		return this[i] != null;
	}
}
