/*
 * Caches the style declarations of one node, creating each lazily through a factory chosen by the
 * constructor. Element owners get declarations per pseudo-element kind plus a style built from a
 * value read off the element; annotation owners get declarations keyed by a fim value and
 * optionally a name. Each lookup returns the same cached declaration until Open, OpenWith or
 * ClearAllWrappers disposes it, after which the next lookup builds a fresh one. Changes to the
 * style from GetState are forwarded as CSS text to tcl.fflb unless its bpbv flag is set.
 */
using System;
using System.Collections.Generic;

internal sealed partial class WrapperCache : IDocumentSession, IStyleSheetHolder2, IDisposable
{
    private StyleDeclaration defaultWrapper;
    private readonly WrapperCache.WrapperFactory factory;
    private Node2 owner;
    /// <summary>
    /// Fills only for element owners, since the annotation factory throws for pseudo-element kinds;
    /// the two fim-keyed maps start null and are created on first use.
    /// </summary>
    private readonly Dictionary<PseudoElementKind, StyleDeclaration> wrappersByKind = new Dictionary<PseudoElementKind, StyleDeclaration>();
    private Dictionary<fim, StyleDeclaration> wrappersByEnumKind;
    private Dictionary<Tuple<string, fim>, StyleDeclaration> wrappersByNameAndKind;
    private fem styleState;
    private IDisposable subscription;

    public WrapperCache(HtmlElement element)
    {
        this.owner = element;
        this.factory = new WrapperCache.ElementWrapperFactory(element);
    }

    public WrapperCache(Annotation3 annotation)
    {
        this.owner = annotation;
        this.factory = new WrapperCache.DocumentWrapperFactory(annotation);
    }

    public StyleDeclaration GetDefaultWrapper()
    {
        if (this.defaultWrapper == null)
        {
            this.defaultWrapper = this.factory.CreateDefault();
        }
        return this.defaultWrapper;
    }

    public ICssStyleDeclaration GetState()
    {
        if (this.styleState == null)
        {
            this.styleState = (fem)this.factory.CreateStyle();
            this.SubscribeToChanges();
        }
        return this.styleState;
    }

    public StyleDeclaration GetWrapperByName(string name)
    {

        // Counts at most two leading colons: "x" gives 0, ":x" gives 1, "::x" gives 2; a null or
        // empty name stays at 0 and goes to the parser whole.
        var colonCount = 0;
        if (!string.IsNullOrEmpty(name))
        {
            if (name[0] == ':')
            {
                colonCount++;
                if (name.Length > 1 && name[1] == ':')
                {
                    colonCount++;
                }
            }
        }

        PseudoElementKind kind;
        if (colonCount == 1)
        {
            kind = vzr.fvek(name.Substring(1));
            // Each unsigned cast tests a range in one compare: (uint)(kind - 1) > 1 holds unless
            // kind is 1 or 2, likewise for 4 or 5, so a single-colon name keeps only kinds 1, 2, 4
            // and 5. Example: kind 3 gives 2 > 1 and (uint)(-1) > 1, so it becomes Unknown; kind 5
            // gives 1 > 1, false, and is kept.
            if ((uint)((int)kind - 1) > 1u && (uint)((int)kind - 4) > 1u)
            {
                kind = PseudoElementKind.Unknown;
            }
        }
        else if (colonCount == 2)
        {
            kind = vzr.fvek(name.Substring(2));
        }
        else
        {
            kind = vzr.fvek(name);
        }
        return this.GetWrapperByKind(kind);
    }

    public StyleDeclaration GetWrapperByKind(PseudoElementKind kind)
    {
        // The enum's zero value maps to the shared default declaration rather than to a map entry.
        if (kind == default(PseudoElementKind))
        {
            return this.GetDefaultWrapper();
        }
        if (!this.wrappersByKind.ContainsKey(kind))
        {
            var wrapper = this.factory.CreateByKind(kind);
            this.wrappersByKind.Add(kind, wrapper);
        }
        return this.wrappersByKind[kind];
    }

    public StyleDeclaration GetWrapperByNameAndKind(string name, fim kind)
    {
        if (this.wrappersByNameAndKind == null)
        {
            this.wrappersByNameAndKind = new Dictionary<Tuple<string, fim>, StyleDeclaration>();
        }
        // Tuple compares by value, so the fresh tuple built for the final lookup finds the entry
        // added under this key; unlike GetWrapperByEnumKind, the zero fim value is cached here
        // instead of going to the default.
        var key = Tuple.Create(name, kind);
        if (!this.wrappersByNameAndKind.ContainsKey(key))
        {
            var wrapper = this.factory.CreateByNameAndKind(name, kind);
            this.wrappersByNameAndKind.Add(key, wrapper);
        }
        return this.wrappersByNameAndKind[Tuple.Create(name, kind)];
    }

    public StyleDeclaration GetWrapperByEnumKind(fim kind)
    {
        if (this.wrappersByEnumKind == null)
        {
            this.wrappersByEnumKind = new Dictionary<fim, StyleDeclaration>();
        }
        if (kind == default(fim))
        {
            return this.GetDefaultWrapper();
        }
        if (!this.wrappersByEnumKind.ContainsKey(kind))
        {
            var wrapper = this.factory.CreateByEnumKind(kind);
            this.wrappersByEnumKind.Add(kind, wrapper);
        }
        return this.wrappersByEnumKind[kind];
    }

    public void Attach(StyleDeclaration declaration)
    {
        // Replaces the cached default without disposing the previous one; later GetDefaultWrapper
        // calls return this declaration.
        this.defaultWrapper = declaration;
    }

    public void Open()
    {
        // Pending style state is flushed through Save before the default is disposed; clearing the
        // field makes the next GetDefaultWrapper build a new one.
        this.Save();
        if (this.defaultWrapper != null)
        {
            this.defaultWrapper.Dispose();
            this.defaultWrapper = null;
        }
    }

    public void OpenWith(PseudoElementKind kind)
    {
        if (this.wrappersByKind.ContainsKey(kind))
        {
            this.wrappersByKind[kind].Dispose();
            this.wrappersByKind.Remove(kind);
        }
    }

    public void __na2c61f935e4209665acf9553()
    {
        if (this.styleState != null)
        {
            this.styleState.bpbw();
        }
    }

    public void Save()
    {
        if (this.styleState != null)
        {
            this.styleState.bpbw();
        }
    }

    public void ClearAllWrappers()
    {
        // Open runs first to flush the style state and dispose the default; each per-kind
        // declaration is then disposed before its map is cleared, and the fim-keyed maps are reset
        // to null so they are recreated on demand. The style state and its subscription stay in
        // place.
        this.Open();
        foreach (var value in this.wrappersByKind.Values)
        {
            value.Dispose();
        }
        this.wrappersByKind.Clear();
        if (this.wrappersByEnumKind != null)
        {
            foreach (var value2 in this.wrappersByEnumKind.Values)
            {
                value2.Dispose();
            }
            this.wrappersByEnumKind.Clear();
            this.wrappersByEnumKind = null;
        }
        if (this.wrappersByNameAndKind != null)
        {
            foreach (var value3 in this.wrappersByNameAndKind.Values)
            {
                value3.Dispose();
            }
            this.wrappersByNameAndKind.Clear();
            this.wrappersByNameAndKind = null;
        }
    }

    public void Dispose()
    {
    }

    ICssStyleDeclaration IStyleSheetHolder2.__n86e4917a97d8656fd3c1c697(string name)
    {
        return this.GetWrapperByName(name);
    }

    ICssStyleDeclaration IStyleSheetHolder2.__n86e4917a97d8656fd3c1c697()
    {
        return this.GetDefaultWrapper();
    }

    private void SubscribeToChanges()
    {
        // The owner is cast to HtmlElement, so this path depends on the element constructor;
        // changes arriving while bpbv is true are not forwarded.
        var observer = ActionObserver<StyleDeclaration>.Create(delegate (StyleDeclaration declaration)
        {
            if (!styleState.bpbv)
            {
                tcl.fflb((HtmlElement)owner, ree.rep.eubq, declaration.CSSText);
            }
        });
        this.subscription = styleState.Subscribe(observer);
    }
    private abstract class WrapperFactoryBase<T0> : WrapperCache.WrapperFactory where T0 : Node2
    {
        protected WrapperFactoryBase(T0 owner)
        {
            this.owner = owner;
        }
        protected T0 owner;
    }

    private sealed partial class ElementWrapperFactory : WrapperCache.WrapperFactoryBase<HtmlElement>
    {
        public override StyleDeclaration CreateDefault()
        {
            return new fth(this.owner, PseudoElementKind.Unknown);
        }

        public override StyleDeclaration CreateByKind(PseudoElementKind kind)
        {
            return new fth(this.owner, kind);
        }

        public override StyleDeclaration CreateByEnumKind(fim kind)
        {
            throw new NotSupportedException();
        }

        public override StyleDeclaration CreateByNameAndKind(string name, fim kind)
        {
            throw new NotSupportedException();
        }

        public override ICssStyleDeclaration CreateStyle()
        {

            // Without a value for the string-table key, an empty string is passed on; a null value
            // also becomes empty, and the replacement runs only when the text contains an
            // ampersand.
            var value = string.Empty;
            if (this.owner.ahjy(StringTable2.GetString2(-1499675070)))
            {
                value = this.owner.ahjs(StringTable2.GetString2(-1499675070)) ?? string.Empty;
                if (value.IndexOf('&') != -1)
                {
                    value = value.Replace(StringTable2.GetString2(-1499608567), StringTable2.GetString2(-1499668924));
                }
            }

            // The owner document's context must be a BrowsingContext whose bdjm() result is a
            // CssResolveOptions, or these casts throw InvalidCastException.
            return ((CssResolveOptions)((BrowsingContext)this.owner.OwnerDocument.Context).bdjm()).__n249d330ccb62ca168f331128(value, this.owner);
        }
    }

    private sealed partial class DocumentWrapperFactory : WrapperCache.WrapperFactoryBase<Annotation3>
    {
        public override StyleDeclaration CreateDefault()
        {
            return new moe(this.owner, default(fim));
        }

        public override StyleDeclaration CreateByKind(PseudoElementKind kind)
        {
            throw new NotSupportedException();
        }

        public override StyleDeclaration CreateByEnumKind(fim kind)
        {
            return new moe(this.owner, kind);
        }

        public override StyleDeclaration CreateByNameAndKind(string name, fim kind)
        {
            return new moe(this.owner, name, kind);
        }

        public override ICssStyleDeclaration CreateStyle()
        {
            return null;
        }
    }

    /// <summary>
    /// Each cache path calls exactly one of these members, and each concrete factory throws
    /// NotSupportedException for the paths its owner type lacks.
    /// </summary>
    private abstract class WrapperFactory
    {
        public abstract StyleDeclaration CreateDefault();
        public abstract StyleDeclaration CreateByKind(PseudoElementKind kind);
        public abstract StyleDeclaration CreateByEnumKind(fim kind);
        public abstract StyleDeclaration CreateByNameAndKind(string name, fim kind);
        public abstract ICssStyleDeclaration CreateStyle();
    }
}
