/*
 * Reads font-related entries from the node's dictionary (aofr()) and caches them in fields: a
 * name, a child list, a lower and an upper index, and a TextRun built from a stream or from a
 * name. TryResolve ties these together. Once the base resolution succeeds, it rejects the font on
 * a name substring or on a zero-valued child for a requested code, then records glyph sources on a
 * target. The reference-typed caches stay null when their entry is missing, so that lookup repeats
 * on every call.
 */
using System.Collections.Generic;

internal abstract partial class ConfigNode : NodeBase, kxg, FontInfo, Host, IPdfValue, FormContext
{
    /// <summary>
    /// int.MinValue marks both index caches as unread, since 0 is a valid cached result.
    /// </summary>
    protected ConfigNode(Host host)
        : base(host)
    {
        axwo = int.MinValue;
        axwp = int.MinValue;
    }

    public string GetResolvedName()
    {
        if (axwn == null)
        {
            IPdfValue entry = aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319905683));
            if (entry != null)
                axwn = entry.__nff6f9ca1dd087663197591ee().__nb38f7ed8af0cc22009c6f7bb();
        }
        return axwn;
    }

    public List<IPdfValue> GetChildNodes()
    {
        if (axwq == null)
        {
            IPdfValue entry = aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319944644));
            if (entry != null)
                axwq = entry.__n20358d2791b6c8e9ca6f3fbb().__nd692eaf8480ab0f485cfbb91();
        }
        return axwq;
    }

    public IPdfValue __nd5c0dabd1efe5e1f3a8ec238()
    {
        return aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319927067));
    }

    /// <summary>
    /// Builds the run once from the entry under a fixed key. An indirect entry is followed first. A
    /// stream becomes a run filled from its tag set, and a name becomes a run looked up by that
    /// name through one of two factory calls chosen by hrq.btog. If the key is absent or holds
    /// another kind of entry, the result stays null.
    /// </summary>
    public TextRun GetBinder()
    {
        if (axwm == null && aofr().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320416784)))
        {
            IPdfValue entry = aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320416784));
            if (entry.__n93292ebbfe9a4378fbd20121())
            {
                entry = entry.__n293b4d82bc70e4fe618f481b().__ne14c8bd312677e034af94951();
            }
            if (entry.__n888ba3afa499a041e840e821())
            {
                ITagSet tags = entry.__nbab1fd968c62684f2eb1351d();
                using (tags.__n5f19ae46124a9b5f3cf623d1())
                {
                    axwm = (TextRun)aay.acxp(dhf.dhh.Default, tags.__n5f19ae46124a9b5f3cf623d1().__n3fb8c7cd58429eaf4ee300cf());
                    axwm.aujj(tags);
                }
            }
            else if (entry.__n8783b757530fa56da59a1ea8())
            {
                string name = entry.__nff6f9ca1dd087663197591ee().__nb38f7ed8af0cc22009c6f7bb();
                if (!hrq.btog(name))
                {
                    axwm = (TextRun)aay.acxo().__nb2fbf8e76e216219aff87022(name, dhf.dhh.Default);
                }
                else
                {
                    axwm = (TextRun)aay.acxp(dhf.dhh.Default, aay.acxo().__nb2fbf8e76e216219aff87022(name));
                }
            }
        }
        return axwm;
    }

    /// <summary>
    /// The value's auji() must have a non-null __n5b1d54d96ece052166848dc8() result, since that
    /// result is what gets stored under the key. An existing entry that is not the current run's
    /// own tag set has its reference target handed to a host call before it is replaced.
    /// </summary>
    public void SetBinder(TextRun value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (value.auji() == null || ((IPdfValue)value.auji()).__n5b1d54d96ece052166848dc8() == null)
            throw new System.ArgumentException(StringTable.xlq(-320432204));
        if (aofr().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320416784)) && (axwm == null || !ReferenceEquals(axwm.auji(), aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320416784)).__nbab1fd968c62684f2eb1351d())))
        {
            ((gga)this).__ne14c8bd312677e034af94951().__n9f0ef6eaef19fe1c835b3380(aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-320416784)).__n293b4d82bc70e4fe618f481b());
        }
        axwm = value;
        aofr().__neb61de4dcd04124125b0d052(StringTable.xlq(-320416784), (IPdfValue)((IPdfValue)axwm.auji()).__n5b1d54d96ece052166848dc8());
    }

    /// <summary>
    /// Reads the lower index once; a missing entry is cached as 0.
    /// </summary>
    public int GetMinIndex()
    {
        if (axwo == int.MinValue)
        {
            axwo = 0;
            IPdfValue entry = aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319944677));
            if (entry != null)
                axwo = entry.__nfff3904176ad142ae867bfdb().__nf6dc79e71ff454926e2261d1();
        }
        return axwo;
    }

    /// <summary>
    /// The upper index is 0 unless the key is present. The key is read again after the flagged
    /// check, so a present value is used whether or not __n144876756ea28674f52500db() is true.
    /// </summary>
    public int GetMaxIndex()
    {
        if (axwp == int.MinValue)
        {
            axwp = 0;
            if (!__n144876756ea28674f52500db())
            {
                if (aofr().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319944661)))
                    axwp = aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319944661)).__nfff3904176ad142ae867bfdb().__nf6dc79e71ff454926e2261d1();
            }
            if (aofr().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319944661)))
                axwp = aofr().__ne4a67e562d01eaff93e03bc6(StringTable.xlq(-319944661)).__nfff3904176ad142ae867bfdb().__nf6dc79e71ff454926e2261d1();
        }
        return axwp;
    }

    /// <summary>
    /// Fails when the base fails, when the font's name contains a fixed substring, or when a
    /// requested nonzero code in range maps to a child whose value is 0. E.g. with a lower index of
    /// 32, code 65 checks child 33, while codes 20 and 0 are skipped.
    /// </summary>
    public override bool TryResolve(TextRequest request, out FontProgram font, dqw options = null)
    {
        if (!base.TryResolve(request, out font, null))
        {
            return false;
        }
        if (font.__n7902e1504cb0f43bf0ea5045().IndexOf(StringTable.xlq(-319996233)) != -1)
        {
            return false;
        }
        List<IPdfValue> children = GetChildNodes();
        if (children != null)
        {
            int minIndex = GetMinIndex();
            for (int j = 0; j < request.evsj.Length; j++)
            {
                if (request.evsj[j] != 0)
                {
                    if (request.evsj[j] >= minIndex && children.Count > request.evsj[j] - minIndex)
                        if (children.__neaed9deb38c3f25539bee914(request.evsj[j] - minIndex).__nfff3904176ad142ae867bfdb().__n8ad9a31f7667473f2653b84b() == 0d)
                            return false;
                }
            }
        }
        // On success, glyph sources for the font are added to the target's set, skipping any it
        // already contains.
        if (__n406ea99663b246c16fec267e() && ((object)__nff17436f3fdbf60ccab0b05e()) is ldk)
        {
            GlyphSource[] glyphSources = __n086331764c976eebf07d105d().__nf9c33dd26d5854747bb240c1(font);
            ldk target = (ldk)(object)__nff17436f3fdbf60ccab0b05e();
            foreach (GlyphSource glyphSource in glyphSources)
            {
                if (!target.__nc5f1c4093f930cddb8f34432().aara(glyphSource))
                    target.__nc5f1c4093f930cddb8f34432().aaqx(glyphSource);
            }
        }
        return true;
    }

    /// <summary>
    /// Falls back to 800 when any link in the chain is null or the final value's flag is set.
    /// </summary>
    public override double GetDefaultWeight()
    {
        if (__nbc24a96cc9fa4e72b22a9d18() == null || __nbc24a96cc9fa4e72b22a9d18().__n00ecf2d4d44a0a84b9b33b78() == null || __nbc24a96cc9fa4e72b22a9d18().__n00ecf2d4d44a0a84b9b33b78().__n9fc17f7129b945a80599443a())
        {
            return 800.0;
        }
        else
        {
            return __nbc24a96cc9fa4e72b22a9d18().__n00ecf2d4d44a0a84b9b33b78().__n8ad9a31f7667473f2653b84b();
        }
    }

    /// <summary>
    /// Returns null without calling the source context when the font has no data string.
    /// </summary>
    public override string __n31116486cbec375b35cefa00(FontProgram font, bool flag)
    {
        string data = font.__nc5b42f8ed7b609d9208739a4();
        if (ReferenceEquals(data, null))
            return null;
        return ((SourceContext)__n086331764c976eebf07d105d()).__nfa3e56e15876669956d981d6(data, font.__n0017175b6672b73dda93931f(), flag);
    }
}
