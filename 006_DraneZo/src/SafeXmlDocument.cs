using System.Xml;

/// <summary>
/// XmlDocument with disabled access to external resources
/// </summary>
internal sealed class SafeXmlDocument : XmlDocument
{
    /// <summary>
    /// Setting the resolver in the constructor means it is already null before the first Load on
    /// the instance.
    /// </summary>
    public SafeXmlDocument()
    {
        // Disable resolving external xml resources
        base.XmlResolver = null;
    }
}
