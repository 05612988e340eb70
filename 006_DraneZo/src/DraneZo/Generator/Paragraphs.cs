/*
 * Keeps an ordered list of paragraphs and maintains extra state around it. Adding or inserting a
 * Heading goes through AddWithHeading, which requires the heading to be bound to a Pdf and
 * section, records its label prefix in the Pdf's shared heading-level table and computes its
 * dotted number label. Inserting a heading mid-list also splices it into the heading chain and
 * renumbers the headings after it. Rejoin links paragraphs through NextParagraph, and AutoNumerate
 * marks runs of equally bordered Text paragraphs for border merging. NumberParagraphs and GetByID
 * walk paragraphs, segments, inline paragraphs and shapes to map or look up IDs.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

using System.Globalization;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represents a collection of Paragraph objects. 
	/// This class derives from the .NET CollectionBase class that performs type-specific 
	/// management tasks like add, remove, set, insert, etc.
	/// </summary>
	[ObsoleteAttribute("DraneZo.Generator namespace is obsolete")]
	public class Paragraphs : CollectionBase
	{
        /// <summary>
        /// A flag indicating if blocks merging has been doned.
        /// </summary>
        private bool blocksMerged;
		#region Methods

		/// <summary>
		/// Constructor.
		/// </summary>
		public Paragraphs()
		{
		}


        /// <summary>
        /// Culture used by the string indexer for its case-sensitive ID comparisons; it is static,
        /// so every instance shares it.
        /// </summary>
        static CultureInfo ic = new CultureInfo(String.Empty); 
		/// <summary>
		/// Adds a Paragraph to the collection.
		/// </summary>
		/// <param name="paragraph">Paragraph to add.</param>
        /// <OldId>MethODPG1</OldId>
        /// <OldText>article Methods</OldText>
        public void Add(Paragraph paragraph)
		{
			// Headings need number and label bookkeeping in the owning Pdf, so they skip the plain
			// append; every other paragraph type is appended as is.
			if(paragraph is Heading)
			{
				AddWithHeading(paragraph);
			}
			else
			{
				List.Add(paragraph);
			}
		}

        /// <summary>
        /// Adds a Paragraph to the collection without releasing (deselecting) it
        /// </summary>
        internal void AddPrivate(Paragraph paragraph)
        {
            // Appends with no heading processing; AddWithHeading uses it to place the heading
            // before its numbering is computed, and Remove uses it to collect removed paragraphs
            // into another collection.
            List.Add(paragraph);
        }

        /// <summary>
        /// Gets or sets Paragraph contained in collection by specified index 
        /// </summary>
        /// <OldId>PrpPG1</OldId>
        /// <OldText>article Properties</OldText>
        public Paragraph this[int index]
        {
            // Valid indices run from 0 to Count - 1; anything else, including any index on an
            // empty collection, raises ArgumentException.
            get
            {
                // The appropriate item is retrieved from the List object and
                // explicitly cast to the Paragraph type, then returned to the 
                // caller.
                if (index >= 0 && index < Count)
                    return (Paragraph)List[index];
                else throw new ArgumentException("Item doesn't exist. Index - " + index.ToString());
            }
            // Replaces a slot in place and never extends the list, so Count is unchanged; use Add
            // to append.
            set
            {
                // The appropriate item is set in the underlying 
                // CollectionBase.  The value must be cast explicitly
                // from object to Paragraph.
                if (index >= 0 && index < Count)
                    List[index] = value;
                else throw new ArgumentException("Item doesn't exist. Index - " + index.ToString());
            }
        }

        /// <summary>
        /// Gets or sets Paragraph contained in collection by specified Paragraph ID
        /// </summary>
        /// <OldId>PrpPG2</OldId>
        /// <OldText>article Properties</OldText>
        public Paragraph this[string paragraphID]
        {
            // Linear search in list order, so when several paragraphs share an ID the first one
            // wins; an ID that matches nothing raises ArgumentException rather than returning
            // null.
            get
            {
                // The appropriate item is retrieved from the List object and
                // explicitly cast to the Paragraph type, then returned to the 
                // caller.
                Paragraph para = null;
                foreach (Paragraph p in this)
                {
                    // String.Compare treats two nulls as equal, so a null key matches the first
                    // paragraph whose ID is null.
                    if (String.Compare(p.ID, paragraphID, false, ic) == 0)
                    {
                        para = p;
                        break;
                    }
                }
                if (para != null)
                    return para;
                else
                    throw new ArgumentException("Paragraph not found. Paragraph ID - " + paragraphID);
            }
            // Finds the first match in the same way as the getter, then overwrites that slot; the
            // replacement need not carry the same ID, so a later lookup by this key may find a
            // different paragraph or none.
            set
            {
                // The appropriate item is set in the underlying 
                // CollectionBase.
                Paragraph para = null;
                foreach (Paragraph p in this)
                {
                    if (String.Compare(p.ID, paragraphID, false, ic) == 0)
                    {
                        para = p;
                        break;
                    }
                }
                if (para != null)
                    List[List.IndexOf(para)] = value;
                else
                    throw new ArgumentException("Paragraph not found. Paragraph ID - " + paragraphID);
            }
        }

        /// <summary>
        /// Returns the paragraph at the next list position, or null when the given one is last; a
        /// paragraph that is not in the list throws, so callers such as RemoveAfter must pass a
        /// member.
        /// </summary>
        internal Paragraph GetNextParagraph(Paragraph paragraph)
        {
            int i = List.IndexOf(paragraph);
            // IndexOf returns -1 for non-members, so only a missing paragraph fails this check; a
            // found index is always below Count.
            if (i >= 0 && i < Count)
            {
                return 
                    i != Count - 1 
                    ? (Paragraph) List[i + 1] 
                    : null;
            }
            else
                throw new ArgumentException("Paragraph doesn't exist. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
        }

        /// <summary>
        /// Gets index of specified Paragraph object in the collection
        /// </summary>
        /// <param name="paragraph">Paragraph object</param>
        /// <returns>Index of specified Paragraph object. -1 - if object is not exist</returns>
        /// <OldId>MethODPG2</OldId>
        /// <OldText>article Methods</OldText>
		public int IndexOf(Paragraph paragraph)
		{
			return List.IndexOf(paragraph);
		}

        /// <summary>
        /// Adds a Paragraph to the collection by specified index.
        /// </summary>
        /// <param name="index">Index, at which Paragraph should be inserted. If the collection is empty the value of parameter has to be equal to zero </param>
        /// <param name="paragraph">Paragraph object to add.</param>
        internal void Insert(int index, Paragraph paragraph)
        {
            // Count itself is accepted so that the paragraph can be appended at the end; on an
            // empty collection only 0 is valid. Unlike Add, no heading processing happens here.
            if (index >= 0 && index <= Count)
            {
                List.Insert(index, paragraph);
            }
            else
                throw new ArgumentException("Paragraph insertion is impossible. Index - " + index.ToString());
        }

        /// <summary>
        /// Adds a Paragraph to the collection after the specified Paragraph object.
        /// </summary>
        /// <param name="paragraphToInsertAfter">Paragraph's object. New Paragraph will be added to collection after given Paragraph instance.</param>
        /// <param name="paragraph">Paragraph object to add.</param>
        internal void InsertAfter(Paragraph paragraphToInsertAfter, Paragraph paragraph)
        {
            int index = List.IndexOf(paragraphToInsertAfter);
            // The anchor must already be in the list; the new paragraph goes directly after it and
            // later paragraphs shift up by one.
            if (index >= 0 && index < Count)
            {
                List.Insert(index + 1, paragraph);
            }
            else
                throw new ArgumentException("Paragraph insertion is impossible. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
        }

        /// <summary>
        /// Adds a Paragraph to the collection after the specified Paragraph object.
        /// </summary>
        /// <param name="paragraphToInsertAfter">Paragraph's object. New Paragraph will be added to collection after given Paragraph instance.</param>
        /// <param name="newParagraph">Paragraph object to add.</param>
        /// <OldId>MethODPG3</OldId>
        /// <OldText>article Methods</OldText>
        public void Insert(Paragraph paragraphToInsertAfter, Paragraph newParagraph)
        {
            // A null anchor gives -1, so the new paragraph is inserted at position 0; an anchor
            // that is not in the list also gets -1 from IndexOf and lands at the front as well.
            int index = 0;
            if (paragraphToInsertAfter == null)
            {
                index = -1;
            }
            else
            {
                index = List.IndexOf(paragraphToInsertAfter);
            }
            
            if (index < Count)
            {
                // A Heading gets full numbering through AddWithHeading unless it follows an
                // auto-sequence Heading; in that case, and for every non-heading paragraph, it is
                // inserted with no numbering.
                if (newParagraph is Heading)
                {
                    if (!(paragraphToInsertAfter is Heading) || !TextHelper.IsAutoSequence((Text)(paragraphToInsertAfter as Heading)))
                    {
                        this.AddWithHeading(index + 1, newParagraph);
                        return;
                    }
                }

                List.Insert(index + 1, newParagraph);
            }
            else
                throw new ArgumentException("Paragraph insertion is impossible. Paragraph ID - " + (newParagraph.ID != null ? "ID - " + newParagraph.ID : String.Empty));
        }

        /// <summary>
        /// Removes specified Paragraph object from collection.
        /// </summary>
        /// <param name="paragraphToRemove">Paragraph's object that should be removed from collection.</param>
        /// <OldId>MethODPG4</OldId>
        /// <OldText>article Methods</OldText>
		public void Remove(Paragraph paragraphToRemove)
		{
			// No heading numbers, labels or NextParagraph links are adjusted when a paragraph is
			// removed.
			List.Remove(paragraphToRemove);
		}

        /// <summary>
        /// Removes paragraphs from specified paragraph to the end of list.
        /// </summary>
        /// <param name="paragraph">The first paragraph in the series that should be removed.</param>
        /// <param name="paragraphsToRemove">Collection contained removed paragraphs.</param>
        internal void Remove(Paragraph paragraph, Paragraphs paragraphsToRemove)
        {
            // The start paragraph must be a member; otherwise ApplicationException is raised
            // before anything is changed.
            int index = List.IndexOf(paragraph);
            if (index < 0)
                throw new ApplicationException("Memory internal structure break.");

            // When no target collection is supplied, the tail is gathered into a fresh local
            // collection.
            if (paragraphsToRemove == null)
                paragraphsToRemove = new Paragraphs();

            // The tail is copied first with AddPrivate, so headings moved into the target keep
            // their numbers instead of being renumbered as Add would do.
            for (int i = index; i < Count; i++)
            {
                paragraphsToRemove.AddPrivate((Paragraph)List[i]);
            }

            // Removing from the end toward index keeps every lower index valid while the loop
            // runs; for Count 5 and index 2 it removes positions 4, 3, then 2.
            for (int i = Count - 1; i >= index; i--)
            {
                List.RemoveAt(i);
            }
        }

        /// <summary>
        /// Removes paragraphs from the paragraph following the specified one to the end of list.
        /// </summary>
        /// <param name="paragraph">Paragraph, the next one of which should be removed.</param>
        /// <param name="paragraphsToRemove">Collection contained removed paragraphs.</param>
        internal void RemoveAfter(Paragraph paragraph, Paragraphs paragraphsToRemove)
        {
            // If paragraph is the last one nothing is removed; if it is not in the list,
            // GetNextParagraph throws.
            Paragraph para = GetNextParagraph(paragraph);
            if (para != null)
            {
                Remove(para, paragraphsToRemove);
            }
        }

        /// <summary>
        /// Copies the entire Paragraph array to the specified paragraph array.
        /// </summary>
        /// <param name="paraArray">The destination array.</param>
        /// <param name="index">The index of the destination array at which to start writing.</param>
        /// <OldId>MethODPG5</OldId>
        /// <OldText>article Methods</OldText>
        public void CopyTo(Paragraph[] paraArray, int index)
        {
            // Copies in list order starting at the given destination index; the array needs room
            // for Count elements from that point.
            List.CopyTo(paraArray, index);
        }


        /// <summary>
        /// Registers Heading in Pdf object and sets its label
        /// </summary>
        /// <param name="head">Instance of Heading</param>
        private void AddToCollectionWithHeading(Heading head)
        {
			// Relies on AddWithHeading having checked the Pdf binding and created a
			// HeadingLevelInfo for this level, because SetLevels(level) is dereferenced here
			// without a null check.
			Pdf pdf = head.GetPdf();

			// Every heading, numbered or not, becomes the current header of its level in the Pdf's
			// shared heading-level table.
			pdf.GetHeadingLevels().SetLevels(head.Level).SetCurrentHeader(head);

			if(head.IsAutoSequence)
			{
				// A heading at this level resets all deeper levels, so the next deeper heading
				// begins a fresh sub-sequence.
				pdf.GetHeadingLevels().ClearLevels(head.Level + 1);

				// Statically numbered headings keep their existing number and label; only dynamic
				// ones advance the counter.
				if(!head.IsNumberStatic())
				{
					// An explicit StartNumber (any value but -1) restarts this level's counter at
					// that value; otherwise the counter advances by one from the last heading at
					// this level.
					if(head.StartNumber != -1)
					{
						pdf.GetHeadingLevels().SetLevels(head.Level).SetNumber(head.StartNumber);
					}
					else
					{
						pdf.GetHeadingLevels().SetLevels(head.Level).SetNumber(pdf.GetHeadingLevels().SetLevels(head.Level).GetNumber() + 1);
					}
					// Builds a dotted label from the formatted counters of levels 1 through Level
					// and copies each counter into the heading's own number; for example, with
					// level 1 at 2 and level 2 just advanced to 4, a level-2 heading gets two
					// formatted parts joined by a dot and number entries [2, 4].
					String s = null;
					
					head.GetNumber().GoToLevel(head.Level);
					for(int i = 1; i <= head.Level; i++)
					{
						if(i > 1)
						{
							s += ".";
						}
						s += HeadingLevelFormatter.ConvertToString(pdf.GetHeadingLevels().SetLevels(i));
							
						head.GetNumber()[i - 1] = pdf.GetHeadingLevels().SetLevels(i).GetNumber();
					}

					// A pattern containing '%' is treated as a template in which %Number% is
					// replaced by the dotted label; a null pattern, or one without '%', uses the
					// bare label.
					if(head.LabelPattern != null && -1 != head.LabelPattern.IndexOf('%'))
						head.SetUserLabel(head.LabelPattern.Replace("%Number%", s));
					else
						head.SetUserLabel(s);
				}
			}
			else
			{
				// Headings that are not auto-sequenced keep their user-set label, which is passed
				// back through SetUserLabel.
				head.SetUserLabel(head.UserLabel);
			}
		}
		/// <summary>
		/// Path taken by Add: it requires a bound Pdf and section, appends the heading, makes sure
		/// its level has a HeadingLevelInfo, records the label prefix for its HeadingType, rejects
		/// level -1, then numbers it through AddToCollectionWithHeading.
		/// </summary>
		private void AddWithHeading(Paragraph paragraph)
		{
			Heading head = (Heading)paragraph;
			if(head.GetPdf() == null || head.GetSection() == null)
			{
				throw new ApplicationException("Heading is not bound to a document. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
			}
			head.GetSection();
			Pdf pdf = head.GetPdf();
			AddPrivate(head);
			// Creates the level's entry on first use, so that the later SetLevels(level) calls
			// here and in AddToCollectionWithHeading can dereference it.
			if(pdf.GetHeadingLevels().SetLevels(head.Level) == null)
			{
				pdf.GetHeadingLevels().SetLevels(head.Level, new HeadingLevelInfo());
			}
			// Only the five listed HeadingType values are accepted. The prefix is stored per
			// level, so a later heading of the same level with another type changes how that level
			// is formatted from then on.
			if(head.HeadingType == HeadingType.Arab)
			{
				pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.Arab);
			}
			else
				if(head.HeadingType == HeadingType.RomanUpper)
				{
					pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.RomanUpper);
				}
				else
					if(head.HeadingType == HeadingType.RomanLower)
					{
						pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.RomanLower);
					}
					else
						if(head.HeadingType == HeadingType.EnglishUpper)
						{
							pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.EnglishUpper);
						}
						else
							if(head.HeadingType == HeadingType.EnglishLower)
							{
								pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.EnglishLower);
							}
							else
							{
						throw new ApplicationException("Incorrect heading type. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
							}
			// Level -1 is rejected because numbering indexes the level counters and number entries
			// from 1 to Level.
			if(head.Level == -1)
			{
					throw new ApplicationException("Incorrect level heading!" + "Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));

			}
			AddToCollectionWithHeading(head);
				
		}

        /// <summary>
        /// Adds Heading to paragraphs collection after heading object by specified index
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="paragraph">Instance of Heading to be added</param>
        private void AddWithHeading(int index, Paragraph paragraph)
        {
            // Unlike appending, inserting mid-list must fit the heading into existing numbering:
            // it splices the heading after the previous heading, derives its number from that
            // heading's number and increments the numbers of the headings that follow.
            Heading head = (Heading)paragraph;
            if (head.GetPdf() == null || head.GetSection() == null)
            {
                throw new ApplicationException("Heading is not bound to a document. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
            }
            head.GetSection();
            Pdf pdf = head.GetPdf();
            Heading headPrev = null;
            String label = null;

            int level;

            // An empty collection takes index 0 through the plain append; every other case goes
            // through Insert, which throws for an index outside 0..Count.
            if (index == 0 && this.Count == 0)
            {
                AddPrivate(head);
            }
            else
            {
                Insert(index, head);
            }

            // The previous heading's old successor is captured here, before the splice below, so
            // renumbering starts at the heading that used to follow headPrev and not at the new
            // one.
            headPrev = head.GetPreviousHeading();
            Paragraph paraPrev = null;
            if(headPrev != null)
                paraPrev = headPrev.GetNextParagraph();

            #region Get Cover Label
            if (head.GetPreviousHeading() == null && pdf.GetCoverLabel() != null)
            {
                head.SetUserLabel(pdf.GetCoverLabel());
            }

            // With no previous heading, the new heading becomes the cover heading; if a cover
            // label already exists, ApplicationException is raised instead.
            if (head.GetPreviousHeading() == null)
            {
                if (pdf.GetCoverLabel() != null)
                    throw new ApplicationException("Couldn't add heading after cover heading. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
                else
                {
                    pdf.GetCoverLabel();
                    pdf.SetCoverHeading(head);
                }
            }
            else
            {
                // Links the new heading between the previous heading and its old successor, so the
                // chain stays unbroken.
                Paragraph paraNext = head.GetPreviousHeading().GetNextParagraph();

                head.GetPreviousHeading().SetNextParagraph(head);
                head.SetNextParagraph(paraNext);
            }
            #endregion

            #region Headings HeadingLevelInfo
			// Same per-level prefix selection as in the appending path.
			if(head.HeadingType == HeadingType.Arab)
			{
				pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.Arab);
			}
			else
				if(head.HeadingType == HeadingType.RomanUpper)
				{
					pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.RomanUpper);
				}
				else
					if(head.HeadingType == HeadingType.RomanLower)
					{
						pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.RomanLower);
					}
					else
						if(head.HeadingType == HeadingType.EnglishUpper)
						{
							pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.EnglishUpper);
						}
						else
							if(head.HeadingType == HeadingType.EnglishLower)
							{
								pdf.GetHeadingLevels().SetLevels(head.Level).SetLabelPrefix(HeadingType.EnglishLower);
							}
							else
							{
								throw new ApplicationException("Incorrect heading type. Paragraph ID - " + (paragraph.ID != null ? "ID - " + paragraph.ID : String.Empty));
							}

            pdf.GetHeadingLevels().SetLevels(head.Level).SetCurrentHeader(head);
            level = head.Level;
            #endregion

			// An explicit StartNumber resets the level counter and gives the heading a fresh
			// number that holds only that value at its level. The label is the plain decimal
			// number, not formatted by the level's prefix, and following headings are not
			// renumbered.
			if(head.StartNumber != -1)
			{
				pdf.GetHeadingLevels().SetLevels(level).SetNumber(head.StartNumber);
				head.SetNumber(new HeadingNumber());
				head.GetNumber().GoToLevel(head.Level);
                head.GetNumber()[head.Level - 1] = head.StartNumber;
				head.SetUserLabel(head.StartNumber.ToString());
			}
			else
                if(head.IsAutoSequence && head.StartNumber == -1)
                {
                    label = null;
                    // MaxLevel is the depth of the previous heading's number, or 0 when there is
                    // no previous heading, and it decides how the new number is derived.
                    int MaxLevel = 0;

                    if(headPrev != null)
                        MaxLevel = headPrev.GetNumber().GetMaxLevel();
                    // At the same depth the number keeps its length; otherwise it is sized one
                    // deeper than the previous heading's number.
                    if( MaxLevel == level)
                    {
                        head.GetNumber().GoToLevel(MaxLevel);
                    }
                    else
                    {
                        head.GetNumber().GoToLevel(MaxLevel + 1);
                    }

                    // Copies the previous heading's counters as a prefix; with no previous heading
                    // MaxLevel is 0 and nothing is copied.
                    for(int i = 0; i < MaxLevel; ++i)
                    {
                        head.GetNumber()[i] = headPrev.GetNumber()[i];
                    }

                    // Going exactly one level deeper starts the sub-sequence at 1; otherwise the
                    // copied counter is incremented. For example, after a previous number [2, 3],
                    // a level-3 heading becomes [2, 3, 1] and a level-2 heading becomes [2, 4].
                    if (MaxLevel == level - 1)
                    {
                        head.GetNumber()[level - 1] = 1;
                    }
                    else
                    {
                        head.GetNumber()[level - 1]  = head.GetNumber()[level - 1] + 1;
                        
                    }

                    // Writes each counter into the Pdf's level table before formatting it, so the
                    // shared table ends up holding this heading's number.
                    for(int i = 1; i <= head.Level; ++i)
                    {
                        if(i > 1)
                        {
                            label += '.';
                        }

                        pdf.GetHeadingLevels().SetLevels(i).SetNumber(head.GetNumber()[i - 1]);
						label += HeadingLevelFormatter.ConvertToString(pdf.GetHeadingLevels().SetLevels(i));
                    }
                    head.SetUserLabel(label);

                    label = String.Empty;
                    

                    // Walks the headings that followed the previous heading and shifts each one by
                    // one at the inserted level. For example, after inserting [2, 4], an old [2,
                    // 4] becomes [2, 5] and an old [2, 4, 1] becomes [2, 5, 1]. The walk stops at
                    // the first heading shallower than the inserted level.
                    for(; paraPrev != null; paraPrev = paraPrev.GetNextParagraph())
                    {
                        // Each paragraph reached this way is cast to Heading, so the chain must
                        // hold only headings.
                        Heading headingNext = (Heading)paraPrev;
                        label = String.Empty;
                        
                        if(headingNext.GetNumber().GetMaxLevel() < level)
                        {
                            return;
                        }
                        else
                        {
                            headingNext.GetNumber()[level - 1] = headingNext.GetNumber()[level - 1] + 1;
                        }
                        // The relabel covers levels 1 through the inserted heading's Level and
                        // updates the shared level table as it goes.
                        for(int i = 1; i <= head.Level; ++i)
                        {
                            if (i > 1)
                            {
                                label += '.';
                            }

                            pdf.GetHeadingLevels().SetLevels(i).SetNumber(headingNext.GetNumber()[i - 1]);
							label += HeadingLevelFormatter.ConvertToString(pdf.GetHeadingLevels().SetLevels(i));
						}
                        headingNext.SetUserLabel(label);
                    }
				}
				else
				{
                    // A heading that neither starts a number nor is auto-sequenced keeps its
                    // user-set label.
                    head.SetUserLabel(head.UserLabel);
				}
				
        }

        /// <summary>
        /// Marks the borders of the following Text's that have the same border and position as the given one for merging.
        /// </summary>
        /// <param name="level">Index of the first Text.</param>
        /// <returns>Index of the last merged Text.</returns>
        internal int AutoNumerate(int level)
        {
            // The parameter 'level' is a list index here. j starts at that index, so an
            // unmergeable position is returned unchanged and the caller advances by one.
            int j = level;
            //Decide whether to merge blocks or not
            if (level >= 0 && level < this.Count - 1 && 
                this[level] is Text && this[level + 1] is Text &&
                ((Text)this[level]).TextInfo.TextBorder != null && ((Text)this[level + 1]).TextInfo.TextBorder != null &&
                ((Text)this[level]).TextInfo.TextBorder.IsEqual(((Text)this[level + 1]).TextInfo.TextBorder))
            {
                int startIndex = level;
                Text paraCurrent = (Text)this[level], paraPrev;
                // Reference geometry of the first paragraph: on a wrapping Text, a negative
                // first-line indent moves the start left by that amount and widens the width by
                // the same amount, so hanging indents are compared by their outermost edge.
                float currentTextStartX = ((Paragraph)paraCurrent).GetLeftPosition() + (paraCurrent.FirstLineIndent < 0 && !paraCurrent.IsNoWrap() ? paraCurrent.FirstLineIndent : 0);
                float currentTextReductX = paraCurrent.GetColumnWidth() - (paraCurrent.FirstLineIndent < 0 && !paraCurrent.IsNoWrap() ? paraCurrent.FirstLineIndent : 0);
                // Extends the run while the next item is a Text whose border equals the current
                // one and whose start and width are within 2 units of the first paragraph's; for
                // example, starts of 50 and 51.5 match, but 50 and 53 do not.
                for (; startIndex < this.Count - 1; ++startIndex)
                {
                    if (!(this[startIndex + 1] is Text) || ((Text)this[startIndex + 1]).TextInfo.TextBorder == null || !((Text)this[startIndex]).TextInfo.TextBorder.IsEqual(((Text)this[startIndex + 1]).TextInfo.TextBorder))
                        break;

                    paraPrev = (Text)this[startIndex + 1];
                    float prevTextStartX = ((Paragraph)paraPrev).GetLeftPosition() + (paraPrev.FirstLineIndent < 0 && !paraPrev.IsNoWrap() ? paraPrev.FirstLineIndent : 0);
                    float prevTextReductX = paraPrev.GetColumnWidth() - (paraPrev.FirstLineIndent < 0 && !paraPrev.IsNoWrap() ? paraPrev.FirstLineIndent : 0);
                    
                    if (!(currentTextStartX - prevTextStartX >= -2 && currentTextStartX - prevTextStartX <= 2 
                        && currentTextReductX - prevTextReductX >= -2 && currentTextReductX - prevTextReductX <= 2))
                        break;
                }

                j = startIndex;
                // Only runs of at least two Texts are marked: the first as head, the following
                // ones as middle, then the last is overwritten as end. A run over indices 3..5
                // gives head, middle, end.
                if (j > level)
                {
                    paraCurrent.TextInfo.TextBorder.SetMergeType(BordersMerge.BorderHead);
                    for (int i = level + 1; i <= j; ++i)
                    {
                        ((Text)this[i]).TextInfo.TextBorder.SetMergeType(BordersMerge.BorderMiddle);
                    }
                    ((Text)this[j]).TextInfo.TextBorder.SetMergeType(BordersMerge.BorderEnd);
                }
            }
            // Returns the last index of the run, or the start index when nothing was merged.
            return j;
        }

        /// <summary>
        /// Marks the borders of all adjacent Text's with the same borders for merging.
        /// </summary>
        internal void AutoNumerate()
        {
            // The step sets i to the end of the run just handled and then moves one past it, so
            // each Text belongs to at most one run; the loop stops before the last item because a
            // run needs a successor.
            for (int i = 0; i >= 0 && i < Count - 1 ; i = AutoNumerate(i), i++)
            {
            }
        }

        /// <summary>
        /// Counts paragraphs and places them to dictionary.
        /// </summary>
        /// <param name="paraNumberer">Actually dictionary containing counted paragraphs.</param>
        internal void NumberParagraphs(Hashtable paraNumberer) 
        {
            // Registers every reachable object that has an ID: the paragraph itself, then,
            // depending on its type, its segments, its inline paragraphs and the shapes of inline
            // or standalone graphs. Tables fill the table themselves and floating boxes recurse
            // into their own paragraphs. The first object registered under an ID is kept and later
            // duplicates are skipped.
            foreach(Paragraph paragraph in this)
            {
                if(paragraph.ID != null)
                {
                    if (!paraNumberer.Contains(paragraph.ID))
                        paraNumberer.Add(paragraph.ID, paragraph);
                }
                
                // Type checks run in the order Text, Graph, Heading, Table, FloatingBox, and a
                // paragraph is handled only by the first one that matches.
                if(paragraph is Text)
                {
                    Text t = paragraph as Text;
                    
                    foreach(Segment seg in t.Segments)
                    {
                        if(seg.InlineParagraph != null)
                        {
                            if(seg.InlineParagraph.ID != null)
                            {
                                if (!paraNumberer.Contains(seg.InlineParagraph.ID))
                                    paraNumberer.Add(seg.InlineParagraph.ID, seg.InlineParagraph);
                            }

                            if(seg.InlineParagraph is Graph)
                            {
                                Graph graph = seg.InlineParagraph as Graph;

                                foreach (Shape shp in graph.Shapes)
                                {
                                    if (shp.ID != null)
                                    {
                                        if (!paraNumberer.Contains(shp.ID))
                                            paraNumberer.Add(shp.ID, shp);
                                    }
                                }
                            }
                        }
                        
                        if(seg.ID != null)
                        {
                            if (!paraNumberer.Contains(seg.ID))
                                paraNumberer.Add(seg.ID, seg);
                        }
                    }
                }
                else
                {
                    if(paragraph is Graph)
                    {
                        Graph g = paragraph as Graph;
                        foreach(Shape shp in g.Shapes)
                        {
                            if(shp.ID != null)
                            {
                                if (!paraNumberer.Contains(shp.ID))
                                    paraNumberer.Add(shp.ID, shp);
                            }
                        }
                    }
                    else
                    {
                        if(paragraph is Heading)
                        {
                            Heading heading = paragraph as Heading;
                            foreach(Segment seg in heading.Segments)
                            {
                                if(seg.ID != null)
                                {
                                    if (!paraNumberer.Contains(seg.ID))
                                        paraNumberer.Add(seg.ID, seg);
                                }
                            }
                        }
                        else
                        {
                            if(paragraph is Table)
                            {
                                Table t = paragraph as Table;
                                t.SetParaRef(paraNumberer);
                            }
                            else
                            {
                                if(paragraph is FloatingBox)
                                {
                                    FloatingBox fb = paragraph as FloatingBox;
                                    fb.Paragraphs.NumberParagraphs(paraNumberer);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets object by it's identifier
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <returns>Object with given identifier if exist, otherwise - null</returns>
        internal Object GetByID(string id)
        {
            // A null id finds nothing.
            if (id == null)
                return null;

            Object ret = null;
            if(this.Count > 0)
            {
                // Searches in the same order as NumberParagraphs but uses String.CompareTo, a
                // case-sensitive comparison under the current culture, unlike the fixed culture
                // used by the string indexer.
                foreach(Paragraph paragraph in this)
                {
                    if(paragraph.ID != null && paragraph.ID.CompareTo(id) == 0)
                    {
                        ret = paragraph;
                        break;
                    }
                    else
                    {
                        if(paragraph is Text)
                        {
                            Text t = paragraph as Text;
                            
                            foreach(Segment seg in t.Segments)
                            {
                                if(seg.InlineParagraph != null)
                                {
                                    if(seg.InlineParagraph.ID != null)
                                    {
                                        if(seg.InlineParagraph.ID.CompareTo(id) == 0)
                                        {
                                            ret = seg.InlineParagraph;
                                            break;
                                        }
                                    }

                                    if(seg.InlineParagraph is Graph)
                                    {
                                        Graph graph = seg.InlineParagraph as Graph;
                                        foreach (Shape shp in graph.Shapes)
                                        {
                                            if (shp.ID != null)
                                            {
                                                if (shp.ID.CompareTo(id) == 0)
                                                {
                                                    ret = shp;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if(seg.ID != null)
                                {
                                    if(seg.ID.CompareTo(id) == 0)
                                    {
                                        ret = seg;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                              if(paragraph is Graph)
                            {
                                Graph g = paragraph as Graph;
                                foreach(Shape shp in g.Shapes)
                                {
                                    if(shp.ID != null)
                                    {
                                        if(shp.ID.CompareTo(id) == 0)
                                        {
                                            ret = shp;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if(paragraph is Heading)
                                {
                                    Heading heading = paragraph as Heading;
                                    foreach(Segment seg in heading.Segments)
                                    {
                                        if(seg.ID != null)
                                        {
                                            if(seg.ID.CompareTo(id) == 0)
                                            {
                                                    ret = seg;
                                                    break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if(paragraph is Table)
                                    {
                                        Table t = paragraph as Table;
                                        // Tables and floating boxes search their own content; a
                                        // null result moves the search on to the next paragraph.
                                        ret = t.GetByID(id);
                                        if (ret != null)
                                            break;
                                    }
                                    else
                                    {
                                        if(paragraph is FloatingBox)
                                        {
                                            FloatingBox fb = paragraph as FloatingBox;
                                            ret = fb.Paragraphs.GetByID(id);
                                            if(ret != null)
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Breaks inside the nested loops leave only the innermost loop; this check
                    // ends the search at the first paragraph that produced a match.
                    if(ret != null)
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Links each paragraph to the next one in the collection.
        /// </summary>
        internal void Rejoin()
        {
            // The flag makes linking a one-time operation for each collection.
            if (this.blocksMerged)
                return;

            // With fewer than two paragraphs there is nothing to link; the flag stays false, so a
            // later call can still link.
            if (this.Count < 2)
                return;

            Paragraph last = null;
            // Each paragraph's NextParagraph is set to its list successor; the link of the last
            // paragraph is left as it was.
            for (int i = 0; i < this.Count; ++i)
            {
                Paragraph p = this[i];
                if (last != null)
                {
                    last.NextParagraph = p;
                }
                last = p;
            }

            this.blocksMerged = true;
        }

        #endregion Methods
    }
}
