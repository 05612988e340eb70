using System;
using System.Collections.Generic;

internal sealed class ResolutionCache : IDocumentProcessor
{
    private readonly List<ResolverStep> steps;

    private readonly Binding context;

    private readonly ColorValue2 result;

    private readonly FontWeight2 options;

    private readonly DocumentSession2 session;

    public ResolutionCache(Binding context, ColorValue2 result, FontWeight2 options, DocumentSession2 session)
    {
        steps = new List<ResolverStep>();
        this.context = context;
        this.result = result;
        this.options = options;
        this.session = session;
    }

    public Binding GetContext()
    {
        return context;
    }

    public ColorValue2 GetResult()
    {
        return result;
    }

    public FontWeight2 GetOptions()
    {
        return options;
    }

    public void AddEntry(IList<EntryFactory> factories, CssValue3 value)
    {
        steps.Add(new ResolverStep(factories, value));
    }

    public bool TryProcess(ResourceProvider3 provider, IBuilderFactory factory, int code, IPageInfo page, out ITextMetrics metrics)
    {
        // Steps are tried newest first, so an entry added later takes precedence over earlier ones
        // for the same code.
        for (int index = steps.Count - 1; index > -1; index--)
        {
            ResolverStep step = steps[index];
            IFontMetrics font = step.Resolve(provider, factory, session, this);
            // A step whose font lacks the code is skipped rather than failing, letting an older
            // step supply the glyph.
            if (font != null && FontNameHelper.SupportsCode(font, code))
            {
                // Metrics are cached per step and per page properties, so the same font on pages
                // with equal rotation, resources, weight and media box shares one metrics object.
                CacheKey key = new CacheKey(page);
                if (!step.Cache().TryGetValue(key, out metrics))
                {
                    metrics = factory.CreateElement(page, font);
                    step.Cache().Add(key, metrics);
                }
                return true;
            }
        }
        // No step supplied a font covering the code, so the out value is null and the caller gets
        // false.
        metrics = null;
        return false;
    }

    private sealed class ResolverStep
    {
        private bool resolved;

        private IFontMetrics font;

        private readonly IList<EntryFactory> factories;

        private readonly CssValue3 value;

        private Dictionary<CacheKey, ITextMetrics> cache;

        internal ResolverStep(IList<EntryFactory> factories, CssValue3 value)
        {
            this.factories = factories;
            this.value = value;
            SetCache(new Dictionary<CacheKey, ITextMetrics>());
        }

        internal Dictionary<CacheKey, ITextMetrics> Cache()
        {
            return cache;
        }

        private void SetCache(Dictionary<CacheKey, ITextMetrics> value)
        {
            cache = value;
        }

        internal IFontMetrics Resolve(ResourceProvider3 provider, IBuilderFactory factory, DocumentSession2 session, ResolutionCache owner)
        {
            // Resolution runs once; a step whose factories all returned null stays null on later
            // calls instead of retrying.
            if (resolved)
            {
                return font;
            }
            foreach (EntryFactory item in factories)
            {
                // The first factory returning a non-null font wins and later factories are never
                // called.
                font = item.CreateEntry(provider, factory, session);
                if (font != null)
                {
                    font = factory.Configure(font, owner.GetOptions(), owner.GetContext(), owner.GetResult());
                    break;
                }
            }
            resolved = true;
            return font;
        }
    }

    private sealed class CacheKey : IEquatable<CacheKey>
    {
        private readonly int rotation;

        private readonly Capitalization capitalization;

        private readonly FontWeight2 weight;

        private readonly ColorValue2 color;

        public CacheKey(IPageInfo page)
        {
            color = page.GetMediaBox();
            weight = page.GetFontWeight();
            capitalization = page.GetResources();
            rotation = page.GetRotation();
        }

        public override int GetHashCode()
        {
            // Uses the same four fields that Equals compares, so equal keys always hash alike.
            return HashCombiner2.Combine(rotation.GetHashCode(), capitalization.GetHashCode(), weight.GetHashCode(), color.GetHashCode());
        }

        public bool Equals(CacheKey other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // Fields are compared with ==, which for reference types is reference equality unless
            // those types overload it.
            if (rotation == other.rotation && capitalization == other.capitalization && weight == other.weight)
            {
                return color == other.color;
            }
            return false;
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            // Exact type match is required; since the class is sealed this only rejects other
            // types.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((CacheKey)obj);
        }
    }
}
