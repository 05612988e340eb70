/*
 * Implements a chain of matchers for XML nodes. Match first asks its own IConfigurable whether the
 * node matches and, if so, returns that config's Footer result. Otherwise it hands the node to the
 * successor set through SetNext, and the end of the chain yields IgnoreConversion.
 */
using System;
using System.Xml;

internal sealed class ChainedMatcher : IMatcher
{
    private readonly IConfigurable config;
    private IMatcher successor;

    public ChainedMatcher(IConfigurable config)
    {
        if (config == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844223412));
        }

        this.config = config;
    }

    public IMatcher GetNext()
    {
        return successor;
    }

    public IMatcher SetNext(IMatcher next)
    {
        successor = next;
        // Returns this rather than next, so calls can be chained on the same matcher.
        return this;
    }

    public MatchResult2 Match(XmlNode node)
    {
        if ((config != null) && config.MatchesXml(node))
            return config.Footer();

        if (GetNext() != null)
            return GetNext().Match(node);

        return MatchResult2.IgnoreConversion;
    }
}
