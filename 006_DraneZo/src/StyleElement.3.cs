/*
 * Exposes a style element to script as HTMLStyleElement with disabled, media and type. disabled
 * lives only in a field here. media and type go through asgg and asgi with ree.rep keys, and
 * string.Empty is the fallback for reads. Sheet asks the private StyleSheetHost for its ready
 * sheet.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("HTMLStyleElement")]
[Flags2(DispatchKind.Dispatch)]
internal sealed class StyleElement : ElementBase, IStyleSheetHost {
    private readonly StyleSheetHost host;
    private bool disabled;

    [ScriptName("disabled")]
    public bool Disabled {
        get {
            return disabled;
        }
        set {
            disabled = value;
        }
    }

    [ScriptName("media")]
    public string Media {
        get {
            return asgg(ree.rep.euaf, string.Empty);
        }
        set {
            asgi(ree.rep.euaf, value);
        }
    }

    [ScriptName("type")]
    public string Type {
        get {
            return asgg(ree.rep.etzg, string.Empty);
        }
        set {
            asgi(ree.rep.etzg, value);
        }
    }

    /// <summary>
    /// Gives code outside this type access to the private host without a public member.
    /// </summary>
    internal static class SheetAccessor {
        public static StyleSheetHost GetHost(StyleElement element) {
            return element.host;
        }
    }

    public IStyleSheet Sheet {
        get {
            IReadyStyleSheet sheet = host.__nb271e56a1896e62c5637137f();
            return sheet;
        }
    }
}
