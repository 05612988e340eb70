/*
 * Exposes document-information strings and grouped metadata for a tree node, reading them from the
 * owner document's entries under fixed keys. The grouped metadata map is built lazily on first
 * request and then cached. The build merges every entry dictionary found under one key into groups
 * named by a normalized field. Keyword and creator lookups climb the parent chain when the node's
 * own value is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class ConfigurableNode : TreeNode17, IDocumentInfo, IParentNode2, ITreeNode
{
    /// <summary>
    /// Set from the handle passed at construction; the two-argument constructor leaves it at its
    /// default.
    /// </summary>
    private NodeHandle root;

    private DefaultValueDictionary<string, DefaultValueDictionary<string, IStreamObject>> metadata;

    public ConfigurableNode(IStreamObject dataHolder, ITreeNode owner, NodeHandle handle)
        : base(dataHolder, owner)
    {
        root = handle;
    }

    public ConfigurableNode(IStreamObject dataHolder, ITreeNode owner)
        : base(dataHolder, owner)
    {
        root = default;
    }

    [SpecialName]
    public virtual NodeHandle GetRoot()
    {
        return root;
    }

    [SpecialName]
    public virtual DefaultValueDictionary<string, DefaultValueDictionary<string, IStreamObject>> GetMetadata()
    {
        // Builds only once: after a successful build the cached map is returned. While the owner
        // document lacks the key, the method returns null and checks again on each call.
        if (metadata == null && GetOwnerDocument().ContainsKey(StringDecoder2.GetString(1580727373)))
        {
            metadata = new DefaultValueDictionary<string, DefaultValueDictionary<string, IStreamObject>>();
            // The entry may be a list of dictionaries, a single dictionary, or another form; each
            // dictionary found is merged through AddEntries.
            IMutableNodeList list = GetOwnerDocument()[StringDecoder2.GetString(1580727373)].GetSdl();
            if (list != null)
            {
                foreach (IStreamObject item in list)
                {
                    if (item.GetDictionary() != null)
                    {
                        AddEntries(item.GetDictionary());
                    }
                }
            }
            else
            {
                INamedValueMap entries;
                if ((entries = GetOwnerDocument()[StringDecoder2.GetString(1580727373)].GetDictionary()) != null)
                {
                    AddEntries(entries);
                }
                else if (GetOwnerDocument()[StringDecoder2.GetString(1580727373)].GetAbma() != null)
                {
                    // The field is cleared before throwing, so a later call retries the build
                    // instead of returning a partial map.
                    metadata = null;
                    throw new NotSupportedException();
                }
            }
        }
        return metadata;
    }

    /// <summary>
    /// Copies every pair into a new dictionary and takes the group name from the value under a
    /// fixed key, normalized as in GetField. If that group already exists, matching keys are
    /// overwritten and new ones added, so a later dictionary wins key by key.
    /// </summary>
    private void AddEntries(INamedValueMap entries)
    {
        DefaultValueDictionary<string, IStreamObject> dictionary = new DefaultValueDictionary<string, IStreamObject>();
        string text = null;
        foreach (KeyValuePair<string, IStreamObject> item in entries)
        {
            if (item.Key == StringDecoder2.GetString(1580565986))
            {
                text = ExpressionHelper.ToStringOrDefault(item.Value, null);
            }
            dictionary.Add(item.Key, item.Value);
        }
        text = NameValidator.NormalizeKey(text);
        if (metadata.ContainsKey(text))
        {
            foreach (KeyValuePair<string, IStreamObject> item2 in dictionary)
            {
                if (metadata[text].ContainsKey(item2.Key))
                {
                    metadata[text][item2.Key] = item2.Value;
                    continue;
                }

                metadata[text].Add(item2.Key, item2.Value);
            }
        }
        else
        {
            metadata.Add(text, dictionary);
        }
    }

    [SpecialName]
    public virtual string Title()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1580566002));
    }

    [SpecialName]
    public virtual string Author()
    {
        // Passes the Title() value through the alias map from GetState(), or through an empty map
        // when there is no state.
        string title = Title();
        DefaultValueDictionary<string, string> aliases;
        if (GetState() != null)
        {
            aliases = GetState().GetAliases();
        }
        else
        {
            aliases = new DefaultValueDictionary<string, string>();
        }

        return TokenPredicates.ResolveAlias(title, aliases);
    }

    [SpecialName]
    public virtual string Subject()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1580231791));
    }

    [SpecialName]
    public virtual string Keywords()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1581149288));
    }

    [SpecialName]
    public virtual string Creator()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1580565778));
    }

    [SpecialName]
    public virtual string Producer()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1580722983));
    }

    [SpecialName]
    public virtual string CreationDate()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1580565802));
    }

    [SpecialName]
    public virtual string ModDate()
    {
        return GetValue(GetOwnerDocument(), StringDecoder2.GetString(1581148912));
    }

    /// <summary>
    /// Null when the key is absent; otherwise the value converted by
    /// ExpressionHelper.ToStringOrDefault with null as the fallback.
    /// </summary>
    private string GetValue(INamedValueMap entries, string key)
    {
        string result = null;
        if (entries.ContainsKey(key))
        {
            result = ExpressionHelper.ToStringOrDefault(entries[key], null);
        }
        return result;
    }

    /// <summary>
    /// Keeps this node's Keywords() unless it is null or empty, and otherwise asks the parent,
    /// which recurses upward. The climb stops at the first parent that is not an IDocumentInfo and
    /// returns the empty or null value.
    /// </summary>
    public virtual string ResolveKeywords()
    {
        string keywords = Keywords();
        if (string.IsNullOrEmpty(keywords))
        {
            if (GetParent() is IDocumentInfo parentInfo)
            {
                keywords = parentInfo.ResolveKeywords();
            }
        }
        return keywords;
    }

    /// <summary>
    /// Same upward fallback as ResolveKeywords, but starting from Creator().
    /// </summary>
    public virtual string Version()
    {
        string version = Creator();
        if (string.IsNullOrEmpty(version))
        {
            if (GetParent() is IDocumentInfo parentInfo)
            {
                version = parentInfo.Version();
            }
        }
        return version;
    }

    /// <summary>
    /// Normalizing the name the same way AddEntries normalizes group names is what lets lookups
    /// match. A missing group yields a fresh empty dictionary that is never stored, so adding to it
    /// leaves the metadata unchanged.
    /// </summary>
    public virtual DefaultValueDictionary<string, IStreamObject> GetField(string name)
    {
        string key = NameValidator.NormalizeKey(name);
        if (GetMetadata() != null)
        {
            if (GetMetadata().ContainsKey(key))
            {
                return GetMetadata()[key];
            }
        }
        return new DefaultValueDictionary<string, IStreamObject>();
    }

    public override string ToString()
    {
        string[] obj = new string[6]
        {
            base.ToString(),
            StringDecoder2.GetString(1580926748),
            Title(),
            StringDecoder2.GetString(1580210666),
            null,
            null
        };
        string obj2;
        // Author() is evaluated here and again below; when it is null, a fixed fallback text fills
        // slot 4.
        if (Author() == null)
        {
            obj2 = StringDecoder2.GetString(1580476797);
        }
        else
        {
            obj2 = Author();
        }

        obj[4] = obj2;
        obj[5] = StringDecoder2.GetString(1580704161);
        return string.Concat(obj);
    }
}
