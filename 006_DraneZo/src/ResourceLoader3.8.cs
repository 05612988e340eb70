/*
 * Declares resource loading state and operations whose bodies all forward to one dispatcher
 * returned by Runtime2, naming each operation by a fixed string and passing the arguments boxed in
 * an object array. Instance operations put this first in the array, while static ones pass only
 * their own arguments. Calls with a result go through heuv and cast its return; the static
 * constructor and both Initialize overloads go through hequ and ignore any result. Nothing in the
 * class assigns its fields directly, so their contents depend on the dispatched code.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader3
{
    private string[] entries;
    private string resourceName;
    private DateTime startDate;
    private DateTime endDate;
    private bool loaded;
    private static ResourceLoader3 instance;
    private static vqw<string> primaryMap;
    private static vqw<string> secondaryMap;
    private static readonly ResourceSlot[] slots;

    /// <summary>
    /// Runs once before the type is first used; there is no instance or argument to pass, so the
    /// argument array is null.
    /// </summary>
    static ResourceLoader3()
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "VUj5Ee^W2i", null);
    }

    /// <summary>
    /// Both Initialize overloads pass this first so the dispatched code acts on this instance; this
    /// one follows it with the name and then the assembly.
    /// </summary>
    internal void Initialize(string name, Assembly assembly)
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), ".Futre^W3#", new object[] { this, name, assembly });
    }

    internal void Initialize(Stream stream)
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "pt!pBe^W2c", new object[] { this, stream });
    }

    /// <summary>
    /// LoadPrimary and LoadSecondary pass no arguments; a returned object of a type other than vlp
    /// makes the cast throw.
    /// </summary>
    internal static vlp LoadPrimary()
    {
        return (vlp)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "M:U/(e^W1n", null);
    }

    internal static vlp LoadSecondary()
    {
        return (vlp)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "FOnphe^W1o", null);
    }

    /// <summary>
    /// The result is unboxed to bool, so a null result throws NullReferenceException rather than
    /// reading as false.
    /// </summary>
    private bool TryLoad(Stream stream)
    {
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ",M(>le^W2'", new object[] { this, stream });
    }

    private static string Normalize(string value)
    {
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "[F`mUe^W4,", new object[] { value });
    }

    /// <summary>
    /// The three Verify overloads differ only in dispatch key and argument count; each array keeps
    /// the parameter order.
    /// </summary>
    private static bool Verify(string first, string second)
    {
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "p\".[@e^W4)", new object[] { first, second });
    }

    private static bool Verify(string first, string second, string third)
    {
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "Q.OL5e^W3s", new object[] { first, second, third });
    }

    private static bool Verify(byte[] data, byte[] signature, string key)
    {
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "rn#WIe^W4?", new object[] { data, signature, key });
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "2V6F+e^W4H", new object[] { name, assembly });
    }

    private static string ResolveResourceName(string name, Assembly assembly)
    {
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "gt1$'e^W42", new object[] { name, assembly });
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ";qKLHe^W42", new object[] { assembly });
    }

    /// <summary>
    /// FindResource puts the assembly before the name, the reverse of OpenResource and
    /// ResolveResourceName.
    /// </summary>
    private static Stream FindResource(Assembly assembly, string name)
    {
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "+4nuie^W42", new object[] { assembly, name });
    }

    private static Stream OpenFile(string path)
    {
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "2qQO,e^W4/", new object[] { path });
    }

    private static vqw<string> ReadMap(string first, string second)
    {
        return (vqw<string>)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "SCc6<e^W4=", new object[] { first, second });
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        return (XmlNodeList)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "maoq9e^W3C", new object[] { xml });
    }

    private static bool IsValid(string value)
    {
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "'%bU\\e^W3C", new object[] { value });
    }

    /// <summary>
    /// Pairs a name with a payload string; both are set only through the constructor and stay
    /// readonly, and the type is the element type of the static slots array.
    /// </summary>
    private struct ResourceSlot
    {
        internal readonly string name;
        internal readonly string payload;

        internal ResourceSlot(string name, string payload)
        {
            this.name = name;
            this.payload = payload;
        }
    }
}
