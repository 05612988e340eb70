using System.Collections.Generic;

/// <summary>
/// Registry of numbered named entries; every shown Option registers itself from the constructor
/// when the type is initialized.
/// </summary>
internal sealed class RegistryEntry {
    /// <summary>
    /// The integer value of the entry.
    /// </summary>
    private readonly int id;
    /// <summary>
    /// The string representation of the entry.
    /// </summary>
    private readonly string name;

    /// <summary>
    /// Initializes a new instance of the <see cref="RegistryEntry"/> class.
    /// </summary>
    /// <param name="a">The integer value of the entry.</param>
    /// <param name="b">The string representation of the entry.</param>
    /// <param name="c">if set to <c>true</c> the entry is added to the registry.</param>
    internal RegistryEntry(int a, string b, bool c = true) {
        id = a;
        name = b;
        // Register does not check for duplicates, so an entry built with c true and also passed to
        // Register appears twice in the list.
        if (c) {
            Register(this);
        }
    }

    /// <summary>
    /// Must stay declared above the Option fields: static initializers run in text order, and the
    /// Option constructors call Register, which needs this list to exist.
    /// </summary>
    private static readonly List<RegistryEntry> registry = new List<RegistryEntry>();

    internal static readonly RegistryEntry Option0 = new RegistryEntry(0, StringTable5.Lookup(-843640927));

    internal static readonly RegistryEntry Option1 = new RegistryEntry(1, StringTable5.Lookup(-843640911));

    internal static readonly RegistryEntry Option2 = new RegistryEntry(2, StringTable5.Lookup(-843642802));

    internal static readonly RegistryEntry Option3 = new RegistryEntry(3, StringTable5.Lookup(-843642790));

    internal static readonly RegistryEntry Option4 = new RegistryEntry(4, StringTable5.Lookup(-843642770));

    internal static readonly RegistryEntry Option5 = new RegistryEntry(5, StringTable5.Lookup(-843642766));

    internal static readonly RegistryEntry Option6 = new RegistryEntry(6, StringTable5.Lookup(-843642877));

    internal static readonly RegistryEntry Option7 = new RegistryEntry(7, StringTable5.Lookup(-843642849));

    internal static readonly RegistryEntry Option8 = new RegistryEntry(8, StringTable5.Lookup(-843642835));

    internal static readonly RegistryEntry Option9 = new RegistryEntry(9, StringTable5.Lookup(-843642831));

    internal static readonly RegistryEntry Option10 = new RegistryEntry(10, StringTable5.Lookup(-843642683));

    internal static readonly RegistryEntry Option11 = new RegistryEntry(11, StringTable5.Lookup(-843642660));

    internal static readonly RegistryEntry Option12 = new RegistryEntry(12, StringTable5.Lookup(-843642637));

    internal static readonly RegistryEntry Option13 = new RegistryEntry(13, StringTable5.Lookup(-843642751));

    internal static readonly RegistryEntry Option14 = new RegistryEntry(14, StringTable5.Lookup(-843642724));

    internal static readonly RegistryEntry Option15 = new RegistryEntry(15, StringTable5.Lookup(-843642711));

    internal static readonly RegistryEntry Option16 = new RegistryEntry(16, StringTable5.Lookup(-843642555));

    internal static readonly RegistryEntry Option17 = new RegistryEntry(17, StringTable5.Lookup(-843642542));

    internal static readonly RegistryEntry Option18 = new RegistryEntry(18, StringTable5.Lookup(-843642527));

    internal static readonly RegistryEntry Option19 = new RegistryEntry(19, StringTable5.Lookup(-843642509));

    internal static readonly RegistryEntry Option20 = new RegistryEntry(20, StringTable5.Lookup(-843642619));

    /// <summary>
    /// Gets the integer value.
    /// </summary>
    /// <returns>Integer value.</returns>
    internal int GetId() {
        RegistryEntry a = this;
        return a.id;
    }

    /// <summary>
    /// Gets the string representation.
    /// </summary>
    /// <returns>The string representation of the object.</returns>
    internal string GetName() {
        RegistryEntry a = this;
        return a.name;
    }

    /// <summary>
    /// Adds the specified entry to the registry.
    /// </summary>
    /// <param name="a">The entry to be added to the registry.</param>
    internal static void Register(RegistryEntry a) {
        registry.Add(a);
    }

    /// <summary>
    /// Gets the registered entries.
    /// </summary>
    /// <returns>The list of registered entries.</returns>
    internal static List<RegistryEntry> GetRegistry() {
        return registry;
    }

    /// <summary>
    /// Adds Option0 to Option20 in id order, giving 21 entries.
    /// </summary>
    private static void RegisterDefaults() {
        Register(Option0);
        Register(Option1);
        Register(Option2);
        Register(Option3);
        Register(Option4);
        Register(Option5);
        Register(Option6);
        Register(Option7);
        Register(Option8);
        Register(Option9);
        Register(Option10);
        Register(Option11);
        Register(Option12);
        Register(Option13);
        Register(Option14);
        Register(Option15);
        Register(Option16);
        Register(Option17);
        Register(Option18);
        Register(Option19);
        Register(Option20);
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="IEnumerator{T}"/> that can be used to iterate through the collection.
    /// </returns>
    internal static IEnumerator<RegistryEntry> EnumerateAll() {
        // The Option initializers normally fill the list first, so this runs only when the list is
        // still empty.
        if (registry.Count == 0) {
            RegisterDefaults();
        }
        return registry.GetEnumerator();
    }
}
