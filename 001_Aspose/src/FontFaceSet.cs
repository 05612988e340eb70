/// <summary>
/// Holds eight CodeTable slots and picks one from the ajzn value of a CipherParams, wrapping it in
/// a RoundKey. In SelectFont, SelectAlternateFont and SelectBoldFont, 128 and 256 pick a Standard
/// slot, 129 and 255 an Alternate slot, and 192 picks the Alternate slot only when ajzl is 4.
/// SelectItalicFont and SelectBoldItalicFont answer only 129, 255, and 192 with ajzl 4. Every other
/// input yields null.
/// </summary>
internal abstract class FontFaceSet
{
	internal CodeTable StandardRegular;
	internal CodeTable StandardItalic;
	internal CodeTable StandardBold;
	internal CodeTable AlternateRegular;
	internal CodeTable AlternateOblique;
	internal CodeTable AlternateItalic;
	internal CodeTable StandardBoldItalic;
	internal CodeTable AlternateBoldItalic;
	protected FontFaceSet()
	{
	}
	private RoundKey CreateFace(CodeTable c, int e)
	{
		RoundKey key = new RoundKey(c);
		// Scales the table's own aqne() by e; for example, aqne() of 12 and e of 2 pass 24 to
		// azgu.
		key.azgu(e * key.aqne());
		return key;
	}
	internal RoundKey SelectFont(CipherParams c, int e)
	{
		int ajzn = c.ajzn;
		switch (ajzn)
		{
		case 128:
		case 256:
			return this.CreateFace(this.StandardRegular, e);
		case 129:
		case 255:
			return this.CreateFace(this.AlternateRegular, e);
		case 192:
			// For 192, an ajzl of 4 gives AlternateRegular and any other value gives
			// StandardRegular.
			return this.CreateFace((c.ajzl == 4) ? this.AlternateRegular : this.StandardRegular, e);
		default:
			return null;
		}
	}
	internal RoundKey SelectItalicFont(CipherParams c, int e)
	{
		int ajzn = c.ajzn;
		switch (ajzn)
		{
		case 129:
		case 255:
			return this.CreateFace(this.AlternateOblique, e);
		case 192:
			if (c.ajzl != 4)
			{
				return null;
			}
			return this.CreateFace(this.AlternateOblique, e);
		default:
			return null;
		}
	}
	internal RoundKey SelectAlternateFont(CipherParams c, int e)
	{
		int ajzn = c.ajzn;
		switch (ajzn)
		{
		case 128:
		case 256:
			return this.CreateFace(this.StandardItalic, e);
		case 129:
		case 255:
			// The values 129 and 255 here pick AlternateItalic, and 192 with ajzl 4 does the same.
			return this.CreateFace(this.AlternateItalic, e);
		case 192:
			return this.CreateFace((c.ajzl == 4) ? this.AlternateItalic : this.StandardItalic, e);
		default:
			return null;
		}
	}
	internal RoundKey SelectBoldItalicFont(CipherParams c, int e)
	{
		int ajzn = c.ajzn;
		switch (ajzn)
		{
		case 129:
		case 255:
			// Here 129 and 255 pick StandardBoldItalic, whereas SelectBoldFont sends the same
			// values to AlternateBoldItalic.
			return this.CreateFace(this.StandardBoldItalic, e);
		case 192:
			if (c.ajzl != 4)
			{
				return null;
			}
			return this.CreateFace(this.StandardBoldItalic, e);
		default:
			return null;
		}
	}
	internal RoundKey SelectBoldFont(CipherParams c, int e)
	{
		int ajzn = c.ajzn;
		switch (ajzn)
		{
		case 128:
		case 256:
			return this.CreateFace(this.StandardBold, e);
		case 129:
		case 255:
			return this.CreateFace(this.AlternateBoldItalic, e);
		case 192:
			return this.CreateFace((c.ajzl == 4) ? this.AlternateBoldItalic : this.StandardBold, e);
		default:
			return null;
		}
	}
}
