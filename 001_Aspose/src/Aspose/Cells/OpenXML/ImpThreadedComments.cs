using System;
using Aspose.Cells.Xml;
namespace Aspose.Cells.OpenXML
{
    internal class ImpThreadedComments
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Worksheet _sheet;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Comment _cached;

        internal ImpThreadedComments(Worksheet sheet)
        {
            _sheet = sheet;
        }
#if NET35 || SILVERLIGHT || __IOS__
        internal void Read(XmlTextReader rdr)
#else
        internal void Read(XmlTextReader rdr)
#endif
        {
            DoPrepare(rdr);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "threadedComment")
                    {
                        ReadThreadedComment(rdr);
                    }
                    else
                    { rdr.Skip(); }
                }
            }
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void ReadThreadedComment(XmlTextReader rdr)
#else
        private void ReadThreadedComment(XmlTextReader rdr)
#endif
        {
            string refAddr = rdr.GetAttribute("ref");
            if(string.IsNullOrEmpty(refAddr))
            {
                rdr.Skip();
                return;
            }
            Comment comment = null;
            int row, col;
            CellsHelper.CellNameToIndex(refAddr, out row, out col);
            if (_cached != null && _cached.Row == row && _cached.Column == col)
            {
                comment = _cached;
            }
            else
            {
                comment = _sheet.m_Comments[row, col];
                _cached = comment;
            }
            if(comment == null)
            {
                rdr.Skip();
                return;
            }
            int index = comment.ThreadedComments.Add();
            ThreadedComment tc = comment.ThreadedComments[index];
            bool readDate = false;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "dT":
                            string s = rdr.Value0;
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (s.IndexOf('T') != -1)
                                {
                                    //in format 2020-09-11T10:52:39.88
                                    if (s.IndexOf(':') != -1)
                                    {
                                        tc._dateTime = Aspose.Cells.Internal.Porting.PalDateTimeUtil.ParseUTC(s);
                                    }
                                }
                                //in format 2020-09-11
                                else
                                {
                                    tc._dateTime = Aspose.Cells.Internal.Porting.PalDateTimeUtil.ParseUTC(s);
                                }
                                readDate = true;
                            }
                            break;
                        case "personId":
                            tc._PersonId = rdr.GetStringValue();
                            break;
                        case "id":
                            tc._Id = rdr.GetStringValue();
                            break;
                        case "parentId":
                            tc._parentId = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (!readDate)
            {
                tc._dateTime = DateTime.UtcNow;
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    if (rdr.LocalName == "text")
                    {
                        ReadText(rdr, tc);
                    }
                    else
                    { rdr.Skip(); }
                }
            }
        }

#if NET35 || SILVERLIGHT || __IOS__
        private void ReadText(XmlTextReader rdr, ThreadedComment tc)
#else
        private void ReadText(XmlTextReader rdr, ThreadedComment tc)
#endif
        {
            string v = rdr.GetAttribute("space");
            bool preserveSpace = v == "preserve";
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            if (preserveSpace)
            {
                rdr.WhitespaceHandling = WhitespaceHandling.All;
            }
            string s = rdr.ReadStringElement();
            tc._Text = s;
            if (preserveSpace)
            {
                rdr.WhitespaceHandling = WhitespaceHandling.None;
            }
        }
#if NET35 || SILVERLIGHT || __IOS__
        private void DoPrepare(XmlTextReader tr)
#else
        private void DoPrepare(XmlTextReader tr)
#endif
        {
            tr.MoveToContent();
        }
    }
}
