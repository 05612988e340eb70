/*
 * Measures text widths for a composite (Type0) font and supplies rate and delay values, falling
 * back to a lazily built curve when direct data is missing. The constructor works out an encoding
 * name and asks CacheRegistry for cached data, which fills bqte and sets a flag through aofs.
 * GetOrLoadCurve turns bqte into the curve bqtc on first use, guarded by the lock object bqtd.
 * Every Integrate overload ends in SumGlyphWidths. That method tries a widths list first, then the
 * loaded curve, then a per-character fallback object.
 */
using System;
using System.Collections.Generic;

internal partial class CachedCurve : ConfigNode
{
    public CachedCurve(Host canvas) : base(canvas)
    {
        // The lock object is created first so that GetOrLoadCurve always has something to lock on.
        bqtd = new object();
        aofn();
        
        IPdfValue font = __n9eef85fa4a3690657110e47c();
        if (!font.__n1dc0504c5d5e458868a5d457())
        {
            // Any font that does not report itself as composite is rejected here, before its
            // dictionary is read.
            throw new ArgumentException("Type0 font must be a composite font");
        }
        PdfDictionary fontDic = font.__n3528b50e1bc61be996ff9dc5();
        String cmapName = String.Empty;
        // The encoding name from this object takes precedence over the font dictionary's
        // "Encoding" entry. If neither exists, cmapName stays empty.
        if (__nbc24a96cc9fa4e72b22a9d18() != null && __nbc24a96cc9fa4e72b22a9d18().__n293b4d82bc70e4fe618f481b() != null)
        {
            cmapName = __nbc24a96cc9fa4e72b22a9d18().__n293b4d82bc70e4fe618f481b().__nb38f7ed8af0cc22009c6f7bb();
        }
        else if (fontDic.__n7a209ea4a09b862a89c98d92("Encoding"))
        {
            cmapName = fontDic.__ne4a67e562d01eaff93e03bc6("Encoding").__nff6f9ca1dd087663197591ee().__nb38f7ed8af0cc22009c6f7bb();
        }
        // When the registry knows the name, dafr fills bqte through its out parameter. Otherwise
        // bqte is left as it was and the flag is set false.
        if (CacheRegistry.dafq(cmapName))
        {
            aofs(true);
            CacheRegistry.dafr(cmapName, out bqte);
        }
        else
            aofs(false);
    }

    public CurveModel GetOrLoadCurve()
    {
        // The curve is built only while bqtc is still null and the guard method returns true.
        // After that the stored instance is reused, including one supplied through SetCurve.
        if (bqtc == null && __n144876756ea28674f52500db())
        {
            lock (bqtd)
            {
                bqtc = CurveFactory.dvzw(bqte);
            }
        }
        return bqtc;
    }
    public void SetCurve(CurveModel flateDecode)
    {
        bqtc = flateDecode;
    }

    public override double Integrate(string text, double fontSize)
    {
        return MeasureText(text, fontSize, null);
    }

    public override double Integrate(string text, double fontSize, out PageRect[] tjPosret)
    {
        // There is one PageRect slot per character of the string.
        tjPosret = new PageRect[text.Length];
        return MeasureText(text, fontSize, tjPosret);
    }

    public override double Integrate(FontProgram text, double fontSize)
    {
        return Integrate(text, 0, text.__n7902e1504cb0f43bf0ea5045().Length-1, fontSize);
    }
    public override double Integrate(FontProgram text, double fontSize, out PageRect[] tjPosret)
    {
        tjPosret = new PageRect[text.__n9e7332049bd899d653b6673a()];
        return MeasureText(text, 0, text.__n9e7332049bd899d653b6673a() - 1, fontSize, tjPosret);
    }
    /// <summary>
    /// This hands back the caller's font size unchanged and sets useBaseImplementation to true,
    /// whatever width is measured.
    /// </summary>
    public override void Integrate(FontProgram text, double fontSize, out double stringWidth, out double fontSizeret, out PageRect[] tjPosret, out bool useBaseImplementation, bool raiseUnrecognizedSymbolError)
    {
        fontSizeret = fontSize;
        useBaseImplementation = true;
        stringWidth = Integrate(text, fontSize, out tjPosret);
    }

    public override double Integrate(FontProgram text, int startIndex, int endIndex, double fontSize)
    {
        return MeasureText(text, startIndex, endIndex, fontSize, null);
    }
    
    public override double Integrate(FontProgram text, int startIndex, int endIndex, double fontSize, out PageRect[] tjPosret)
    {
        // Slot index - startIndex holds each code's width. For startIndex 3 and endIndex 5 the
        // array has 3 slots, and code 3 goes in slot 0.
        tjPosret = new PageRect[endIndex - startIndex + 1];
        return MeasureText(text, startIndex, endIndex, fontSize, tjPosret);
    }

    public override double Integrate(FontProgram text, int startIndex, int endIndex, double fontSize, out PageRect[] tjPosret, bool printMultipliedBySpaceRatio)
    {
        tjPosret = new PageRect[endIndex - startIndex + 1];
        return MeasureText(text, startIndex, endIndex, fontSize, tjPosret);
    }

    private double MeasureText(string str, double fontSize, PageRect[] tjposRet)
    {
        SourceContext strDelta = null;
        if (__nd5c0dabd1efe5e1f3a8ec238() != null)
            strDelta = __n086331764c976eebf07d105d();
        // The string is converted into a FontProgram and given strDelta. strDelta stays null
        // unless __nd5c0dabd1efe5e1f3a8ec238 returns non-null.
        FontProgram text = CurveFactory.dvxn(str, this, false);
        text.__nbcf2fadba96bca6ab3eea7a5(strDelta);

        return MeasureText(text, 0, str.Length-1, fontSize, tjposRet);
    }
    
    private double MeasureText(FontProgram text, int startIndex, int endIndex, double fontSize, PageRect[] tjPosret)
    {
        // A program with no attached context gets one before widths are summed. The curve branch
        // casts that context to Interpolator.
        if (text.__nd5c0dabd1efe5e1f3a8ec238() == null)
        {
            text.__nbcf2fadba96bca6ab3eea7a5(__n086331764c976eebf07d105d());
        }
        return SumGlyphWidths(text, startIndex, endIndex, fontSize, tjPosret);
    }

    private double SumGlyphWidths(FontProgram text, int startIndex, int endIndex, double fontSize, PageRect[] tjposRet)
    {
        int index;
        double value;
        double stringWidth = 0;
        List<IPdfValue> widts = GetChildNodes();
        #region if system widths are specified
        if (widts != null)
        {
            // Codes are offset by the minimum index. With fc 32, code 65 reads entry 33. Codes
            // below fc, or past the end of the list, take GetDefaultWeight instead.
            int fc = GetMinIndex();
            for (index = startIndex; index <= endIndex; index++)
            {
                value = 0;
                if (text.__nc5b42f8ed7b609d9208739a4()[index] >= fc && widts.Count > (text.__nc5b42f8ed7b609d9208739a4()[index] - fc))
                {
                    value = widts[(int)(text.__nc5b42f8ed7b609d9208739a4()[index] - fc)].__nfff3904176ad142ae867bfdb().__n8ad9a31f7667473f2653b84b();
                }
                else
                {
                    value = GetDefaultWeight();
                }
                // Widths are in thousandths of the font size. A width of 722 at size 12 gives 722
                // * 12 / 1000 = 8.664.
                value = value * fontSize / 1000;
                stringWidth += value;

                if (tjposRet != null)
                    tjposRet[index - startIndex] = new PageRect(value, fontSize);
            }
        }
        #endregion
        #region if we don't have widths and font file was extracted.
        else
        {
            if (GetOrLoadCurve() != null)
            {
                // The curve computes the whole range itself and returns directly, filling tjposRet
                // on its own.
                return GetOrLoadCurve().bhac(text.__nc5b42f8ed7b609d9208739a4(), startIndex, endIndex, fontSize, ((Interpolator)text.__nd5c0dabd1efe5e1f3a8ec238()).djix(), tjposRet);
            }
            #region try to get widths by encoding and glyphs names
            else if (__nff17436f3fdbf60ccab0b05e() != null)
            {
                double widthGlyph = 0;
                for (index = startIndex; index <= endIndex; index++)
                {
                    // Each code is measured as a one-character string through the fallback's
                    // Integrate, which already takes fontSize, so no /1000 scaling is applied
                    // here. If no branch applies, the result is 0 and the slots keep their
                    // defaults.
                    widthGlyph = __nff17436f3fdbf60ccab0b05e().Integrate(new string(text.__nc5b42f8ed7b609d9208739a4()[index], 1), fontSize);
                    stringWidth += widthGlyph;
                    if (tjposRet != null)
                        tjposRet[index - startIndex] = new PageRect(widthGlyph, fontSize);
                }
            }
            #endregion
        }
        #endregion

        return stringWidth;
    }

    public override double __n4fbc8181cffc1fceda46d7fb(double value)
    {
        // Without a curve, this method reports 0.
        if (GetOrLoadCurve() == null)
            return 0;
        return GetOrLoadCurve().bhad(value);
    }

    public override double SlopeAt(double value)
    {
        if (GetOrLoadCurve() == null)
            return 0;
        return GetOrLoadCurve().bhae(value);
    }

    public override double NominalRate(double value)
    {
        double value1 = base.NominalRate(value);
        // When DataEntryReader.emnc(value1, 0, 0.1) holds, the base result is replaced. The
        // replacement is bgyb scaled per thousand: bgyb 880 with value 10 gives 8.8.
        if (DataEntryReader.emnc(value1, 0, 0.1)) 
        {
            if (GetOrLoadCurve() != null)
                value1 = GetOrLoadCurve().bgyb() / 1000d * value;
            else if (this.__nff17436f3fdbf60ccab0b05e() is CachedCurve)
            {
                CachedCurve ref0 = (CachedCurve)(this.__nff17436f3fdbf60ccab0b05e());
                if (ref0.GetOrLoadCurve() != null)
                    value1 = ref0.GetOrLoadCurve().bgyb() / 1000d * value;
            }
        }
        return value1;
    }

    public override double NominalDelay(double value)
    {
        double value1 = base.NominalDelay(value);
        if (DataEntryReader.emnc(value1, 0, 0.1))
        {
            if (GetOrLoadCurve() != null)
                value1 = GetOrLoadCurve().bgxz() / 1000d * value;
            else if (this.__nff17436f3fdbf60ccab0b05e() is RateSource)
            {
                RateSource ref0 = (RateSource)(this.__nff17436f3fdbf60ccab0b05e());
                if (ref0.__n5121c2acf0f1a886878f2296() != null)
                    value1 = ((double)ref0.__n5121c2acf0f1a886878f2296().__nb70de64f5b936f3fa2299617()) / 1000 * value;
            }
        }
        return value1;
    }
    internal override void RegisterSource(Host canvas)
    {
        // The canvas is written into the dictionary's "Encoding" entry, either replacing the
        // existing entry or adding a new one. The cast throws if the canvas is not an IPdfValue.
        if (__nbc24a96cc9fa4e72b22a9d18() != null)
        {
            PdfDictionary dictionary = __nbc24a96cc9fa4e72b22a9d18().__n3528b50e1bc61be996ff9dc5();
            if (dictionary.__n7a209ea4a09b862a89c98d92("Encoding"))
            {
                dictionary.__neb61de4dcd04124125b0d052("Encoding", (IPdfValue)canvas);
            }
            else
            {
                dictionary.__nc1d6208d51180600bbebe22f("Encoding", (IPdfValue)canvas);
            }
        }
    }
}
