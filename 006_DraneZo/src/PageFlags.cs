/*
 * Holds a ConfigTable with four page-level flags added on top of the base data. The flags are kept
 * in step through every path that copies or compares the object: serialization, Equals,
 * GetHashCode, both clone methods and the layout deep copy. The deep copy walks the nested entries
 * recursively, tracking visited objects by hash code. After the outermost call it reconnects
 * entries that pointed back to an object already being copied, so they point to that object's
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

[Serializable()]
internal sealed class PageFlags : ConfigTable
{
    /// <summary>
    /// Each flag feeds Equals, GetHashCode, serialization and all clone paths, so a new flag needs
    /// adding to every one of them.
    /// </summary>
    private bool showHeader;
    private bool showFooter;
    private bool isHidden;
    private bool isLocked = false;

    #region Конструкторы
    /// <summary>
    /// Конструктор класса
    /// </summary>
    public PageFlags(bool topLayout) : base(StringDecoder2.GetString(1580220699), topLayout) { }
    /// <summary>
    /// Конструктор класса
    /// </summary>
    /// <param name="childObjects_">Nested objects</param>
    /// <param name="topLayout">Use top-level layout</param>
    public PageFlags(OrderedMap<ProtocolMessage, ProtocolMessage> childObjects_, bool topLayout) : base(StringDecoder2.GetString(1580220699), childObjects_, topLayout) { }
    /// <summary>
    /// Десериализует объект
    /// </summary>
    public PageFlags(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
        // Reads the flags under the same decoded keys GetObjectData writes; GetValue throws if a
        // key is missing from the stream.
        showHeader = (bool)info.GetValue(StringDecoder2.GetString(1580220709), typeof(bool));
        showFooter = (bool)info.GetValue(StringDecoder2.GetString(1580220725), typeof(bool));
        isHidden = (bool)info.GetValue(StringDecoder2.GetString(1580220869), typeof(bool));
        isLocked = (bool)info.GetValue(StringDecoder2.GetString(1580220911), typeof(bool));
    }
    #endregion
    #region Свойства
    public bool GetShowHeader()
    {
        return showHeader;
    }
    public void SetShowHeader(bool value) { showHeader = value; }
    public bool GetShowFooter()
    {
        return showFooter;
    }
    public void SetShowFooter(bool value) { showFooter = value; }
    public bool GetIsHidden()
    {
        return isHidden;
    }
    public void SetIsHidden(bool value) { isHidden = value; }
    public bool GetIsLocked()
    {
        return isLocked;
    }
    public void SetIsLocked(bool value) { isLocked = value; }
    #endregion
    #region Унаследованные члены
    /// <summary>
    /// Name of element
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    { return StringDecoder2.GetString(1580220927); }
    /// <summary>
    /// Сравнение объекта с другим объектом данного типа
    /// </summary>
    /// <param name="obj">Объект, с которым сравнивается</param>
    /// <returns>true при совпадении, иначе false</returns>
    public override bool Equals(object obj)
    {
        // Null and the same reference are settled before the base comparison runs.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so the cast below cannot give null.
        if (obj.GetType() != GetType())
            return false;

        var typedSourceObject = obj as PageFlags;

        // The base class compares the data with obj, then the four flags must match too.
        if (base.Equals(obj) && // data
            typedSourceObject.showHeader == showHeader &&
            typedSourceObject.isHidden == isHidden &&
            typedSourceObject.isLocked == isLocked &&
            typedSourceObject.showFooter == showFooter)
            return true;
        return false;
    }
    /// <summary>
    /// Хеш-код объекта
    /// </summary>
    public override int GetHashCode()
    {
        // Adds the base hash and each flag's hash (1 for true, 0 for false), so equal objects
        // always hash alike, but setting a flag changes the value; the layout copy uses these hash
        // codes as object identities.
        return base.GetHashCode() + showHeader.GetHashCode() + showFooter.GetHashCode() +
            isHidden.GetHashCode() + isLocked.GetHashCode();
    }
    /// <summary>
    /// Clones an object
    /// </summary>
    /// <returns>A copy of the object</returns>
    public override object Clone()
    {
        // Hands the current entries object to the new instance unchanged, whereas CloneMessage
        // first duplicates it with CloneEntries; both copy the flags.
        var clonedObject = new PageFlags(
            entries,
            isShared)
        {
            showHeader = showHeader,
            showFooter = showFooter,
            isHidden = isHidden,
            isLocked = isLocked
        };
        return clonedObject;
    }
    /// <summary>
    /// Клонирует вложенные объекты
    /// </summary>
    /// <returns>Копию объекта</returns>
    public override ProtocolMessage CloneMessage()
    {
        var children = CloneEntries();
        var clonedObject = new PageFlags(children,
            isShared)
        {
            showHeader = showHeader,
            showFooter = showFooter,
            isHidden = isHidden,
            isLocked = isLocked
        };
        return clonedObject;
    }
    /// <summary>
    /// Клонирует вложенные объекты (включая динамические)
    /// </summary>
    /// <returns>Копию объекта</returns>
    public override ConformanceLevelBase CreateLayout(bool fullClone)
    {
        // fullClone is not read; every call starts fresh tracking maps, copies children and runs
        // the back-reference fix-up.
        return __na17583a942b435be5dfce54f(new OrderedMap<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<ProtocolMessage>>>(), new System.Collections.Generic.Dictionary<int, ProtocolMessage>(), true, true);
    }
    /// <summary>
    /// Клонирует вложенные объекты (включая динамические)
    /// </summary>
    /// <returns>Копию объекта</returns>
    public override ConformanceLevelBase __na17583a942b435be5dfce54f(OrderedMap<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<ProtocolMessage>>> hashes, System.Collections.Generic.Dictionary<int, ProtocolMessage> clonedHashes, bool withChildren = true, bool ChangeIDsForCloned = true)
    {
        // Marks this object as being copied, keyed by hash code; its inner dictionary later
        // gathers which referring objects, by hash, hold entry keys pointing back to it.
        if (!hashes.ContainsKey(GetHashCode()))
            hashes[GetHashCode()] = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<ProtocolMessage>>();
        var dynamicChildren = new OrderedMap<ProtocolMessage, ProtocolMessage>();
        foreach (var nestedObjectKey in entries.GetKeys())
        {
            var subObject = entries[nestedObjectKey];
            // Entries that are not IColumnLayout are copied with Clone, and a null entry stays
            // null.
            if (!(subObject is IColumnLayout))
            {
                dynamicChildren[nestedObjectKey] = entries[nestedObjectKey] is null ? null : (ProtocolMessage)entries[nestedObjectKey].Clone();
                continue;
            }
            var clonedSubObject = (IColumnLayout)subObject;
            // Empty layouts are not copied, so the new object holds the same instance.
            if (clonedSubObject.IsEmpty())
            {
                dynamicChildren[nestedObjectKey] = subObject;
                continue;
            }
            // A hash already present means that object was reached earlier in this copy, for
            // example an ancestor. The entry key is recorded and left out of dynamicChildren for
            // the fix-up. Otherwise the child is copied recursively with ChangeIDsForCloned false,
            // so only the outermost call runs the fix-up.
            if (hashes.ContainsKey(subObject.GetHashCode()))
            {
                if (!hashes[subObject.GetHashCode()].ContainsKey(GetHashCode()))
                    hashes[subObject.GetHashCode()][GetHashCode()] = new System.Collections.Generic.List<ProtocolMessage>();
                hashes[subObject.GetHashCode()][GetHashCode()].Add(nestedObjectKey);
            }
            else
                dynamicChildren[nestedObjectKey] = clonedSubObject.__na17583a942b435be5dfce54f(hashes, clonedHashes, true, false);
        }
        // The new object gets this one's label, CurrentLevel and four flags, and isShared goes to
        // the base constructor.
        var clonedObject = new PageFlags(
            dynamicChildren,
            isShared
            );
        clonedObject.SetLabel(label);
        clonedObject.CurrentLevel = CurrentLevel;
        clonedObject.showHeader = showHeader;
        clonedObject.showFooter = showFooter;
        clonedObject.isHidden = isHidden;
        clonedObject.isLocked = isLocked;
        // Storing the copy under the original's hash lets the fix-up look up both referring and
        // referenced copies.
        clonedHashes[GetHashCode()] = clonedObject;
        if (!ChangeIDsForCloned)
            return clonedObject;
        // If child C holds entry K pointing back to this object P, then hashes[hash(P)][hash(C)]
        // contains K. The copy of C then gets SwapItems(K, copy of P). Objects with no recorded
        // referrers have empty inner dictionaries and are skipped.
        foreach (var hash in hashes.GetKeys())
        {
            var hashList = hashes[hash];
            foreach (var key in hashList.Keys)
                foreach (var val in hashList[key])
                    ((IColumnLayout)clonedHashes[key]).SwapItems(
                        val, clonedHashes[hash]);
        }
        return clonedObject;
    }
    /// <summary>
    /// Сериализует объект
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
    {
        // The base data is written first, then the flags under the keys the deserialization
        // constructor reads.
        base.GetObjectData(info, ctxt);
        info.AddValue(StringDecoder2.GetString(1580220709), showHeader, typeof(bool));
        info.AddValue(StringDecoder2.GetString(1580220725), showFooter, typeof(bool));
        info.AddValue(StringDecoder2.GetString(1580220869), isHidden, typeof(bool));
        info.AddValue(StringDecoder2.GetString(1580220911), isLocked, typeof(bool));
    }

    /// <summary>
    /// Name of the object type
    /// </summary>
    public override string GetSummary()
    {
        return ToString();
    }
    /// <summary>
    /// Строковое представление объекта
    /// </summary>
    public override string ToString()
    {
        // Appends only showHeader, showFooter and isHidden after the base text, each preceded by
        // its own decoded separator; isLocked does not appear.
        return base.ToString() + StringDecoder2.GetString(1580220805) +
            showHeader.ToString() + StringDecoder2.GetString(1580220822) +
            showFooter.ToString() + StringDecoder2.GetString(1580220834) +
            isHidden.ToString();
    }
    #endregion
}
