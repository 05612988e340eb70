/*
 * Exposes an SVG script element to scripts, with href, type and crossOrigin properties. The href
 * and crossOrigin wrappers are created lazily on first access and then reused. Setters throw
 * through ThrowHelper whenever HasEnabledFeature() is true, before any attribute changes. The
 * attribute-change override runs the base handling first. It then reads the node's mutation flags
 * and hands the host element to ScriptRunner.gcng only when the subtree is modified, the script is
 * neither blocked nor completed, and the changed name's namespace matches a configured key.
 * HostAccessor gives other code read access to the private host reference.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)][Scriptable][Tag("SVGScriptElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgScriptElement : SvgElement, IHyperlinkElement
{
    private readonly HostElement host;
    private AnimatedStringValue hrefValue = null;
    private NameFilter crossOriginFilter = null;

    public SvgAnimatedString Href {
        get {
            if (hrefValue == null) {
                hrefValue = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
            }
            // The wrapper is built once with the element as owner, so repeated reads return values
            // from the same instance.
            return hrefValue.GetTypedValue();
        }
    }

    [Tag("type")]
    public string Type {
        get {
            // An absent attribute yields a fixed default string instead of null.
            if (HasAttribute(StringDecoder2.GetString(1580698809))) {
                return GetAttribute(StringDecoder2.GetString(1580698809));
            }
            return StringDecoder2.GetString(1580335334);
        }

        set {
            if (HasEnabledFeature()) {
                ThrowHelper.ThrowError7();
            }
            SetAttribute(StringDecoder2.GetString(1580698809), value);
        }
    }

    [Tag("crossOrigin")]
    public string CrossOrigin {
        get {
            if (crossOriginFilter == null) {
                crossOriginFilter = new NameFilter(this);
            }
            return crossOriginFilter.GetTypedValue();
        }

        // The setter also creates the wrapper if the getter has not run yet, so writing before
        // reading still works.
        set {
            if (HasEnabledFeature()) {
                ThrowHelper.ThrowError7();
            }
            if (crossOriginFilter == null) {
                crossOriginFilter = new NameFilter(this);
            }
            crossOriginFilter.SetTypedValue22222222222222222222222222222222222222(value);
        }
    }

    internal SvgScriptElement(HostElement owner)
        : base(owner) {
        host = owner;
    }
    internal override void __n0e87162b213badbabac31660(QualifiedName name, NullableText oldValue, NullableText newValue, ChangeContext context) {
        base.__n0e87162b213badbabac31660(name, oldValue, newValue, context);
        // All three conditions must hold, and the namespace check runs last, after the flag tests.
        Node4.NodeMutationEvents events = Node4.NodeAccess.GetUserData(this);
        if (events.HasFlag(Node4.NodeMutationEvents.SubtreeModified)) {
            if (!events.HasFlag(ScriptRunner.ScriptFlags.BlockedFlag)) {
                if (Config2.CatalogKeys.CatalogKey050.EqualsText(name.NamespaceUri()) && !events.HasFlag(ScriptRunner.ScriptFlags.CompletedFlag)) {
                    ScriptRunner.gcng(host);
                }
            }
        }
    }

    /// <summary>
    /// Nested static class, so it can read the private readonly host field that other types cannot
    /// reach.
    /// </summary>
    internal static class HostAccessor {
        public static HostElement GetHost(SvgScriptElement element) {
            return element.host;
        }
    }
}
