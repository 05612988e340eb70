/*
 * Wraps a keyed symbol table and exposes typed views of its entries. Each entry is looked up by a
 * decoded string key and converted through the child object's accessor methods. Three views are
 * cached in fields the first time they are built and are not rebuilt later. Optional entries
 * return null when their key is absent. Collection and Metadata instead insert a default entry, so
 * reading them can add keys to the node.
 */
using System.Collections.Generic;

internal sealed class NodeResolver5 : SymbolTable3, IDataNode, IDocumentCollection, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>
{
    /// <summary>
    /// Caches for the factory-built views. Once set they are not refreshed if the underlying child
    /// entry is later replaced.
    /// </summary>
    private IDocumentCollection accessor;
    private IDataNode leftChild;
    private IDataNode rightChild;

    public ITextCursor ResolvedValue
    {
        // Unlike Target or ValueMap, this getter does not check for the key before reading the
        // child.
        get { return GetChild(StringDecoder2.GetString(1580725593)).GetEpg(); }
    }

    public IDocumentCollection Accessor
    {
        get
        {
            if (accessor == null)
            {
                // Built and cached on first access without a presence check, so later reads return
                // the same instance.
                accessor = PdfObjectFactory.CreateFieldFromTextWidget(GetChild(StringDecoder2.GetString(1580231945)).GetWav());
            }
            return accessor;
        }
    }

    public IDataNode LeftChild
    {
        get
        {
            // Caching happens only when the key exists. When it is absent, null is returned and
            // the lookup is tried again on the next access.
            if (leftChild == null && ContainsKey(StringDecoder2.GetString(1580231964)))
            {
                leftChild = PdfObjectFactory.CreateFieldFromWidget(GetChild(StringDecoder2.GetString(1580231964)).GetWav());
            }
            return leftChild;
        }
    }

    public IDataNode RightChild
    {
        get
        {
            if (rightChild == null && ContainsKey(StringDecoder2.GetString(1580231953)))
            {
                rightChild = PdfObjectFactory.CreateFieldFromWidget(GetChild(StringDecoder2.GetString(1580231953)).GetWav());
            }
            return rightChild;
        }
    }

    public IStreamObject Target
    {
        get
        {
            // Returns the raw child object without converting it to another view, or null when the
            // key is missing.
            if (!ContainsKey(StringDecoder2.GetString(1580231987)))
            {
                return null;
            }
            return GetChild(StringDecoder2.GetString(1580231987));
        }
    }

    public INamedValueMap ValueMap
    {
        get
        {
            if (!ContainsKey(StringDecoder2.GetString(1580727373)))
            {
                return null;
            }
            return GetChild(StringDecoder2.GetString(1580727373)).GetNamedValueMap();
        }
    }

    public INamedValueMap Sibling
    {
        get
        {
            if (!ContainsKey(StringDecoder2.GetString(1580232132)))
            {
                return null;
            }
            return GetChild(StringDecoder2.GetString(1580232132)).GetNamedValueMap();
        }
    }

    public IMutableNodeList Collection
    {
        get
        {
            if (ContainsKey(StringDecoder2.GetString(1580565778)))
            {
                return GetChild(StringDecoder2.GetString(1580565778)).GetSdl();
            }
            // When the key is missing, an array of three zeros (a new double[3] is zero-filled) is
            // stored. The getter then reads it back, so callers always receive the stored instance
            // rather than a detached copy.
            SetChild(StringDecoder2.GetString(1580565778), PdfObjectFactory.CreateNumberArray(this, new double[3]));
            return GetChild(StringDecoder2.GetString(1580565778)).GetSdl();
        }
    }

    public INumericValue Metadata
    {
        get
        {
            if (ContainsKey(StringDecoder2.GetString(1580565794)))
            {
                return GetChild(StringDecoder2.GetString(1580565794)).GetSm();
            }
            // The same insert-then-read pattern as Collection, defaulting the entry to the number
            // 0.
            SetChild(StringDecoder2.GetString(1580565794), PdfObjectFactory.CreateNumber(0));
            return GetChild(StringDecoder2.GetString(1580565794)).GetSm();
        }
    }
}
