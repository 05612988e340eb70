/*
 * Reads threadedComment elements from a worksheet's threaded-comments XML and attaches each one to
 * the worksheet comment at the cell named in its ref attribute. ReadComments walks the root's
 * children and hands each threadedComment to ReadThreadedComment. That method finds the comment,
 * takes the entry at the index returned by ThreadedCommentCollection.ciif and fills it from the
 * attributes, then ReadText stores the text child. The last comment found is cached across
 * elements, so consecutive replies on one cell skip the worksheet lookup.
 */
using System;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    /// <summary>
    /// Reads the threaded comments of a worksheet.
    /// </summary>
    internal sealed class ThreadedCommentReader
    {
        /// <summary>
        /// The worksheet that holds the comments.
        /// </summary>
        [FieldFlag]
        private Worksheet worksheet;

        /// <summary>
        /// The last comment found.
        /// </summary>
        [FieldFlag]
        private Aspose.Cells.Comment lastComment;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="wsheet">Worksheet object.</param>
        internal ThreadedCommentReader(Worksheet wsheet)
        {
            worksheet = wsheet;
        }

        /// <summary>
        /// Unknown children are skipped with their content, so the loop stays on sibling elements
        /// of the root.
        /// </summary>
        internal void ReadComments(XmlTokenReader os)
        {
            this.MoveToRootContent(os);

            // Check whether it is an empty element - an element without any child node.
            if (os.IsEmptyElement())
            {
                os.SkipElementContent();
                return;
            }

            // Move to the first child node 
            os.Read();

            // Handle all nodes. 
            while (DocumentHelpers.AdvanceToStart(os))
            {
                if (os.GetQualifiedName() == "threadedComment")
                {
                    this.ReadThreadedComment(os);
                }
                else
                {
                    os.SkipElementContent();
                }
            }
        }

        private void ReadThreadedComment(XmlTokenReader os)
        {
            // Get Attribute ref
            string refStr = os.GetAttributeValue("ref", null);
            // A threadedComment with a missing or empty ref cannot be placed, so the whole element
            // is skipped.
            if (string.IsNullOrEmpty(refStr))
            {
                os.SkipElementContent();
                return;
            }

            // Find the comment with the specific reference(cell name).
            Aspose.Cells.Comment comment = null;

            int row;
            int column;
            CellsHelper.CellNameToIndex(refStr, out row, out column);
            // A failed lookup caches null, which never matches here, so the next element looks the
            // cell up again.
            if (lastComment != null && lastComment.Row == row && lastComment.Column == column)
            {
                comment = lastComment;
            }
            else
            {
                comment = worksheet.ciym[row, column];
                lastComment = comment;
            }

            // With no comment at that cell, the threaded reply is dropped along with its content.
            if (comment == null)
            {
                os.SkipElementContent();
                return;
            }

            Aspose.Cells.ThreadedCommentCollection tcs = comment.ThreadedComments;
            // The entry filled below is the one at the index that ciif returns.
            int index = tcs.ciif();
            Aspose.Cells.ThreadedComment tc = comment.ThreadedComments[index];

            // Read Attributes
            bool setCreated = false;
            if (os.HasAttributes())
            {
                while (os.MoveToNextAttribute())
                {
                    string name = os.GetQualifiedName();

                    if (name == "dT")
                    {
                        string str = os.GetValue();
                        if (!string.IsNullOrEmpty(str))
                        {
                            // A value containing 'T' is parsed only if it also contains ':'; a
                            // value without 'T' is always parsed. Any non-empty value marks the
                            // time as set even when left unparsed, so the UtcNow default below is
                            // not applied.
                            if (str.IndexOf('T') != -1)
                            {
                                if (str.IndexOf(':') != -1)
                                {
                                    tc.cihq = DateTimeHelper.ParseDateTimeText(str);
                                }
                            }
                            else
                            {
                                tc.cihq = DateTimeHelper.ParseDateTimeText(str);
                            }
                            setCreated = true;
                        }
                        continue;
                    }

                    if (name == "personId")
                    {
                        tc.ciho = os.ReadValueString();
                        continue;
                    }

                    if (name == "parentId")
                    {
                        tc.cihp = os.ReadValueString();
                        continue;
                    }

                    if (name == "done")
                    {
                        tc.cihr = os.ReadValueString();
                        continue;
                    }
                }

                // Called after the attribute walk and before the element-level empty check and
                // child reading below.
                os.ResetToRoot();
            }

            if (!setCreated)
            {
                // A missing or empty dT gives the entry the current UTC time.
                tc.cihq = DateTime.UtcNow;
            }

            // Check whether it is an empty element - an element without any child node.
            if (os.IsEmptyElement())
            {
                os.SkipElementContent();
                return;
            }

            // Move to the first child node 
            os.Read();

            // Handle all nodes. 
            while (DocumentHelpers.AdvanceToStart(os))
            {
                // Each text child overwrites the previous text, so the last one wins.
                if (os.GetQualifiedName() == "text")
                {
                    this.ReadText(os, tc);
                }
                else
                {
                    os.SkipElementContent();
                }
            }
        }

        /// <summary>
        /// An empty text element leaves the entry's text untouched. With xml:space set to preserve,
        /// the reader switches to PreserveSpace only for this read and back to None afterwards.
        /// </summary>
        private void ReadText(XmlTokenReader os, Aspose.Cells.ThreadedComment tc)
        {
            //xml:space attribute
            bool spacePractice = os.GetAttributeValue("xml:space", null) == "preserve";
            if (os.IsEmptyElement())
            {
                os.SkipElementContent();
                return;
            }
            if (spacePractice)
            {
                os.SetTextMode(ReaderFlag.PreserveSpace);
            }
            string content = os.ReadElementText();
            tc.cihs = content;
            if (spacePractice) os.SetTextMode(ReaderFlag.None);
        }

        private void MoveToRootContent(XmlTokenReader os)
        {
            os.MoveToContent();
        }
    }
}
