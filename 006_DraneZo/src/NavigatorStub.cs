[ScriptableAttribute]
[TagAttribute("Navigator")]
internal sealed class NavigatorStub : ObservableModel, Navigator2, INavigatorProperties, ILanguageTagged, INavigator2, IProtocolRegistry, INavigator {
    /// <summary>
    /// Name-like properties return fixed decoded strings, and several below return the empty string
    /// rather than null.
    /// </summary>
    public string AppCodeName {
        get {
            return StringDecoder2.GetString(1580253482);
        }
    }

    public string AppName {
        get {
            return StringDecoder2.GetString(1580253496);
        }
    }

    public string AppVersion {
        get {
            return string.Empty;
        }
    }

    public string Platform {
        get {
            return string.Empty;
        }
    }

    public string Product {
        get {
            return StringDecoder2.GetString(1580253641);
        }
    }

    public string UserAgent {
        get {
            // The only value read from configuration; it reflects whatever Config2.UserAgent holds
            // at call time.
            return Config2.UserAgent;
        }
    }

    public string ProductSub {
        get {
            return string.Empty;
        }
    }

    public string Vendor {
        get {
            return string.Empty;
        }
    }

    public string VendorSub {
        get {
            return string.Empty;
        }
    }

    public string Language {
        get {
            return string.Empty;
        }
    }

    /// <summary>
    /// Always reports being online, and Plugins and MimeTypes below return null, so callers must
    /// check before use.
    /// </summary>
    public bool OnLine {
        get {
            return true;
        }
    }

    public ISheetAccessor Plugins {
        get {
            return null;
        }
    }

    public IQonCollection MimeTypes {
        get {
            return null;
        }
    }

    /// <summary>
    /// Java support is always reported as off.
    /// </summary>
    public bool JavaEnabled {
        get {
            return false;
        }
    }

    /// <summary>
    /// Both protocol handler methods accept any arguments and do nothing, so registrations are
    /// neither stored nor rejected.
    /// </summary>
    public void RegisterProtocolHandler(string scheme, string url) {
    }

    public void UnregisterProtocolHandler(string scheme, string url) {
    }
}
