/*
 * Holds two helpers. ItemBinder builds one SlotEntry per slot item of an evaluation context and
 * links up to three chosen items into a SlotGraph; it then answers name lookups and image lists
 * from those entries, so Bind must run before ResolveName or GetImages. ResourceLoader does no
 * work itself. Each of its members packs its arguments into an object array, with the instance
 * first for instance members, and hands that array and a string key to an invoker from
 * ResourceHost, along with the stream from ayuq. The member then casts whatever the invoker
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ItemBinder : IResourceSet {
    /// <summary>
    /// Rebuilt on every Bind, and left empty when the context has no slot items.
    /// </summary>
    private SlotGraph slotGraph;
    /// <summary>
    /// Entry i wraps slot item i. The array is null until Bind runs, so ResolveName and GetImages
    /// throw NullReferenceException before that.
    /// </summary>
    private SlotEntry[] entries;

    /// <summary>
    /// Binds without a mapping, so every entry receives a null option.
    /// </summary>
    internal void Bind(EvalContext context) {
        this.Bind(context, null);
    }

    internal void Bind(EvalContext context, SlotMapping mapping) {
        SlotSource source = context.btxo().ftjs();
        // Sized from the item count, so a second Bind replaces all earlier entries.
        this.entries = new SlotEntry[source.fsgi.fjem().Count];
        int index;
        IndexTable table;
        for (index = 0; index < source.fsgi.fjem().Count; index++) {
            this.entries[index] = new SlotEntry();
            SlotOption option = null;
            if (mapping != null) {
                // The whole option list is scanned without breaking, so if two options name the
                // same index, the last one wins. With no match, option stays null.
                foreach (SlotOption candidate in source.fsgu().cfjs()) {
                    if (candidate.gefb() == index) {
                        option = candidate;
                    }
                }
            }
            this.entries[index].bqxs(source.fsgi.fjem()[index], mapping, option);
        }
        this.slotGraph = new SlotGraph();
        // With no items, the graph stays empty and the index lookups below are skipped.
        if (source.fsgi.fjem().Count == 0) {
            return;
        }
        // The table supplies three indices into the item list. Each selected item, when non-null,
        // passes its dxgl() value to a different SlotGraph member (ccig, ccik or ccii); a null
        // item leaves that part unset.
        table = context.btxf().dlzf().ffou();
        {
            SlotItem first = source.fsgi.fjem()[(int)table.glpu().fctm()];
            if (first != null) {
                this.slotGraph.ccig(first.dxgl());
            }
            {
                SlotItem second = source.fsgi.fjem()[(int)table.glpu().fcto()];
                if (second != null) {
                    this.slotGraph.ccik(second.dxgl());
                }
                {
                    SlotItem third = source.fsgi.fjem()[(int)table.glpu().fctq()];
                    if (third != null) {
                        this.slotGraph.ccii(third.dxgl());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the first entry whose bqxo() equals name. When that entry's bqxq() is null, the name
    /// comes back unchanged; otherwise the two are combined through a format string. An unmatched
    /// name yields string.Empty, not null.
    /// </summary>
    internal string ResolveName(string name) {
        foreach (SlotEntry entry in this.entries) {
            if (entry.bqxo() == name) {
                if (entry.bqxq() == null) {
                    return name;
                }
                return string.Format(StringTable.gqox(-1695751707), (object)name, (object)entry.bqxq());
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Always returns an empty array.
    /// </summary>
    public Extension[] GetFonts() {
        return new Extension[0];
    }

    /// <summary>
    /// Produces one image per entry, in entry order, all under the same name string, with the entry
    /// itself passed as the resource set.
    /// </summary>
    public NamedSlot[] GetImages() {
        List<NamedSlot> images = new List<NamedSlot>();
        foreach (SlotEntry entry in this.entries) {
            images.Add(new NamedSlot(StringTable.gqox(-1695761943), (IResourceSet)entry));
        }
        return images.ToArray();
    }
}

internal sealed class ResourceLoader {
    private string[] names;

    private string key;

    private DateTime primaryDate;

    private DateTime secondaryDate;

    private bool loaded;

    private static ResourceLoader instance;
    private static ValueCache<string> primarySet;
    private static ValueCache<string> secondarySet;
    private static readonly NameValuePair[] pairs;

    /// <summary>
    /// Runs one keyed dispatch with no arguments the first time the type is used. An exception
    /// thrown here surfaces as TypeInitializationException on every later use of the type.
    /// </summary>
    static ResourceLoader() {
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream resource = ResourceHost.ayuq();
        invoker.heeh(resource, ":uUU\"iS`an", null);
    }

    /// <summary>
    /// Passes this loader, the name and the assembly, in that order. heeh is used where nothing is
    /// returned, and hejb where a result is cast back.
    /// </summary>
    internal void Process(string name, Assembly assembly) {
        object[] args = new object[] { this, name, assembly };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        invoker.heeh(ResourceHost.ayuq(), "FQ)EFiS`ar", args);
    }

    internal void Process(Stream stream) {
        object[] args = new object[] { this, stream };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        invoker.heeh(ResourceHost.ayuq(), ":Z:L!iS`b.", args);
    }

    /// <summary>
    /// The result is cast to LoadedResource, so a value of another type throws
    /// InvalidCastException, while null passes through as null.
    /// </summary>
    internal static LoadedResource LoadPrimary() {
        return (LoadedResource)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "1#_<XiS`a9", null);
    }

    internal static LoadedResource LoadSecondary() {
        return (LoadedResource)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ";W6g$iS`a<", null);
    }

    private bool CheckStream(Stream stream) {
        object[] args = new object[] { this, stream };
        // Unboxing the returned object to bool throws NullReferenceException if the call yields
        // null; the other bool-returning members share this behaviour.
        return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "gu7GYiS``(", args);
    }

    private static string NormalizeName(string name) {
        object[] args = new object[] { name };
        return (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "iSit^iS``9", args);
    }

    private static bool Matches(string first, string second) {
        object[] args = new object[] { first, second };
        return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "m,I3jiS`bU", args);
    }

    private static bool Matches(string first, string second, string third) {
        {
            object[] args = new object[] { first, second, third };
            return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "^#J5;iS`bb", args);
        }
    }

    private static bool Matches(byte[] first, byte[] second, string text) {
        object[] args = new object[] { first, second, text };
        return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "5iUthiS`bk", args);
    }

    private static Stream OpenResource(string name, Assembly assembly) {
        object[] args = new object[] { name, assembly };
        return (Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ".,sFPiS`aT", args);
    }

    private static string ReadResourceText(string name, Assembly assembly) {
        object[] args = new object[] { name, assembly };
        return (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "qr6f$iS`a]", args);
    }

    private static string GetAssemblyName(Assembly assembly) {
        object[] args = new object[] { assembly };
        return (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "PN(cfiS``u", args);
    }

    private static Stream OpenAssemblyResource(Assembly assembly, string name) {
        object[] args = new object[] { assembly, name };
        return (Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "0&l'ViS`a'", args);
    }

    private static Stream OpenStream(string name) {
        object[] args = new object[] { name };
        return (Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "@cHS5iS``?", args);
    }

    private static ValueCache<string> LoadEntries(string first, string second) {
        object[] args = new object[] { first, second };
        return (ValueCache<string>)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "jPo@biS``C", args);
    }

    private static XmlNodeList SelectNodes(string text) {
        object[] args = new object[] { text };
        return (XmlNodeList)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ".-9XSiS``F", args);
    }

    private static bool IsKnown(string text) {
        object[] args = new object[] { text };
        return (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "KB;:YiS``K", args);
    }

    /// <summary>
    /// An immutable name–value pair whose two fields are set only by the constructor.
    /// </summary>
    private struct NameValuePair {
        internal readonly string Name, Value;

        internal NameValuePair(string name, string value) {
            this.Name = name;
            this.Value = value;
        }
    }
}
