/// <summary>
/// Writes a one-line-per-event text dump of a parser's events, advancing the parser until MoveNext
/// returns false. Each event gets a marker string from the table. Some event types add anchor and
/// tag details, an explicit-document marker, or a style marker followed by the scalar text with
/// some control characters escaped. Every event ends with a newline, including one that matches no
/// branch.
/// </summary>
internal sealed class YamlWriter
{
    private readonly DeserializeContext parser;
    public YamlWriter(DeserializeContext parser)
    {
        // A null parser is rejected here, so Emit never has to check for one.
        if(parser != null)
        {
            this.parser = parser;
            return;
        }
        throw new System.ArgumentNullException(
            StringTable5.Lookup(-843747580));
    }
    
    public void Emit(System.IO.TextWriter writer)
    {
        // The current event is tested against types in a fixed order, and the first type that
        // matches decides what is written.
        while(parser.MoveNext())
        {
            var container = parser.GetCurrent() as ContainerItem;
            if(container != null)
            {
                writer.Write(StringTable5.Lookup(-843747575));
                writer.Write(container.GetHeader());
            }
            else
            {
                var documentEnd = parser.GetCurrent() as DocumentEndEvent;
                if(documentEnd != null)
                {
                    writer.Write(StringTable5.Lookup(-843747556));
                    // A document end that is not implicit gets an extra marker after the end
                    // marker; the document-start branch does the same for an explicit start.
                    if(!documentEnd.GetIsImplicit())
                    {
                        writer.Write(StringTable5.Lookup(-844207418));
                    }
                }
                else
                {
                    var documentStart = parser.GetCurrent() as DocumentStartEvent;
                    if(documentStart != null)
                    {
                        writer.Write(StringTable5.Lookup(-843747551));
                        if(!documentStart.IsImplicit())
                        {
                            writer.Write(StringTable5.Lookup(-843747530));
                        }
                    }
                    else if(parser.GetCurrent() is MappingEndEvent)
                    {
                        writer.Write(StringTable5.Lookup(-843747525));
                    }
                    else
                    {
                        var path = parser.GetCurrent() as PathItem;
                        if(path != null)
                        {
                            writer.Write(StringTable5.Lookup(-843747392));
                            // The anchor and tag are written right after the event's marker.
                            this.WriteProperties(writer, path);
                        }
                        else
                        {
                            var text = parser.GetCurrent() as TextItem2;
                            if(text != null)
                            {
                                writer.Write(StringTable5.Lookup(-843747371));
                                this.WriteProperties(writer, text);
                                // One marker per scalar style is written, and any style not listed
                                // uses the default marker.
                                switch(text.GetStyle())
                                {
                                case ScalarStyle.DoubleQuoted:
                                    writer.Write(StringTable5.Lookup(-844448385));
                                    break;
                                case ScalarStyle.SingleQuoted:
                                    writer.Write(StringTable5.Lookup(-843747366));
                                    break;
                                case ScalarStyle.Folded:
                                    writer.Write(StringTable5.Lookup(-843747359));
                                    break;
                                case ScalarStyle.Literal:
                                    writer.Write(StringTable5.Lookup(-843747352));
                                    break;
                                default:
                                    writer.Write(StringTable5.Lookup(-843747329));
                                    break;
                                }
                                // Backspace, tab, newline, carriage return and backslash are each
                                // replaced by a table string; every other character, including
                                // other control characters, is written unchanged. For example,
                                // "a\tb" writes 'a', the tab replacement, then 'b'.
                                for(var i = 0; i < text.GetText().Length; i++)
                                {
                                    char c = text.GetText()[i];
                                    switch(c)
                                    {
                                    case '\b':
                                        writer.Write(StringTable5.Lookup(-844770815));
                                        continue;
                                    case '\t':
                                        writer.Write(StringTable5.Lookup(-844754842));
                                        continue;
                                    case '\n':
                                        writer.Write(StringTable5.Lookup(-844754849));
                                        continue;
                                    case '\r':
                                        writer.Write(StringTable5.Lookup(-844754835));
                                        continue;
                                    default:
                                        if(c != '\\')
                                        {
                                            writer.Write(c);
                                        }
                                        else
                                        {
                                            writer.Write(StringTable5.Lookup(-844711616));
                                        }
                                        continue;
                                    }
                                }
                            }
                            else if(parser.GetCurrent() is EndMarkerItem)
                            {
                                writer.Write(StringTable5.Lookup(-843747450));
                            }
                            else
                            {
                                var sequence = parser.GetCurrent() as SequenceNode2;
                                if(sequence != null)
                                {
                                    writer.Write(StringTable5.Lookup(-843747445));
                                    this.WriteProperties(writer, sequence);
                                }
                                else if(parser.GetCurrent() is ShapeItem)
                                {
                                    writer.Write(StringTable5.Lookup(-843747440));
                                }
                                else if(parser.GetCurrent() is StateItem)
                                {
                                    writer.Write(StringTable5.Lookup(-843747419));
                                }
                            }
                        }
                    }
                }
            }
            // The newline follows every event, so an event of an unmatched type still produces an
            // empty line.
            writer.WriteLine();
        }
    }
    
    /// <summary>
    /// The anchor is written after a table prefix only when it is non-empty. A non-empty tag has
    /// its text written between a table prefix and a table suffix.
    /// </summary>
    private void WriteProperties(System.IO.TextWriter writer, FontEntry2 item)
    {
        if(!item.GetAnchor().IsEmpty())
        {
            writer.Write(StringTable5.Lookup(-843747414));
            writer.Write(item.GetAnchor());
        }
        var tag = item.GetTag();
        if(!tag.IsEmpty())
        {
            writer.Write(StringTable5.Lookup(-843747407));
            tag = item.GetTag();
            writer.Write(tag.GetText());
            writer.Write(StringTable5.Lookup(-844753855));
        }
    }
}
