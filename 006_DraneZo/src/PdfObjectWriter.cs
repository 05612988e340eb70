/// <summary>
/// Copies entries of a source dictionary into a parent dictionary through a GraphCloner, then
/// merges in a value found along a chain of linked dictionaries and writes a four-number rectangle.
/// WriteAnnotation registers the copy pairing first, and only when the source has a dictionary does
/// it run CopyEntries, MergeParentKids and WriteRect in that order. CopyEntries skips two keys.
/// Unless the cloner's reuse is enabled, it sends one key through the appearance helpers, which
/// copy stream content into streams instead of copying the value. MergeInto and MergeDictionaries
/// combine nested dictionaries recursively.
/// </summary>
internal static class PdfObjectWriter
{
    internal static void WriteAnnotation(IElementNode meMain, IChannelState meParent, GraphCloner myApMk, DraneZo.Rectangle rectangle, DocumentContext meCross)
    {
        IChannelState main = meMain;
        // With no cloner passed, a new one is made on the document context; the caller's variable
        // is not updated.
        myApMk ??= new GraphCloner(meCross);
        myApMk.RegisterCopy(main.__nbf4de1c10f1baece75e16c6f(), main.__n36ed031f86baed71a7a0b0b7(), main.Generation(), meParent);
        INamedValueMap DAData = main.__na9da9eac0c02df734c1add76();
        // When the source has no dictionary, only the registration above happens.
        if(DAData != null)
        {
            CopyEntries(meParent, myApMk, DAData);
            MergeParentKids(main, meParent.__na9da9eac0c02df734c1add76(), myApMk);
            WriteRect(meParent, rectangle);
        }
    }

    private static void WriteRect(IChannelState meParent, DraneZo.Rectangle rectangle)
    {
        IChannelState state = meParent;
        // Stored under a fixed key as an array of four numbers, ordered LLX, LLY, URX, URY.
        state.__na9da9eac0c02df734c1add76().AddChild(StringDecoder2.GetString(1580231684), (IStreamObject)new JsonArrayNode((DocumentContext)state, new IStreamObject[4]
        {
            (IStreamObject) new NumericValue4(rectangle.LLX),
            (IStreamObject) new NumericValue4(rectangle.LLY),
            (IStreamObject) new NumericValue4(rectangle.URX),
            (IStreamObject) new NumericValue4(rectangle.URY)
        }));
    }

    private static void CopyEntries(IChannelState meParent, GraphCloner myApMk, INamedValueMap DAData)
    {
        if (DAData == null)
            return;
        string key = null;
        foreach(string str in DAData.Keys())
        {
            key = str;
            // The first fixed key is skipped outright. The second is also skipped, because only
            // keys other than it reach the copy calls.
            if (key == StringDecoder2.GetString(1580231945))
                continue;
            if (key != StringDecoder2.GetString(1580727562))
            {
                // With reuse disabled, one key goes through CopyAppearance. Every other copied
                // key, and that key too when reuse is enabled, goes through CopyEntry.
                if(!myApMk.IsReuseEnabled() && key == StringDecoder2.GetString(1580249440))
                {
                    CopyAppearance(meParent, myApMk, DAData, key);
                    continue;
                }
                CopyEntry(meParent, myApMk, DAData, key);
            }
        }
    }

    private static void CopyEntry(IChannelState meParent, GraphCloner myApMk, INamedValueMap DAData, string key)
    {
        IChannelState meParent1 = meParent;
        INamedValueMap ownMEDictionary = meParent1.__na9da9eac0c02df734c1add76();
        string key1 = key;
        GraphCloner applyObject = myApMk;
        IStreamObject value = DAData[key];
        // Two keys are copied with the cloner's second argument true, and all other keys with
        // false.
        int forAppearance = key == StringDecoder2.GetString(1580206073) || key == StringDecoder2.GetString(1580249440) ? 1 : 0;
        ownMEDictionary.AddChild(key1, applyObject.Copy(value, forAppearance != 0));
    }

    /// <summary>
    /// Chooses by the value's shape: a stream (GetAbma) is copied into a stream, an array (GetSdl)
    /// is rebuilt element by element, and anything else is copied as a plain value.
    /// </summary>
    private static void CopyAppearance(IChannelState meParent, GraphCloner myApMk, INamedValueMap DAData, string key)
    {
        if (DAData[key].GetAbma() != null)
        {
            CopyAppearanceStream(meParent, myApMk, DAData, key);
        }
        else if (DAData[key].GetSdl() != null)
        {
            CopyAppearanceArray(meParent, myApMk, DAData, key);
        }
        else
            meParent.__na9da9eac0c02df734c1add76().AddChild(key, myApMk.Copy(DAData[key]));
    }

    private static void CopyAppearanceArray(IChannelState meParent, GraphCloner myApMk, INamedValueMap DAData, string key)
    {
        // Each stream element gets a new LayeredContent in a new dictionary built with meParent's
        // context and a 0 argument, and its content is copied in by CopyAssembly. Other elements
        // are copied plainly, and the array keeps the source order.
        IMutableNodeList mvylSDL = new JsonArrayNode((DocumentContext)meParent);
        foreach (IStreamObject item in DAData[key].GetSdl())
        {
            if (item.GetAbma() != null)
            {
                PdfStream target = new LayeredContent((DocumentContext)meParent);
                IChannelState main = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)meParent, meParent.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)target);
                mvylSDL.Add((IStreamObject)main);
                myApMk.CopyAssembly(item.GetAbma(), main.GetAbma());
            }
            else
                mvylSDL.Add(myApMk.Copy(item));
        }
        meParent.__na9da9eac0c02df734c1add76().AddChild(key, (IStreamObject)mvylSDL);
    }

    private static void CopyAppearanceStream(IChannelState meParent, GraphCloner myApMk, INamedValueMap DAData, string key)
    {
        PdfStream target1 = null;
        // A stream already under key in the parent is reused, so content is copied into it.
        // Otherwise a new stream and dictionary are created and added under key before copying.
        if (meParent.__na9da9eac0c02df734c1add76().ContainsKey(key) && meParent.__na9da9eac0c02df734c1add76()[key].GetAbma() != null)
        {
            target1 = meParent.__na9da9eac0c02df734c1add76()[key].GetAbma();
        }
        else
        {
            target1 = new LayeredContent((DocumentContext)meParent);
            IChannelState main = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)meParent, meParent.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)target1);
            meParent.__na9da9eac0c02df734c1add76().AddChild(key, (IStreamObject)main);
        }
        myApMk.CopyAssembly(DAData[key].GetAbma(), target1);
    }

    /// <summary>
    /// Walks ownMe's keys into targetMe. A key missing from targetMe is set with SetChild. Where
    /// both values pass HasOsu, the two are merged recursively. Otherwise ownMe's value is passed
    /// to AddChild under the existing key.
    /// </summary>
    private static void MergeDictionaries(INamedValueMap ownMe, INamedValueMap targetMe)
    {
        foreach (string str in ownMe.Keys())
        {
            IStreamObject obj2 = ownMe[str];
            if (targetMe.ContainsKey(str))
            {
                IStreamObject firstSdl = targetMe[str];
                if (obj2.HasOsu() && firstSdl.HasOsu())
                {
                    MergeDictionaries(obj2 as INamedValueMap, firstSdl as INamedValueMap);
                    continue;
                }
                targetMe.AddChild(str, obj2);
            }
            else
                targetMe.SetChild(str, obj2);
        }
    }

    /// <summary>
    /// Returns false both when the name is missing and when its value has no dictionary, leaving
    /// meOfPage null in each case.
    /// </summary>
    private static bool TryGetDictionary(INamedValueMap me, string name, out INamedValueMap meOfPage)
    {
        meOfPage = null;
        if (!me.ContainsKey(name))
            return false;
        meOfPage = me[name].__na9da9eac0c02df734c1add76();
        return meOfPage != null;
    }

    /// <summary>
    /// Nothing is merged when the source already holds the key. Otherwise it follows the
    /// dictionaries reached through the first key that CopyEntries skips, until one holds the key.
    /// That value is copied with the flag true and merged into meMetPage. Example: the key exists
    /// only two links up, so that dictionary's value is used.
    /// </summary>
    private static void MergeParentKids(IChannelState meMe, INamedValueMap meMetPage, GraphCloner myApParent)
    {
        INamedValueMap cpqWormWayDownFromMe = meMe.__na9da9eac0c02df734c1add76();
        if (cpqWormWayDownFromMe.ContainsKey(StringDecoder2.GetString(1580206073)))
            return;
        IStreamObject metParmMateMine = null;
        while (TryGetDictionary(cpqWormWayDownFromMe, StringDecoder2.GetString(1580231945), out cpqWormWayDownFromMe))
        {
            if(cpqWormWayDownFromMe.ContainsKey(StringDecoder2.GetString(1580206073)))
            {
                metParmMateMine = myApParent.Copy(cpqWormWayDownFromMe[StringDecoder2.GetString(1580206073)], true);
                break;
            }
        }
        if (metParmMateMine != null)
            MergeInto(metParmMateMine, meMetPage);
    }

    /// <summary>
    /// If ownMe already holds the key, targetMe's dictionary is merged into the existing one by
    /// MergeDictionaries; otherwise targetMe itself is set under the key.
    /// </summary>
    internal static void MergeInto(IStreamObject targetMe, INamedValueMap ownMe)
    {
        if (ownMe.ContainsKey(StringDecoder2.GetString(1580206073)))
        {
            MergeDictionaries(targetMe.__na9da9eac0c02df734c1add76(), ownMe[StringDecoder2.GetString(1580206073)].__na9da9eac0c02df734c1add76());
        }
        else
        {
            ownMe.SetChild(StringDecoder2.GetString(1580206073), targetMe);
        }
    }
}
