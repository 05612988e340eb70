/*
 * Holds several small types used around resource loading and font lookup. ResourceLoader4 keeps
 * loader state in fields, but every method except GetCurrent and SetCurrent hands its work to the
 * channel from ResourceHost.brxg(), passing ResourceHost.brxe(), a string key and an argument
 * array. Calls that return something use ackn and cast the result; the rest use acbz and ignore
 * it. HandleRegistry keeps a lock-guarded list of FontProvider objects per thread and answers name
 * and font queries by walking that list in registration order. The remaining types hold view
 * defaults, wrap an element list, run an add action, build a translation transform and convert
 * xoe.Mode to and from text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;

sealed class ResourceLoader4
{
    private bool state;
    internal static bool Loaded;
    internal static readonly Dictionary<string, Component3> Registry;
    internal string[] Names;
    internal string Key;
    internal DateTime Created;
    internal DateTime Modified;
    internal ModelInfo Info;
    internal List<Component3> Components;
    private static ResourceLoader4 current;
    internal static Listing<string> Primary;
    internal static Listing<string> Secondary;
    internal static readonly StringPair[] Pairs;
    /// <summary>
    /// Components gets its value through InitializeComponents, which passes the field by reference
    /// into the channel call.
    /// </summary>
    public ResourceLoader4()
    {
        InitializeComponents(ref this.Components);
    }

    /// <summary>
    /// The runtime runs this once, before the first instance is created or any static member is
    /// used, so this channel call comes before every other call on the type.
    /// </summary>
    static ResourceLoader4()
    {
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "$,FNu_ns5#", null);
    }

    /// <summary>
    /// Instance overloads put this first in the argument array, ahead of the caller's arguments, so
    /// the channel gets the loader along with them.
    /// </summary>
    internal void Load(string a, Assembly b, bool c)
    {
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "ftbSF_ns5%", new object[]
        {
            this,
            a,
            b,
            c
        });
    }

    internal void Load(string a, Assembly b)
    {
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "]\"l;'_ns5%", new object[]
        {
            this,
            a,
            b
        });
    }

    internal static void LoadStaticResources()
    {
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "$c'a\"_ns5$", null);
    }

    private static Stream GetResourceStream(string a, Assembly b)
    {
        return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "\\A?/&_ns76", new object[]
        {
            a,
            b
        });
    }

    internal void Load(Stream a)
    {
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "F2>i6_ns78", new object[]
        {
            this,
            a
        });
    }

    internal static ModelInfo LoadModelInfo()
    {
        return (ModelInfo)ResourceHost.brxg().ackn(ResourceHost.brxe(), "^rF@3_ns71", null);
    }

    internal static ModelInfo LoadDefaultInfo()
    {
        return (ModelInfo)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Zc9u&_ns72", null);
    }

    internal static ModelInfo LoadInfoFor(Component3 a)
    {
        return (ModelInfo)ResourceHost.brxg().ackn(ResourceHost.brxe(), "bJqN>_ns75", new object[]
        {
            a
        });
    }

    internal bool Validate(Stream a)
    {
        return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Zc9u&_ns7N", new object[]
        {
            this,
            a
        });
    }

    internal static string ResolveName(string a)
    {
        return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "ou=th_ns7_", new object[]
        {
            a
        });
    }

    internal static bool Matches(string a, string b)
    {
        return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "29*VR_ns7_", new object[]
        {
            a,
            b
        });
    }

    internal static bool Matches(string a, string b, LoadOptions2 c)
    {
        return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "\\&QD*_ns6@", new object[]
        {
            a,
            b,
            c
        });
    }

    internal static bool Matches(byte[] a, byte[] b, string c)
    {
        return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "A]D^-_ns6K", new object[]
        {
            a,
            b,
            c
        });
    }

    private static Stream OpenResourceStream(string a, Assembly b, bool c)
    {
        return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "`5]d7_ns6Z", new object[]
        {
            a,
            b,
            c
        });
    }

    private static string GetResourceName(string a, Assembly b)
    {
        return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "RE!4a_ns6]", new object[]
        {
            a,
            b
        });
    }

    private static string GetAssemblyName(Assembly a)
    {
        return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "'ZS,1_ns6]", new object[]
        {
            a
        });
    }

    private static Stream OpenManifestStream(Assembly a, string b)
    {
        return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "fZ(nK_ns6^", new object[]
        {
            a,
            b
        });
    }

    private static Stream OpenStream(string a)
    {
        return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "/&oQH_ns6^", new object[]
        {
            a
        });
    }

    internal static Listing<string> LoadListing(string a, LoadOptions2 b)
    {
        return (Listing<string>)ResourceHost.brxg().ackn(ResourceHost.brxe(), "ElQ):_ns6`", new object[]
        {
            a,
            b
        });
    }

    private static XmlNodeList SelectNodes(string a)
    {
        return (XmlNodeList)ResourceHost.brxg().ackn(ResourceHost.brxe(), "LrREP_ns6p", new object[]
        {
            a
        });
    }

    internal static LoadOptions2 LoadOptions(string a)
    {
        return (LoadOptions2)ResourceHost.brxg().ackn(ResourceHost.brxe(), "!63!r_ns6s", new object[]
        {
            a
        });
    }

    private static bool CheckName(string a)
    {
        return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "9#eig_ns7\"", new object[]
        {
            a
        });
    }

    private static bool CheckPath(string a)
    {
        return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "pr::k_ns7$", new object[]
        {
            a
        });
    }

    /// <summary>
    /// current is a plain static shared by all threads, and neither accessor takes a lock.
    /// </summary>
    private static ResourceLoader4 GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(ResourceLoader4 a)
    {
        current = a;
    }

    /// <summary>
    /// The ref argument is boxed into a one-slot array so the channel call can replace it. The
    /// finally block copies the slot back into the caller's variable even when acbz throws, so
    /// whatever the slot holds then is kept.
    /// </summary>
    private static void InitializeComponents(ref List<Component3> a)
    {
        object[] array = new object[1] { a };
        Channel channel = ResourceHost.brxg();
        Stream stream = ResourceHost.brxe();
        try
        {
            channel.acbz(stream, "JAB.B_ns5#", array);
        }
        finally
        {
            a = (List<Component3>)array[0];
        }
    }

    /// <summary>
    /// Both fields are readonly, so a pair's key and value are fixed once this constructor has set
    /// them.
    /// </summary>
    internal struct StringPair
    {
        internal StringPair(string a, string b)
        {
            this.Key = a;
            this.Value = b;
        }

        internal readonly string Key;
        internal readonly string Value;
    }
}

sealed class HandleRegistry
{
    private int lookupDepth;
    /// <summary>
    /// ThreadStatic gives each thread its own instance field. GetInstance therefore creates one
    /// registry per thread, and the lock only covers that thread's check.
    /// </summary>
    [ThreadStatic]
    private static HandleRegistry instance;
    private readonly object syncRoot = new object();
    private List<FontProvider> providers = new List<FontProvider>();
    private HandleRegistry() { }
    #region Instance
    private static object instanceLock = new object();

    /// <summary>
    /// List.Add accepts duplicates, so registering the same provider twice makes it take part twice
    /// in GetNames and FindFont.
    /// </summary>
    public void Register(FontProvider a)
    {
        lock (syncRoot)
        {
            providers.Add(a);
        }
    }

    /// <summary>
    /// The provider's ezvh is called before removal, even when it was never registered. Remove
    /// drops only the first occurrence. When the list becomes empty, only the calling thread's
    /// instance is cleared, so its next GetInstance call builds a new registry.
    /// </summary>
    public void Unregister(FontProvider a)
    {
        lock (syncRoot)
        {
            a.ezvh();
            providers.Remove(a);
            if (providers.Count == 0)
            {
                instance = null;
            }
        }
    }

    /// <summary>
    /// The list is copied to an array first so removal does not change the collection being looped
    /// over. Unlike Unregister, this calls no ezvh on the providers and leaves instance set.
    /// </summary>
    public void ClearAll()
    {
        lock (syncRoot)
        {
            FontProvider[] array = providers.ToArray();
            int num = 0;
            while (num < array.Length)
            {
                FontProvider provider = array[num];
                providers.Remove(provider);
                num++;
            }
        }
    }

    public static HandleRegistry GetInstance()
    {
        if (instance == null)
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new HandleRegistry();
                }
            }
        }
        return instance;
    }

    public static bool HasNoInstance()
    {
        return instance == null;
    }
    #endregion Instance

    #region other method
    /// <summary>
    /// Names are gathered under the lock in registration order and returned as a new array, so
    /// callers can use it after other threads change the providers.
    /// </summary>
    public string[] GetNames()
    {
        List<string> list = new List<string>();
        lock (syncRoot)
        {
            foreach (FontProvider provider in providers)
            {
                list.AddRange(provider.ezvg());
            }
        }
        return list.ToArray();
    }
    #endregion

    public FontFace FindFont(string a, FontStyle b)
    {
        int depth = 0;
        if (Interlocked.CompareExchange(ref depth, 1, this.lookupDepth) == 0)
        {
            return FindFontLocked(a, b);
        }
        return this.FindFontCore(a, b);
    }

    /// <summary>
    /// The lock keeps providers from changing during the walk. lookupDepth is raised inside the
    /// lock and lowered in finally, so it returns to its earlier value even when a provider throws.
    /// </summary>
    private FontFace FindFontLocked(string a, FontStyle b)
    {
        FontFace fontFace = null;
        lock (syncRoot)
        {
            Interlocked.Increment(ref this.lookupDepth);
            try
            {
                fontFace = this.FindFontCore(a, b);
            }
            finally
            {
                Interlocked.Decrement(ref this.lookupDepth);
            }
        }
        return fontFace;
    }

    /// <summary>
    /// The first provider that returns a non-null face wins, and later providers are not asked. If
    /// none match, or the list is empty, the result is null.
    /// </summary>
    private FontFace FindFontCore(string a, FontStyle b)
    {
        foreach (FontProvider provider in providers)
        {
            FontFace fontFace = provider.__n5f6ce3178e984b530c81852c(a, b);
            if (fontFace != null)
            {
                return fontFace;
            }
        }
        return null;
    }
}

sealed class ViewOptions2
{

    #region values
    /// <summary>
    /// The parameterless constructor leaves Capacity at 0 while DefaultCapacity stays 10. Only the
    /// four-argument constructor copies DefaultCapacity into it; for example, new ViewOptions2(5,
    /// ...) gives Capacity 5.
    /// </summary>
    public int Capacity;
    public int DefaultCapacity = 10;
    public string Title = StringTable2.GetString2(2122285970);
    /// <summary>
    /// Subtitle and Caption default to the same string-table entry.
    /// </summary>
    public string Subtitle = StringTable2.GetString2(2122299036);
    public string Caption = StringTable2.GetString2(2122299036);
    #endregion

    #region Constructors
    public ViewOptions2()
    {

    }

    public ViewOptions2(int a, string b, string c, string d)
    {
        this.DefaultCapacity = a;
        this.Title = b;
        this.Subtitle = c;
        this.Caption = d;

        this.Capacity = this.DefaultCapacity;
    }
    #endregion
}

sealed class ComponentHolder
{
    private List<Element5> components;
    internal ComponentHolder(ElementSource a)
    {
        // A null source gives an empty list, so GetComponents never returns null from this
        // constructor's own choice.
        this.SetComponents((a != null) ? a.eunc() : new List<Element5>());
    }

    /// <summary>
    /// This returns the stored list itself, so a caller that edits it changes the holder's
    /// contents.
    /// </summary>
    internal List<Element5> GetComponents()
    {
        return this.components;
    }

    private void SetComponents(List<Element5> a)
    {
        this.components = a;
    }
}

[Serializable]
sealed class ComponentAddAction : ActionBase
{
    public override string GetDisplayName()
    {
        return StringTable2.GetString2(2121807310);
    }

    /// <summary>
    /// The result of the nested calls is cast to Item before it is passed back to the same
    /// container. The method reports true whenever that call returns without throwing.
    /// </summary>
    public override bool Execute(Container a)
    {
        a.__n5584a52501c5e8b4cd83ff9a((Item)a.__nc0c9449ad67b969f3c551434().__nd1172feb26423b4977bae0a1());
        return true;
    }
}

sealed class ElementFactory4 : IAppearanceBuilder
{
    /// <summary>
    /// The first four matrix values are 1, 0, 0, 1, so only the last two values can move anything.
    /// Both are read through Dimension.dveg from two members of the same object returned by b, then
    /// cast to float.
    /// </summary>
    public ITransformState BuildAppearance(IStateStack a, IRenderContext b)
    {
        return ((IGradientBuilder)b.__n7679d9b26515788b3fbe516a()).SetMatrix(1f, 0f, 0f, 1f, (float)b.__nc397cc29a98e56dc8088b716().__ncf7a1ec3361de4015b06d9f9().avcp(Dimension.dveg), (float)b.__nc397cc29a98e56dc8088b716().__n5882574488a89015bc78c08d().avcp(Dimension.dveg));
    }
}

static class ModeConverter
{
    /// <summary>
    /// Modes not listed throw an ArgumentException, and BothSides gives null rather than a string.
    /// For that reason, feeding this method's output back into TryParseMode cannot recover
    /// BothSides.
    /// </summary>
    public static string ModeToString(xoe.Mode mode)
    {
        switch (mode)
        {
            default:
                throw new ArgumentException(StringTable2.GetString2(2122043911));
            case xoe.Mode.BehindText:
                return StringTable2.GetString2(2121877359);
            case xoe.Mode.InFrontOfText:
                return StringTable2.GetString2(2121877313);
            case xoe.Mode.Infront:
                return StringTable2.GetString2(2121877426);
            case xoe.Mode.BothSides:
                return null;
        }
    }

    /// <summary>
    /// The checks use exact, case-sensitive string equality, and a null text matches none of them.
    /// On failure, mode is still set to BehindText as a placeholder, and callers must check the
    /// returned false.
    /// </summary>
    public static bool TryParseMode(string text, out xoe.Mode mode)
    {
        if (text == StringTable2.GetString2(2121877359))
        {
            mode = xoe.Mode.BehindText;
            return true;
        }
        if (text == StringTable2.GetString2(2121877313))
        {
            mode = xoe.Mode.InFrontOfText;
            return true;
        }
        if (text == StringTable2.GetString2(2121877426))
        {
            mode = xoe.Mode.Infront;
            return true;
        }
        if (text == StringTable2.GetString2(2122281153))
        {
            mode = xoe.Mode.BothSides;
            return true;
        }
        mode = xoe.Mode.BehindText;
        return false;
    }

    /// <summary>
    /// ToLower uses the current culture, and a null text throws. The BehindText and Infront checks
    /// use different table entries from TryParseMode, while InFrontOfText and BothSides share
    /// theirs.
    /// </summary>
    public static bool TryParseModeIgnoreCase(string text, out xoe.Mode mode)
    {
        string lowered = text.ToLower();
        if (lowered == StringTable2.GetString2(2121877417))
        {
            mode = xoe.Mode.BehindText;
            return true;
        }
        if (lowered == StringTable2.GetString2(2121877313))
        {
            mode = xoe.Mode.InFrontOfText;
            return true;
        }
        if (lowered == StringTable2.GetString2(2121877403))
        {
            mode = xoe.Mode.Infront;
            return true;
        }
        if (lowered == StringTable2.GetString2(2122281153))
        {
            mode = xoe.Mode.BothSides;
            return true;
        }
        mode = xoe.Mode.BehindText;
        return false;
    }

}
