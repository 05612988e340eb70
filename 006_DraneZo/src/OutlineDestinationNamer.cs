/*
 * Names action dictionaries, reached from outline items, whose name key is absent or an empty
 * string. ForContext keeps one instance per settings holder, so _nameCounter carries over between
 * calls and generated names do not repeat within that holder. AssignDestinationNames gathers
 * candidates from each item's resource map, and from nested maps through CollectActions and
 * AddXObjectAssets, keyed by object number. It then names them in ascending object-number order.
 */
using System.Collections.Generic;

internal sealed class OutlineDestinationNamer
{
    private SecuredPdfDocument _document;
    /// <summary>
    /// Suffix for generated names; it only grows and is shared by every call on this instance.
    /// </summary>
    private int _nameCounter;

    /// <summary>
    /// The document is read from settings only when the instance is first created; later calls
    /// return the cached instance unchanged.
    /// </summary>
    public static OutlineDestinationNamer ForContext(IOptionHolder settings)
    {
        OutlineDestinationNamer namer = (OutlineDestinationNamer)settings[StringDecoder2.GetString(1581146996)];
        if (namer == null)
        {
            namer = new OutlineDestinationNamer();
            settings[StringDecoder2.GetString(1581146996)] = namer;
            namer._document = (SecuredPdfDocument)settings[StringDecoder2.GetString(1581146909)];
        }
        return namer;
    }

    public void AssignDestinationNames(FontResource resource)
    {
        SortedList<int, INamedValueMap> dictionary = new SortedList<int, INamedValueMap>();
        List<int> list = new List<int>();
        // Outline items are indexed from 1 through GetCount() inclusive.
        for (int item = 1; item <= _document.GetOutlines().GetList().GetCount(); item++)
        {
            IPageContext page = _document.GetOutlines().GetItem(item);
            INamedValueMap entries = page.GetResources().GetMap();
            if (entries != null && entries.GetMetrics() != null)
            {
                foreach (string key in entries.GetMetrics().Keys())
                {
                    IStreamObject entry = entries.GetMetrics()[key];
                    // An entry qualifies only if HasWav is true, its map holds the type key with
                    // the expected value, and its name key is absent or holds an empty string.
                    if (!entry.HasWav())
                    {
                        continue;
                    }
                    INamedValueMap action = entry.GetWav().Value().AsMap();
                    if (action == null || !action.ContainsKey(StringDecoder2.GetString(1580230355)))
                    {
                        continue;
                    }
                    INamedValue type = action.GetChild(StringDecoder2.GetString(1580230355)).GetYuv();
                    if (type == null || !(type.GetValue() == StringDecoder2.GetString(1580665675)))
                    {
                        continue;
                    }
                    bool flag = false;
                    if (action.ContainsKey(StringDecoder2.GetString(1580230312)))
                    {
                        IStreamObject name = action.GetChild(StringDecoder2.GetString(1580230312));
                        if (name.HasYuv() && name.GetYuv().GetValue() == string.Empty)
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                    // Keying by object number removes duplicates when one action is reached
                    // through several entries; the first map seen for a number is kept.
                    if (flag && !dictionary.ContainsKey(entry.GetWav().GetObjectNumber()))
                    {
                        dictionary.Add(entry.GetWav().GetObjectNumber(), action);
                    }
                }
            }
            // The visited list is shared across all outline items, so a nested object already
            // walked under one item is skipped under later ones. The path stack starts empty for
            // each item.
            CollectActions(entries, dictionary, list, new Stack<int>());
        }
        // SortedList yields keys in ascending order, so names follow object numbers. A map holding
        // the alternate key gets that value copied as its name and uses no counter; the others get
        // the prefix plus the counter. For example, candidates 30, 7 and 12 with counter 0 become
        // prefix+0 for 7, prefix+1 for 12 and prefix+2 for 30.
        foreach (int item2 in dictionary.Keys)
        {
            INamedValueMap word = dictionary[item2];
            if (word.ContainsKey(StringDecoder2.GetString(1580230312)))
            {
                word.RemoveChild(StringDecoder2.GetString(1580230312));
            }
            if (word.ContainsKey(StringDecoder2.GetString(1580722739)))
            {
                word.SetChild(StringDecoder2.GetString(1580230312), word.GetChild(StringDecoder2.GetString(1580722739)));
                continue;
            }
            word.SetChild(StringDecoder2.GetString(1580230312), (IStreamObject)PdfObjectFactory.CreateName(string.Concat(StringDecoder2.GetString(1581146920), _nameCounter.ToString())));
            _nameCounter++;
        }
    }

    private void CollectActions(INamedValueMap annotCollection, SortedList<int, INamedValueMap> dictionary, List<int> visitedRefs, Stack<int> currentLevel)
    {
        // Walks nested resource maps depth first. currentLevel holds the object numbers on the
        // current path, so a map that refers back to an ancestor is not entered again. visitedRefs
        // marks an object done only after its subtree is walked, so no object is walked twice.
        if (annotCollection == null || !annotCollection.ContainsKey(StringDecoder2.GetString(1580250535)))
        {
            return;
        }
        INamedValueMap result = annotCollection.GetChild(StringDecoder2.GetString(1580250535)).AsMap();
        if (result == null)
        {
            return;
        }
        foreach (string key in result.Keys())
        {
            PdfStream word = result.GetChild(key).GetAbma();
            if (word == null)
            {
                continue;
            }
            if (!((INamedValueMap)word).ContainsKey(StringDecoder2.GetString(1580206073)))
            {
                continue;
            }
            int item = word.GetReference().GetObjectNumber();
            if (visitedRefs.Contains(item) || currentLevel.Contains(item))
            {
                continue;
            }
            INamedValueMap directory = ((INamedValueMap)word).GetChild(StringDecoder2.GetString(1580206073)).AsMap();
            if (directory == null)
            {
                continue;
            }
            if (directory.ContainsKey(StringDecoder2.GetString(1580727635)))
            {
                AddXObjectAssets(directory.GetChild(StringDecoder2.GetString(1580727635)).AsMap(), dictionary);
            }
            if (directory.ContainsKey(StringDecoder2.GetString(1580250535)))
            {
                // Pushing before the recursive call and popping after it keep currentLevel equal
                // to the current path.
                currentLevel.Push(item);
                CollectActions(directory, dictionary, visitedRefs, currentLevel);
                currentLevel.Pop();
            }
            visitedRefs.Add(item);
        }
    }

    private void AddXObjectAssets(INamedValueMap entries, SortedList<int, INamedValueMap> dictionary)
    {
        if (entries == null)
        {
            return;
        }
        foreach (string key in entries.Keys())
        {
            IStreamObject entry = entries[key];
            INamedValueMap word = entry.AsMap();
            // A candidate here also needs a key whose value equals the same name used as the
            // lookup key in CollectActions. It must then pass the same type check and name rule as
            // in AssignDestinationNames.
            if (word == null || !word.ContainsKey(StringDecoder2.GetString(1580725613)) || !word.ContainsKey(StringDecoder2.GetString(1580230355)))
            {
                continue;
            }
            IStreamObject activeElement = word.GetChild(StringDecoder2.GetString(1580725613));
            if (!activeElement.HasYuv() || !activeElement.GetYuv().GetValue().Equals(StringDecoder2.GetString(1580727635)))
            {
                continue;
            }
            activeElement = word.GetChild(StringDecoder2.GetString(1580230355));
            if (!activeElement.HasYuv() || !activeElement.GetYuv().GetValue().Equals(StringDecoder2.GetString(1580665675)))
            {
                continue;
            }
            bool flag = false;
            if (word.ContainsKey(StringDecoder2.GetString(1580230312)))
            {
                activeElement = word.GetChild(StringDecoder2.GetString(1580230312));
                if (activeElement.HasYuv() && activeElement.GetYuv().GetValue() == string.Empty)
                {
                    flag = true;
                }
            }
            else
            {
                flag = true;
            }
            // HasWav is required because the object number is the dictionary key, so entries
            // without it are never collected.
            if (flag && entry.HasWav() && !dictionary.ContainsKey(entry.GetWav().GetObjectNumber()))
            {
                dictionary.Add(entry.GetWav().GetObjectNumber(), word);
            }
        }
    }
}
