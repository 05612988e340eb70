/// <summary>
/// Default event sink that ignores all events and rethrows fatal errors.
/// Implements the <see cref="ITextEmitter" />
/// Implements the <see cref="IListener" />
/// </summary>
/// <seealso cref="ITextEmitter" />
/// <seealso cref="IListener" />
internal class DefaultEventSink : ITextEmitter, IListener
{
    /// <summary>
    /// Receives the document information.
    /// </summary>
    /// <param name="pi">The information.</param>
    public virtual void OnDocumentInfo(IViewportInfo pi)
    {
    }

    /// <summary>
    /// Starts the document.
    /// </summary>
    public virtual void OnStartDocument()
    {
    }

    /// <summary>
    /// Ends the document.
    /// </summary>
    public virtual void OnEndDocument()
    {
    }

    /// <summary>
    /// Receives a prefix mapping.
    /// </summary>
    /// <param name="namespaceURI">The namespace URI.</param>
    /// <param name="localName">Name of the local.</param>
    public virtual void OnPrefixMapping(string namespaceURI, string localName)
    {
    }

    /// <summary>
    /// Receives a comment.
    /// </summary>
    /// <param name="text">The text.</param>
    public virtual void OnComment(string text)
    {
    }

    /// <summary>
    /// Starts an element.
    /// </summary>
    /// <param name="namespaceURI">The namespace URI.</param>
    /// <param name="localName">Name of the local.</param>
    /// <param name="name">The name.</param>
    /// <param name="atts">The atts.</param>
    public virtual void OnElementStart(string namespaceURI, string localName, string name, IStringTable atts)
    {
    }

    /// <summary>
    /// Receives a processing instruction.
    /// </summary>
    /// <param name="namespaceURI">The namespace URI.</param>
    /// <param name="localName">Name of the local.</param>
    /// <param name="name">The name.</param>
    public virtual void OnProcessingInstruction(string namespaceURI, string localName, string name)
    {
    }

    /// <summary>
    /// Receives characters.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="start">The start.</param>
    /// <param name="length">The length.</param>
    public virtual void OnCharacters(char[] text, int start, int length)
    {
    }

    /// <summary>
    /// Receives white space.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="start">The start.</param>
    /// <param name="length">The length.</param>
    public virtual void OnWhitespace(char[] text, int start, int length)
    {
    }

    /// <summary>
    /// Receives an entity reference.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <param name="data">The data.</param>
    public virtual void OnEntityReference(string target, string data)
    {
    }

    /// <summary>
    /// Receives a CDATA section.
    /// </summary>
    /// <param name="name">The name.</param>
    public virtual void OnCData(string name)
    {
    }

    /// <summary>
    /// Receives a warning.
    /// </summary>
    /// <param name="pe">The pe.</param>
    public virtual void OnWarning(ValidationError3 pe)
    {
    }

    /// <summary>
    /// Receives an error.
    /// </summary>
    /// <param name="pe">The pe.</param>
    public virtual void OnError(ValidationError3 pe)
    {
    }

    /// <summary>
    /// Receives a fatal error and rethrows it.
    /// </summary>
    /// <param name="pe">The pe.</param>
    public virtual void OnFatalError(ValidationError3 pe)
    {
        // This is the only handler that does anything. A fatal error always ends parsing unless a
        // subclass overrides it, while warnings and ordinary errors are dropped silently.
        throw pe;
    }
}
