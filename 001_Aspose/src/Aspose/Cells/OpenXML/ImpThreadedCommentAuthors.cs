using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// The collection of persons.included in the 'threadedCommentAuthors' element.
    /// </summary>
    /// <remarks>
    /// This element contains zero or more collection of persons.
    /// </remarks>
    internal class ImpThreadedCommentAuthors
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        WorksheetCollection _sheets;

        internal ImpThreadedCommentAuthors(WorksheetCollection sheets)
        {
            _sheets = sheets;
        }

#if NET35 || SILVERLIGHT || __IOS__
        internal void Read(XmlTextReader rdr)
#else
        internal void Read(XmlTextReader rdr)
#endif
        {
            rdr.MoveToContent();
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "person")
                {
                    ReadPerson(rdr);
                }
                else
                { rdr.Skip(); }
            }

        }

        private void ReadPerson(XmlTextReader rdr)
        {
            ThreadedCommentAuthor person = new ThreadedCommentAuthor();
            _sheets.ThreadedCommentAuthors.AddRead(person);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "displayName":
                            person._Name = rdr.GetStringValue();
                            break;
                        case "id":
                            person._id = rdr.GetStringValue();
                            break;
                        case "userId":
                            person._userId = rdr.GetStringValue();
                            break;
                        case "providerId":
                            person._providerId = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }
    }
}
