/*
 * Holds the formatting for a run of text, such as font, size, spacing, colors and line
 * decorations. Most values live in a sparse Hashtable, which gains an entry only when a setter
 * receives something other than that property's built-in default. Most public setters store the
 * value, raise a matching is...Set flag, and then push the same value down. It goes to the
 * segments of the owning Text and, when an owner Table is attached, to the rows, cells, paragraphs
 * and nested tables that the row and cell indexes select. Those pushes go through the same setters
 * on the child TextInfo objects, so one assignment can cascade through several levels of nesting.
 * Clone and CloneWithOwner build copies through these setters, and IsSameFormat compares two
 * instances field by field to decide whether they format text the same way.
 */
using System;
using System.Collections;
using DraneZo.Generator;


namespace DraneZo.Generator
{
	/// <summary>
	/// The TextInfo class is used to store information about
	/// the text. You can specify different attributes such as
	/// FontName, FontSize, Alignment, BackgroundColor and so on.	
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class TextInfo
	{
		#region member variable
		/// <summary>
		/// Each flag is set to true by its setter, even when the assigned value equals the default
		/// and so leaves no entry in properties; the flag is then the only trace that an assignment
		/// happened. FontName is the exception: its flag is raised only when a non-default name is
		/// assigned. This class only writes these flags.
		/// </summary>
		internal bool isFontNameSet;
		internal bool isFontEncodingSet;
		internal bool isUnicodeSet;
		internal bool isFontEmbeddedSet;
		internal bool isFontSizeSet;
		internal bool isStrokeWidthSet;
		internal bool isTrueTypeFontBoldSet;
		internal bool isTrueTypeFontItalicSet;
		internal bool isFontAfmFileSet;
		internal bool isFontPfmFileSet;
		internal bool isFontOutlineFileSet;
		internal bool isFontEncodingFileSet;
		internal bool isBaselineSet;
		internal bool isAlignmentSet;
		internal bool isUnderlineOffsetSet;
		internal bool isOverlineSet;
		internal bool isOverlineOffsetSet;
		internal bool isStrikeOutSet;
		internal bool isCharSpaceSet;
		internal bool isWordSpaceSet;
		internal bool isRenderingModeSet;
		internal bool isColorSet;
		internal bool isStrokeColorSet;
		internal bool isBackgroundColorSet;
		internal bool isLineSpacingSet;
		internal bool isTruetypeFontFileNameSet;
		internal bool isTextBorderSet;
		internal bool isRightToLeftSet;
		internal bool isRomanSet;
		internal bool isCapRomanSet;
		/// <summary>
		/// Sparse store for most property values. It is created lazily by the first setter that
		/// receives a non-default value, and while it is null every getter falls back to its
		/// default. Keys come from act.hvq with one key per property, and values are boxed, so each
		/// getter casts back to the type its setter put in. Once a key exists it is overwritten
		/// rather than removed, even when the default is assigned later.
		/// </summary>
		internal Hashtable properties;
        /// <summary>
        /// Starts at FontKinds.DefaultKind for every new instance and changes only through
        /// SetFontKind. It is not propagated and not copied by Clone.
        /// </summary>
        private System.String fontKind = FontKinds.DefaultKind; 
        /// <summary>
        /// Starts at TextKinds.DefaultKind and changes only through SetTextKind. Like fontKind, it
        /// is neither propagated to children nor copied by Clone.
        /// </summary>
        private System.String textKind = TextKinds.DefaultKind; 
        /// <summary>
        /// Starts at the djp value cast from 3 and changes only through SetTextMode. It lives
        /// outside properties and is not carried into clones.
        /// </summary>
        private djp textMode = (djp)3;
    
        /// <summary>
        /// The value -1 means no row or no cell. The setters use this pair to pick how far into the
        /// owner table a change reaches: both -1 means the whole table, a row index with cell -1
        /// means every cell of the matching rows, and both set means one cell. A cell index with
        /// row -1 matches none of the three branches, so the table is left untouched.
        /// </summary>
        System.Int32 rowIndex = -0x00000001, 
            cellIndex = -0x00000001; 
    
        /// <summary>
        /// Kept as a plain field rather than in properties, so Alignment has no default
        /// suppression, and Clone copies it with a plain assignment.
        /// </summary>
        AlignmentType alignment; 
        /// <summary>
        /// customColor1 and customColor2 only have trivial accessors and are not copied by Clone.
        /// backgroundColor backs BackgroundColor and, unlike Color, is not stored in properties, so
        /// a fresh instance reports it as null.
        /// </summary>
        Color customColor1, customColor2, backgroundColor;
        /// <summary>
        /// ownerText is the Text whose Segments receive each propagated value. Clone leaves it null
        /// on the copy, and only CloneWithOwner carries it over.
        /// </summary>
        internal Text ownerText, relatedText;
        /// <summary>
        /// When non-null, setters push changes into this table's contents, filtered by rowIndex and
        /// cellIndex. When null, the table branches of every setter are skipped.
        /// </summary>
        private Table ownerTable = null;
        #endregion
		#region property
		/// <summary>
		/// Gets/sets the font name.
        /// </summary>
		public System.String FontName
		{
			// Returns the stored name when an entry exists; otherwise it returns the string from
			// act.hvq(1641018108), which is also the value the setter treats as the default.
			get 
			{
                // Both tests are needed because properties stays null until some setter stores a
                // non-default value, and ContainsKey on null would throw.
                if (properties != null && 
                    properties.ContainsKey(act.hvq(1640737299)))
                    return (System.String)properties[act.hvq(1640737299)];
				// The default is rebuilt by act.hvq on each call rather than cached in a field.
				return act.hvq(1641018108);
			}
			// Stores the name, then cascades it to the owner text's segments and, depending on the
			// indexes, into the owner table.
			set 
			{
                // String != compares by content. Assigning the default name when no entry exists
                // stores nothing and does not create the table. If an earlier non-default
                // assignment left an entry, that entry is overwritten with the default so the
                // getter returns it again.
                if (act.hvq(1641018108) != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    // Overwrite-or-add keeps exactly one entry per key; Hashtable.Add alone would
                    // throw on a second assignment of the same key.
                    if (properties.ContainsKey(act.hvq(1640737299)))
                        properties[act.hvq(1640737299)] = value;
                    else
                        properties.Add(act.hvq(1640737299), value);
                    // Unlike most setters in this class, FontName raises its flag only here, in
                    // the non-default branch.
                    isFontNameSet = true;
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737299)))
                        properties[act.hvq(1640737299)] = value;
				// Propagation runs whether or not anything was stored. Each segment's TextInfo
				// receives the name through this same setter, so that segment stores it and, if it
				// has owners of its own, propagates again.
				if (ownerText != null)
				{
					// The owner's Segments may be null; then the segment step is skipped and only
					// the table branches below can apply.
					if (ownerText.Segments != null)
					{
						// The loop variable stays constant while the assignment runs, but a
						// segment's setter may cascade into other structures it owns.
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.FontName = value;
					}
				}
				// Whole-table case, with both indexes at -1. For example, a table with 2 rows of 3
				// cells gets 2 row defaults and 6 cell defaults updated, plus every Text, Heading
				// and nested Table paragraph inside those 6 cells.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					// Rows are walked in the order Rows enumerates them; the row-level default is
					// changed only in this whole-table case.
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.FontName = value;
						// Setting the cell default first means content added to the cell later can
						// start from the new name, while the loop below updates what is already
						// there.
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.FontName = value;
							// Paragraphs that are neither Text, Heading nor Table are skipped.
							foreach (Paragraph para in cell.Paragraphs)
							{
								// Heading paragraphs go through the same Text cast. The
								// paragraph's own TextInfo is set first and then each of its
								// segments, so the paragraph and its pieces end up with the same
								// name.
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.FontName = value;
									// The paragraph's Segments are enumerated directly.
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.FontName = value;
									}
								}
								else
								{
									// A nested Table only has its DefaultCellTextInfo set. Its own
									// rows and cells change only through that TextInfo's setter,
									// and only if that TextInfo has an owner table and indexes of
									// its own.
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.FontName = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case, with rowIndex set and cellIndex at -1. Every cell of a
					// matching row gets its default and paragraphs updated, but the row's own
					// DefaultCellTextInfo is left as it was.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							// A row matches when its adqe equals rowIndex, not by its position in
							// Rows. Every row with that adqe value is updated, so two rows sharing
							// a value would both change.
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									// Cell defaults are updated in this case too, mirroring the
									// whole-table branch except for the row default.
									cell.DefaultCellTextInfo.FontName = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.FontName = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.FontName = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.FontName = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case, with both indexes set. Only the paragraphs of the
						// chosen cell are updated; neither the cell's DefaultCellTextInfo nor the
						// row default is touched.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								// Rows are matched by adqe in the same way as in the single-row
								// branch.
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										// The cell is chosen by the position that
										// row.Cells.IndexOf reports. With cellIndex 1, only the
										// cell for which IndexOf returns 1 in each matching row is
										// changed.
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											// Text, Heading and nested Table paragraphs are
											// handled the same way as in the broader cases.
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.FontName = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.FontName = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.FontName = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Returns the current font kind; it starts as FontKinds.DefaultKind.
        /// </summary>
        internal System.String GetFontKind()
        { 
            return fontKind; 
        }
        /// <summary>
        /// Accepts any string, including null or one outside FontKinds, with no check and no
        /// propagation.
        /// </summary>
        internal void SetFontKind(System.String 
            value) 
        { 
            fontKind = value; 
        }
        /// <summary>
        /// Returns the current text kind; it starts as TextKinds.DefaultKind.
        /// </summary>
        internal System.String GetTextKind()
        { 
            return textKind; 
        }
        /// <summary>
        /// Stores the text kind directly, without validation, flag or propagation.
        /// </summary>
        internal void SetTextKind(System.String 
            value) 
        { 
            textKind = value; 
        }
		/// <summary>
		/// Gets/sets the encoding of the font; e.g. cp-1252, UTF-8 and so on.
		/// </summary>
		public System.String FontEncoding
		{
			// Returns the stored encoding, or the string from act.hvq(1640816224) when properties
			// is null or has no entry.
			get 
			{
				if (properties != null &&
                    properties.ContainsKey(act.hvq(1640737532)))
					return (System.String)properties[act.hvq(1640737532)];
				// This default is also the value the setter compares against to decide whether to
				// store.
				return act.hvq(1640816224);
			}
			set 
			{
                // Unlike FontName, the flag is raised before the comparison. Assigning the default
                // therefore still marks the encoding as set, while properties stays untouched on a
                // fresh instance.
                isFontEncodingSet = true;
                // Strings compare by content. Only a different encoding creates or updates an
                // entry, while the default only overwrites an entry that already exists.
                if (act.hvq(1640816224) != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    // Overwrite-or-add, so repeated assignments never throw on a duplicate key.
                    if (properties.ContainsKey(act.hvq(1640737532)))
                        properties[act.hvq(1640737532)] = value;
                    else
                        properties.Add(act.hvq(1640737532), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737532)))
                        properties[act.hvq(1640737532)] = value;
				// The encoding is pushed to each owner segment through this setter, and each
				// segment repeats the cascade from its own owners.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.FontEncoding = value;
					}
				}
				// Whole-table case, with both indexes at -1: row defaults, cell defaults, the
				// paragraphs in every cell, and nested table defaults all take the new encoding.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						// Row defaults change only in this case, never in the row- or cell-scoped
						// branches below.
						row.DefaultCellTextInfo.FontEncoding = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.FontEncoding = value;
							foreach (Paragraph para in cell.Paragraphs)
							{								
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.FontEncoding = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.FontEncoding = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.FontEncoding = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: rows whose adqe equals rowIndex have every cell default and
					// cell paragraph updated.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									// The cell default is updated here, unlike in the single-cell
									// branch.
									cell.DefaultCellTextInfo.FontEncoding = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.FontEncoding = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.FontEncoding = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.FontEncoding = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only paragraphs of the cell at position cellIndex in
						// the matching rows receive the encoding.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										// The position comes from IndexOf on the row's Cells, so
										// cellIndex 0 selects the cell reported at position 0.
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.FontEncoding = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.FontEncoding = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.FontEncoding = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
        /// Gets/sets a value indicating whether to use Unicode encoding to encode the PDF text string.
		/// </summary>
		public bool IsUnicode
		{
			// Defaults to false. A null table, a missing key, or a stored false all read as false,
			// and a stored entry is unboxed with a cast.
			get 
			{
				return (properties != null && 
                    properties.ContainsKey(act.hvq(1640737522)) &&
                    (System.Boolean)properties[act.hvq(1640737522)]);
			}
			set 
			{
                // The flag is set on every assignment, including false on a fresh instance, which
                // stores nothing.
                isUnicodeSet = true;
                // Only true creates an entry. False is written only over an existing entry; for
                // example, true then false leaves the key holding false, so the getter returns
                // false either way.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    // Overwrite-or-add keeps a single boxed Boolean under this key.
                    if (properties.ContainsKey(act.hvq(1640737522)))
                        properties[act.hvq(1640737522)] = value;
                    else
                        properties.Add(act.hvq(1640737522), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737522)))
                        properties[act.hvq(1640737522)] = value;
				// The setting cascades to the owner's segments through this same setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsUnicode = value;
					}
				}
				// Whole-table case: row defaults, cell defaults, paragraph infos with their
				// segments, and nested table defaults all receive the flag.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsUnicode = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsUnicode = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsUnicode = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsUnicode = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsUnicode = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of rows whose adqe equals rowIndex are updated, and
					// the row default is not.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsUnicode = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsUnicode = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsUnicode = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsUnicode = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only paragraphs of the selected cell change; the cell
						// default is left alone.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsUnicode = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsUnicode = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsUnicode = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets a value indicating whether the font is embedded or not.
		/// </summary>
		public bool IsFontEmbedded
		{
			get 
			{
				// Defaults to false. Only a stored true makes the getter return true.
				return (properties != null && 
                    properties.ContainsKey(act.hvq(1640737474)) &&
					(System.Boolean)properties[act.hvq(1640737474)]);
			}
			set 
			{				
				// The flag records the assignment even when false leaves properties null.
				isFontEmbeddedSet = true;
                // True is stored; false only replaces an existing entry, which keeps a
                // never-embedded instance free of any entry for this key.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640737474)))
                        properties[act.hvq(1640737474)] = value;
                    else
                        properties.Add(act.hvq(1640737474), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737474)))
                        properties[act.hvq(1640737474)] = value;
				// Embedding choice is pushed to every segment of the owner text, each of which
				// cascades again.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsFontEmbedded = value;
					}
				}
				// Whole-table case: every row default, cell default, paragraph and nested table
				// default takes the same embedding choice.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsFontEmbedded = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsFontEmbedded = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsFontEmbedded = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsFontEmbedded = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsFontEmbedded = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case, matching rows by adqe. Cell defaults and cell paragraphs
					// change, and the row default does not.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsFontEmbedded = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsFontEmbedded = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsFontEmbedded = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsFontEmbedded = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only paragraphs in the cell at position cellIndex are
						// updated.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsFontEmbedded = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsFontEmbedded = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsFontEmbedded = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the font size.
		/// </summary>
		public float FontSize
		{
			get 
			{
				// A stored size is unboxed as float. The entry always holds a float, because only
				// this setter writes the key.
				if (properties != null && properties.ContainsKey(act.hvq(1640737450)))
					return (float)properties[act.hvq(1640737450)];
				// Default size returned when no entry exists; the setter uses the same literal to
				// decide whether to store.
				return 12.001F;
			}
			set 
			{
                // The flag is set before the comparison, so assigning 12.001F still counts as an
                // assignment.
                isFontSizeSet = true;
                // This is an exact float comparison. Setting 14 creates the entry, and setting 12
                // also stores because 12 differs from 12.001F. Setting 12.001F on a fresh instance
                // stores nothing, and the getter keeps reporting 12.001F.
                if (12.001F != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640737450)))
                        properties[act.hvq(1640737450)] = value;
                    else
                        properties.Add(act.hvq(1640737450), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737450)))
                        properties[act.hvq(1640737450)] = value;
				// The size reaches each owner segment through this setter, which repeats storage
				// and propagation there.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.FontSize = value;
					}
				}
				// Whole-table case: every row and cell default, every Text or Heading paragraph
				// with its segments, and every nested table default gets the size.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.FontSize = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.FontSize = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.FontSize = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.FontSize = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.FontSize = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of rows whose adqe equals rowIndex get the new size
					// in their defaults and paragraphs.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.FontSize = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.FontSize = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.FontSize = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.FontSize = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only paragraphs of the cell at position cellIndex are
						// resized; the cell default keeps its size.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.FontSize = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.FontSize = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.FontSize = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the width of the stroke.
		/// </summary>
		public float StrokeWidth
		{
			get 
			{
				if (properties != null && 
                    properties.ContainsKey(act.hvq(1640737463)))
					return (float)properties[act.hvq(1640737463)];
				// With no entry, the width comes from btb.sff.
				return btb.sff;
			}
			set 
			{
                // The flag is raised on every assignment, including ones that store nothing.
                isStrokeWidthSet = true;
                // Only exactly 12.001F skips creating an entry; any other width is stored, and a
                // 12.001F assignment only overwrites an existing entry.
                if (12.001F != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640737463)))
                        properties[act.hvq(1640737463)] = value;
                    else
                        properties.Add(act.hvq(1640737463), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737463)))
                        properties[act.hvq(1640737463)] = value;
				// The width cascades to the owner's segments through this same setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.StrokeWidth = value;
					}
				}
				// Whole-table case: row defaults, cell defaults, paragraph infos and segments, and
				// nested table defaults receive the width.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.StrokeWidth = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.StrokeWidth = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.StrokeWidth = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.StrokeWidth = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.StrokeWidth = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: matching rows by adqe; cell defaults and their paragraphs
					// are updated.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.StrokeWidth = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.StrokeWidth = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.StrokeWidth = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.StrokeWidth = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: paragraphs of the selected cell only.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.StrokeWidth = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.StrokeWidth = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.StrokeWidth = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets/sets a value indicating whether the font has a bold style or not.
        /// </summary>
		public bool IsTrueTypeFontBold
		{
			get 
			{
				// Defaults to false. The entry is present only after a true assignment, or after a
				// later false overwrote it.
				return (properties != null && 
                    properties.ContainsKey(act.hvq(1640737409)) &&
					(System.Boolean)properties[act.hvq(1640737409)]);
			}
			set 
			{				
				// Set unconditionally before the storage decision.
				isTrueTypeFontBoldSet = true;
                // True creates the entry; false only updates an existing one, so clearing bold on
                // a fresh instance allocates nothing.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640737409)))
                        properties[act.hvq(1640737409)] = value;
                    else
                        properties.Add(act.hvq(1640737409), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640737409)))
                        properties[act.hvq(1640737409)] = value;
				// Bold reaches the owner's segments through this setter, which cascades from each
				// segment's own owners.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsTrueTypeFontBold = value;
					}
				}
				// Whole-table case: all defaults, paragraphs, segments and nested table defaults
				// take the bold setting.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsTrueTypeFontBold = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsTrueTypeFontBold = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsTrueTypeFontBold = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsTrueTypeFontBold = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsTrueTypeFontBold = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case, keyed by adqe: cell defaults and cell paragraphs only.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsTrueTypeFontBold = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsTrueTypeFontBold = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsTrueTypeFontBold = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsTrueTypeFontBold = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the paragraphs of the cell at position cellIndex.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsTrueTypeFontBold = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsTrueTypeFontBold = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsTrueTypeFontBold = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets a value indicating whether the font has an italic style or not.
		/// </summary>
		public bool IsTrueTypeFontItalic
		{
			get 
			{
				// Defaults to false, the same pattern as the bold flag but with its own key.
				return (properties != null && 
                    properties.ContainsKey(act.hvq(1640732012)) &&
					(System.Boolean)properties[act.hvq(1640732012)]);
			}
			set 
			{				
				// Recorded before storage, so even a no-op false assignment is visible through the
				// flag.
				isTrueTypeFontItalicSet = true;
                // Only true is stored on an empty table; false overwrites an earlier true if one
                // exists.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640732012)))
                        properties[act.hvq(1640732012)] = value;
                    else
                        properties.Add(act.hvq(1640732012), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640732012)))
                        properties[act.hvq(1640732012)] = value;
				// Italic is copied down to every owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsTrueTypeFontItalic = value;
					}
				}
				// Whole-table case: every default and paragraph in the table, including nested
				// table defaults.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsTrueTypeFontItalic = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsTrueTypeFontItalic = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsTrueTypeFontItalic = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsTrueTypeFontItalic = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsTrueTypeFontItalic = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of rows whose adqe equals rowIndex; row defaults stay
					// unchanged.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsTrueTypeFontItalic = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsTrueTypeFontItalic = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsTrueTypeFontItalic = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsTrueTypeFontItalic = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: paragraphs of the selected cell only; the cell default
						// is not touched.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsTrueTypeFontItalic = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsTrueTypeFontItalic = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsTrueTypeFontItalic = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the font Adobe Font Metrics name.
		/// </summary>
		public System.String FontAfmFile
		{
			get 
			{
				// Returns the stored metrics file string when present.
				if (properties != null && properties.ContainsKey(act.hvq(1640732021)))
					return (System.String)properties[act.hvq(1640732021)];
				// With no entry the result is null, which is also the value the setter declines to
				// store.
				return null;
			}
			set 
			{				
				// The flag is set even when null is assigned.
				isFontAfmFileSet = true;
                // The cast makes this a string comparison, so only null skips creating the entry.
                // Null still overwrites an existing entry, and the getter returns null in both
                // cases.
                if ((System.String)null != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640732021)))
                        properties[act.hvq(1640732021)] = value;
                    else
                        properties.Add(act.hvq(1640732021), value);
                }
                else
                    if (properties != null && properties.ContainsKey(act.hvq(1640732021)))
                        properties[act.hvq(1640732021)] = value;
				// The same path, or null, is pushed into every owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.FontAfmFile = value;
					}
				}				
				// Whole-table case: every row and cell default, every paragraph and segment, and
				// every nested table default takes the path.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.FontAfmFile = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.FontAfmFile = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.FontAfmFile = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.FontAfmFile = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.FontAfmFile = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of adqe-matching rows take the path in their defaults
					// and paragraphs.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.FontAfmFile = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.FontAfmFile = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.FontAfmFile = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.FontAfmFile = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the paragraphs of the cell at position cellIndex.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.FontAfmFile = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.FontAfmFile = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.FontAfmFile = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the path to Windows font metrics file (.pfm).
		/// </summary>
		public System.String FontPfmFile
		{
			get 
			{
				// Returns the stored path or, with no entry, null.
				if (properties != null && properties.ContainsKey(act.hvq(1640731979)))
					return (System.String)properties[act.hvq(1640731979)];
				return null;
			}
			set 
			{
                // Raised for every assignment, null included.
                isFontPfmFileSet = true;
                // A non-null path is stored. Null is stored only over an existing entry, which
                // lets a caller clear a path that was set earlier.
                if ((System.String)null != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640731979)))
                        properties[act.hvq(1640731979)] = value;
                    else
                        properties.Add(act.hvq(1640731979), value);
                }
                else
                    if (properties != null && properties.ContainsKey(act.hvq(1640731979)))
                    properties[act.hvq(1640731979)] = value;
				// The path is copied into each owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.FontPfmFile = value;
					}
				}				
				// Whole-table case: all row defaults, cell defaults, paragraphs and nested table
				// defaults get the path.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.FontPfmFile = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.FontPfmFile = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.FontPfmFile = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.FontPfmFile = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.FontPfmFile = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: rows matched by adqe; the row default is skipped.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.FontPfmFile = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.FontPfmFile = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.FontPfmFile = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.FontPfmFile = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the paragraphs of the selected cell.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.FontPfmFile = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.FontPfmFile = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.FontPfmFile = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Gets/sets the font outline file.
        /// </summary>
        public System.String FontOutlineFile
        {
            get
            {
                // Null is both the missing-entry result and the value the setter does not store.
                if (properties != null && properties.ContainsKey(act.hvq(1640731993)))
                    return (System.String)properties[act.hvq(1640731993)];
                return null;
            }
            set
            {
                // Flag first, then the storage decision.
                isFontOutlineFileSet = true;
                // Non-null paths are stored or replaced; null only overwrites, so properties is
                // never allocated just to hold null.
                if ((System.String)null != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640731993)))
                        properties[act.hvq(1640731993)] = value;
                    else
                        properties.Add(act.hvq(1640731993), value);
                }
                else
                    if (properties != null && properties.ContainsKey(act.hvq(1640731993)))
                    properties[act.hvq(1640731993)] = value;
                // The outline path reaches every owner segment through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.FontOutlineFile = value;
                    }
                }
                // Whole-table case: every default, paragraph and nested table default in the table
                // takes the outline path.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.FontOutlineFile = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.FontOutlineFile = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.FontOutlineFile = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.FontOutlineFile = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.FontOutlineFile = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cell defaults and paragraphs of adqe-matching rows.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.FontOutlineFile = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.FontOutlineFile = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.FontOutlineFile = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.FontOutlineFile = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: the chosen cell's paragraphs only.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.FontOutlineFile = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.FontOutlineFile = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.FontOutlineFile = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the font encoding file.
        /// </summary>
        public System.String FontEncodingFile
        {
            get
            {
                // Returns the stored encoding file path, or null when properties is null or lacks
                // the key.
                if (properties != null && 
                    properties.ContainsKey(act.hvq(1640731947)))
                    return (System.String)properties[act.hvq(1640731947)];
                return null;
            }
            set
            {
                // The flag is set regardless of whether anything gets stored.
                isFontEncodingFileSet = true;
                // Same null rule as the other file paths: only non-null creates an entry.
                if ((System.String)null != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640731947)))
                        properties[act.hvq(1640731947)] = value;
                    else
                        properties.Add(act.hvq(1640731947), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640731947)))
                        properties[act.hvq(1640731947)] = value;
                // Each owner segment gets the path through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.FontEncodingFile = value;
                    }
                }
                // Whole-table case: rows, cells, paragraphs, segments and nested table defaults
                // all take the path.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.FontEncodingFile = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.FontEncodingFile = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.FontEncodingFile = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.FontEncodingFile = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.FontEncodingFile = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: matching rows by adqe, updating cell defaults and
                    // paragraphs.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.FontEncodingFile = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.FontEncodingFile = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.FontEncodingFile = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.FontEncodingFile = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: paragraphs of the cell at position cellIndex only.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.FontEncodingFile = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.FontEncodingFile = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.FontEncodingFile = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the font appears on a baseline.
        /// </summary>
        public bool IsBaseline
        {
            get
            {
                // Inverted default: a null table or a missing key reads as true, so a fresh
                // instance reports true. Only a stored false makes this return false.
                return (properties == null || 
                    !properties.ContainsKey(act.hvq(1640731956)) ||
                    (System.Boolean)properties[act.hvq(1640731956)]);
            }
            set
            {
                // The flag is raised on every assignment, including a true that stores nothing.
                isBaselineSet = true;
                // The reverse of the other Boolean setters: false is the value that creates an
                // entry, and true only overwrites one. Example: false then true leaves the key
                // holding true, matching the default.
                if (!value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    // Overwrite-or-add, so repeated false assignments keep a single entry.
                    if (properties.ContainsKey(act.hvq(1640731956)))
                        properties[act.hvq(1640731956)] = value;
                    else
                        properties.Add(act.hvq(1640731956), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640731956)))
                        properties[act.hvq(1640731956)] = value;
                // The baseline setting cascades into every owner segment through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.IsBaseline = value;
                    }
                }
                // Whole-table case: all row and cell defaults, paragraphs with their segments, and
                // nested table defaults take the setting.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.IsBaseline = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.IsBaseline = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.IsBaseline = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.IsBaseline = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.IsBaseline = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cells of rows whose adqe equals rowIndex update their
                    // defaults and paragraphs.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.IsBaseline = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.IsBaseline = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.IsBaseline = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.IsBaseline = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case, laid out differently from the other setters: the
                        // paragraph loop wraps the position test.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        // Every paragraph of every cell in the matching rows is
                                        // visited, but only those in the selected cell pass the
                                        // test below.
                                        foreach (Paragraph para in cell.Paragraphs)
                                        {
                                            // The test does not depend on the paragraph, so the
                                            // same cell's paragraphs are chosen as in the other
                                            // setters, only with the check repeated once per
                                            // paragraph.
                                            if (row.Cells.IndexOf(cell) == GetCellIndex())
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.IsBaseline = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.IsBaseline = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.IsBaseline = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the alignment for the text.
        /// </summary>
        public AlignmentType Alignment
        {
            get
            {
                // Read straight from the field, with no dictionary lookup and no default
                // substitution.
                return alignment;
            }
            set
            {
                // Recorded before the field is written.
                isAlignmentSet = true;
                // There is no default comparison, so every assignment simply replaces the field.
                alignment = value;
                // Alignment cascades to every owner segment through this same setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.Alignment = value;
                    }
                }
                // Whole-table case: every row and cell default, paragraph, segment and nested
                // table default takes the alignment.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.Alignment = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.Alignment = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.Alignment = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.Alignment = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.Alignment = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cells of adqe-matching rows; the row default keeps its
                    // alignment.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.Alignment = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.Alignment = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.Alignment = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.Alignment = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: only paragraphs in the cell at position cellIndex.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.Alignment = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.Alignment = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.Alignment = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets/sets a value indicating whether the text is underlined.
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                // Defaults to false; only a stored true reads as true.
                return (properties != null && 
                    properties.ContainsKey(act.hvq(1641003171)) &&
					(System.Boolean)properties[act.hvq(1641003171)]);
            }
            set
            {
                // This setter raises no is...Set flag, since the flag list has no underline entry.
                // True creates the entry, and false only overwrites an existing one.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1641003171)))
                        properties[act.hvq(1641003171)] = value;
                    else
                        properties.Add(act.hvq(1641003171), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1641003171)))
                        properties[act.hvq(1641003171)] = value;
				// Underline cascades into each owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsUnderline = value;
					}
				}
				// Whole-table case: all defaults, paragraphs, segments and nested table defaults
				// receive the underline setting.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsUnderline = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsUnderline = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsUnderline = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsUnderline = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsUnderline = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cell defaults and paragraphs of rows matched by adqe.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsUnderline = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsUnderline = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsUnderline = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsUnderline = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: paragraphs of the selected cell only.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsUnderline = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsUnderline = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsUnderline = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Gets/sets the underline offset.
        /// </summary>
        public float UnderlineOffset
        {
            get
            {
                // A stored offset is unboxed as float.
                if (properties != null && 
                    properties.ContainsKey(act.hvq(1640731907)))
                    return (float)properties[act.hvq(1640731907)];
                // With no entry the offset is 0.
                return 0.0F;
            }
            set
            {
                // The flag is set even for a zero offset that stores nothing.
                isUnderlineOffsetSet = true;
                // 0F and -0F compare equal as floats, so either one leaves a fresh instance
                // without an entry. An offset of 1.5 creates the entry, and a later 0 overwrites
                // it.
                if (0F != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640731907)))
                        properties[act.hvq(1640731907)] = value;
                    else
                        properties.Add(act.hvq(1640731907), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640731907)))
                        properties[act.hvq(1640731907)] = value;
                // The offset reaches every owner segment through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.UnderlineOffset = value;
                    }
                }
                // Whole-table case: row and cell defaults, paragraphs, segments and nested table
                // defaults all get the offset.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.UnderlineOffset = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.UnderlineOffset = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.UnderlineOffset = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.UnderlineOffset = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.UnderlineOffset = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: rows matched by adqe have their cell defaults and
                    // paragraphs updated.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.UnderlineOffset = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.UnderlineOffset = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.UnderlineOffset = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.UnderlineOffset = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: only the paragraphs of the cell at position cellIndex.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.UnderlineOffset = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.UnderlineOffset = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.UnderlineOffset = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the text has an overline.
        /// </summary>
        /// <remarks>
        /// An overline is a line above the text.
        /// </remarks>
        public bool IsOverline
        {
            get
            {
                // Defaults to false; an overline exists only once true has been stored.
                return (properties != null && 
                    properties.ContainsKey(act.hvq(1640973149)) &&
					(System.Boolean)properties[act.hvq(1640973149)]);
            }
            set
            {
                // Recorded for every assignment.
                isOverlineSet = true;
                // True is stored; false only replaces an earlier entry, so the table is not
                // created just to hold false.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640973149)))
                        properties[act.hvq(1640973149)] = value;
                    else
                        properties.Add(act.hvq(1640973149), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640973149)))
                        properties[act.hvq(1640973149)] = value;
				// The overline setting cascades into each owner segment.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsOverline = value;
					}
				}
				// Whole-table case: every default and paragraph in the table, plus nested table
				// defaults.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsOverline = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsOverline = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsOverline = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsOverline = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsOverline = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of adqe-matching rows; the row default is not
					// changed.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsOverline = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsOverline = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsOverline = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsOverline = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the selected cell's paragraphs.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsOverline = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsOverline = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsOverline = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Gets/sets the overline offset.
        /// </summary>
        public float OverlineOffset
        {
            get
            {
                // Returns the stored overline offset as float when the key exists.
                if (properties != null &&
                    properties.ContainsKey(act.hvq(1640732137)))
                    return (float)properties[act.hvq(1640732137)];
                return 0.0F;
            }
            set
            {
                // Raised before the zero test, so assigning 0 still records the assignment.
                isOverlineOffsetSet = true;
                // Exact comparison with zero: 0F and -0F both skip creating an entry, and any
                // other value is stored.
                if (0F != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640732137)))
                        properties[act.hvq(1640732137)] = value;
                    else
                        properties.Add(act.hvq(1640732137), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640732137)))
                        properties[act.hvq(1640732137)] = value;
                // The offset cascades into every owner segment.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.OverlineOffset = value;
                    }
                }
                // Whole-table case: all row and cell defaults, paragraphs, segments and nested
                // table defaults take the offset.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.OverlineOffset = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.OverlineOffset = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.OverlineOffset = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.OverlineOffset = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.OverlineOffset = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cell defaults and paragraphs of rows whose adqe equals
                    // rowIndex.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.OverlineOffset = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.OverlineOffset = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.OverlineOffset = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.OverlineOffset = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: only paragraphs of the cell at position cellIndex.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.OverlineOffset = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.OverlineOffset = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.OverlineOffset = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets a value whether the text is striked out or not.
        /// </summary>
        public bool IsStrikeOut
        {
            get
            {
                // Defaults to false; only a stored true turns strike-out on.
                return (properties != null && 
                    properties.ContainsKey(act.hvq(1640732148)) &&
					(System.Boolean)properties[act.hvq(1640732148)]);
            }
            set
            {
                // The flag is set on each assignment, whether or not anything is stored.
                isStrikeOutSet = true;
                // True is stored or replaced; false only overwrites an existing entry.
                if (value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640732148)))
                        properties[act.hvq(1640732148)] = value;
                    else
                        properties.Add(act.hvq(1640732148), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640732148)))
                        properties[act.hvq(1640732148)] = value;
				// Strike-out cascades to every owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.IsStrikeOut = value;
					}
				}
				// Whole-table case: every row and cell default, paragraph, segment and nested
				// table default.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.IsStrikeOut = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.IsStrikeOut = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.IsStrikeOut = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.IsStrikeOut = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.IsStrikeOut = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells in rows matched by adqe; row defaults stay the same.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.IsStrikeOut = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.IsStrikeOut = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.IsStrikeOut = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.IsStrikeOut = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: paragraphs of the selected cell only.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.IsStrikeOut = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.IsStrikeOut = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.IsStrikeOut = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns the text mode field, which no setter in this class propagates.
		/// </summary>
		internal djp GetTextMode()
		{
			return textMode;
		}
		/// <summary>
		/// A plain assignment with no flag, propagation or default check.
		/// </summary>
		internal void SetTextMode(djp value)
		{
			textMode = value;
		}
		/// <summary>
		/// Gets/sets the character spacing in the text.
		/// This value is in Points.
		/// </summary>
		/// <remarks>
		/// A character space is the spacing between any two characters in the text.
		/// </remarks>
		public float CharSpace
		{
			get
			{
				// A stored spacing is unboxed as float.
				if (properties != null && properties.ContainsKey(act.hvq(1640732100)))
					return (float)properties[act.hvq(1640732100)];
				// Default spacing when no entry exists; the setter compares against the same
				// literal.
				return 0.001F;
			}
			set
			{
                // The flag is set even when the assigned spacing equals the default.
                isCharSpaceSet=true;
                // An exact float comparison. Setting 0 stores 0, because 0 differs from 0.001F, so
                // the getter then returns 0 rather than the default. Setting 0.001F on a fresh
                // instance stores nothing.
                if(0.001F != value)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    if(properties.ContainsKey(act.hvq(1640732100)))
                        properties[act.hvq(1640732100)]=value;
                    else
                        properties.Add(act.hvq(1640732100),value); 
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640732100)))
                        properties[act.hvq(1640732100)]=value;
				// The spacing cascades into each owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.CharSpace = value;
					}
				}
				// Whole-table case: every default, paragraph, segment and nested table default
				// takes the spacing.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.CharSpace = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.CharSpace = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.CharSpace = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.CharSpace = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.CharSpace = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: rows matched by adqe have their cell defaults and
					// paragraphs updated.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.CharSpace = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.CharSpace = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.CharSpace = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.CharSpace = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the paragraphs of the cell at position cellIndex.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.CharSpace = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.CharSpace = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.CharSpace = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets/sets additional space taken by each space character. This value is in Points.
		/// </summary>
		/// <remarks>
		/// A word space is the spacing between two words in the text.
		/// </remarks>
		public float WordSpace
		{
			get
			{
				// Returns the stored word spacing, or 0.001F when properties is null or has no
				// entry.
				if (properties != null && properties.ContainsKey(act.hvq(1640732112)))
					return (float)properties[act.hvq(1640732112)];
				return 0.001F;
			}
			set
			{
                // Recorded before the storage decision.
                isWordSpaceSet=true;
                // Only exactly 0.001F skips creating an entry. A value of 0, for example, is
                // stored and read back as 0.
                if(0.001F != value)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    if(properties.ContainsKey(act.hvq(1640732112)))
                        properties[act.hvq(1640732112)]=value;
                    else
                        properties.Add(act.hvq(1640732112),value); 
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640732112)))
                        properties[act.hvq(1640732112)]=value;
                // The word spacing reaches each owner segment through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.WordSpace = value;
                    }
                }
                // Whole-table case: all row and cell defaults, paragraphs, segments and nested
                // table defaults.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.WordSpace = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.WordSpace = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.WordSpace = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.WordSpace = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.WordSpace = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cell defaults and paragraphs of adqe-matching rows.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.WordSpace = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.WordSpace = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.WordSpace = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.WordSpace = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: the chosen cell's paragraphs only.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.WordSpace = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.WordSpace = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.WordSpace = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the rendering mode in which the characters are rendered by viewer applications.
        /// </summary>
        public RenderingMode RenderingMode
        {
            get
            {
                // A stored mode is unboxed back to RenderingMode.
                if (properties != null && properties.ContainsKey(act.hvq(1640732092)))
                    return (RenderingMode)properties[act.hvq(1640732092)];
                // FillText is the default when nothing has been stored.
                return RenderingMode.FillText;
            }
            set
            {
                // The flag is set even when FillText is assigned.
                isRenderingModeSet = true;
                // Any mode other than FillText creates an entry. FillText only overwrites an
                // existing entry, which restores the default reading.
                if (RenderingMode.FillText != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640732092)))
                        properties[act.hvq(1640732092)] = value;
                    else
                        properties.Add(act.hvq(1640732092), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640732092)))
                        properties[act.hvq(1640732092)] = value;
                // The mode cascades into each owner segment through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.RenderingMode = value;
                    }
                }
                // Whole-table case: every row and cell default, paragraph, segment and nested
                // table default takes the mode.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.RenderingMode = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.RenderingMode = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.RenderingMode = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.RenderingMode = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.RenderingMode = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cells of rows whose adqe equals rowIndex.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.RenderingMode = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.RenderingMode = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.RenderingMode = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.RenderingMode = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: only paragraphs of the cell at position cellIndex.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.RenderingMode = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.RenderingMode = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.RenderingMode = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the foreground color of the text.
        /// </summary>
        public Color Color
        {
            get
            {
                // A stored color is cast back to Color. The stored value can be null, because null
                // is written over an existing entry.
                if (properties != null && properties.ContainsKey(act.hvq(1640732040)))
                    return (Color)properties[act.hvq(1640732040)];                
                // With no entry the color is btb.sfd.
                return btb.sfd;
            }
            set
            {
                // The flag is raised on every assignment, null included.
                isColorSet = true;
                // A value is stored only when it is non-null and btb.sfd.acri(value) returns
                // false. If null or such a value arrives while an entry exists, that entry is
                // overwritten, so a null stored this way makes the getter return null instead of
                // btb.sfd.
                if (value != null && !btb.sfd.acri(value))
                {
                    if (properties == null)
                        properties = new Hashtable();
                    // Overwrite-or-add under the color key.
                    if (properties.ContainsKey(act.hvq(1640732040)))
                        properties[act.hvq(1640732040)] = value;
                    else
                        properties.Add(act.hvq(1640732040), value);
                }
                else
                    if (properties != null && properties.ContainsKey(act.hvq(1640732040)))
                        properties[act.hvq(1640732040)] = value;
				// Each target receives the result of value.acri() cast with as, so a result that
				// is not a Color arrives as null. Because acri is called on value here and below,
				// value must be non-null whenever this instance has an owner text with segments or
				// an owner table.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						// acri is called once per segment, so each segment gets its own call
						// result.
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.Color = value.acri() as Color;
					}
				}
				// Whole-table case: every row and cell default, paragraph, segment and nested
				// table default gets a separate value.acri() result.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.Color = value.acri() as Color;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.Color = value.acri() as Color;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.Color = value.acri() as Color;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.Color = value.acri() as Color;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.Color = value.acri() as Color;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cell defaults and paragraphs of adqe-matching rows, each
					// assigned its own value.acri() result.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.Color = value.acri() as Color;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.Color = value.acri() as Color;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.Color = value.acri() as Color;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.Color = value.acri() as Color;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only paragraphs of the cell at position cellIndex,
						// each getting its own acri result.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.Color = value.acri() as Color;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.Color = value.acri() as Color;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.Color = value.acri() as Color;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Internal counterpart of a color property: returns the stored stroke color, or btb.sfe
		/// when there is no entry.
		/// </summary>
		internal Color GetStrokeColor()
		{
			if (properties != null && 
                properties.ContainsKey(act.hvq(1640732056)))
				return (Color)properties[act.hvq(1640732056)];
			// btb.sfe is also the value whose acri comparison decides storage in SetStrokeColor.
			return btb.sfe;
		}
		/// <summary>
		/// Stores a stroke color and cascades it through SetStrokeColor on every child TextInfo in
		/// scope.
		/// </summary>
		internal void SetStrokeColor(Color value)
		{
            // Raised for every call, whether or not the table changes.
            isStrokeColorSet = true;
			// Storage happens only for a non-null value for which btb.sfe.acri(value) returns
			// false. Otherwise the value, null included, only replaces an existing entry.
			if (value != null && !btb.sfe.acri(value))
			{
                if (properties == null)
                    properties = new Hashtable();
                if (properties.ContainsKey(act.hvq(1640732056)))
                    properties[act.hvq(1640732056)] = value;
                else
                    properties.Add(act.hvq(1640732056), value);
            }
			else
                if (properties != null && 
                    properties.ContainsKey(act.hvq(1640732056)))
				    properties[act.hvq(1640732056)] = value;
            // Segments receive value.acri() cast as Color through SetStrokeColor, which cascades
            // again from each segment. A non-null value is required whenever any target exists,
            // because acri is called on it.
            if (ownerText != null)
            {
                if (ownerText.Segments != null)
                {
                    foreach (Segment seg in ownerText.Segments)
                        seg.TextInfo.SetStrokeColor(value.acri() as Color);
                }
            }
			// Whole-table case: row defaults, cell defaults, paragraphs, segments and nested table
			// defaults all go through SetStrokeColor.
			if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
			{
				foreach (Row row in ownerTable.Rows)
				{
					row.DefaultCellTextInfo.SetStrokeColor(value.acri() as Color);
					foreach (Cell cell in row.Cells)
					{
						cell.DefaultCellTextInfo.SetStrokeColor(value.acri() as Color);
						foreach (Paragraph para in cell.Paragraphs)
						{
							if (para is Text || para is Heading)
							{
								((Text)para).TextInfo.SetStrokeColor(value.acri() as Color);
								Segments segs = ((Text)para).Segments;
								foreach (Segment seg in segs)
								{
									seg.TextInfo.SetStrokeColor(value.acri() as Color);
								}
							}
							else
							{
								if (para is Table)
								{
									((Table)para).DefaultCellTextInfo.SetStrokeColor(value.acri() as Color);
								}
							}
						}
					}
				}
			}
			else
			{
				// Single-row case: cell defaults and paragraphs of rows whose adqe equals
				// rowIndex.
				if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						if (row.adqe == GetRowIndex())
						{
							foreach (Cell cell in row.Cells)
							{
								cell.DefaultCellTextInfo.SetStrokeColor(value.acri() as Color);
								foreach (Paragraph para in cell.Paragraphs)
								{
									if (para is Text || para is Heading)
									{
										((Text)para).TextInfo.SetStrokeColor(value.acri() as Color);
										Segments segs = ((Text)para).Segments;
										foreach (Segment seg in segs)
										{
											seg.TextInfo.SetStrokeColor(value.acri() as Color);
										}
									}
									else
									{
										if (para is Table)
										{
											((Table)para).DefaultCellTextInfo.SetStrokeColor(value.acri() as Color);
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-cell case: only the selected cell's paragraphs take the stroke color.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									if (row.Cells.IndexOf(cell) == GetCellIndex())
									{
										foreach (Paragraph para in cell.Paragraphs)
										{
											if (para is Text || para is Heading)
											{
												((Text)para).TextInfo.SetStrokeColor(value.acri() as Color);
												Segments segs = ((Text)para).Segments;
												foreach (Segment seg in segs)
												{
													seg.TextInfo.SetStrokeColor(value.acri() as Color);
												}
											}
											else
											{
												if (para is Table)
												{
													((Table)para).DefaultCellTextInfo.SetStrokeColor(value.acri() as Color);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The custom color slots have plain accessors with no default, flag or propagation, and
		/// Clone does not carry them over.
		/// </summary>
		internal Color GetCustomColor1()
		{
			return customColor1;
		}		
		/// <summary>
		/// Overwrites the slot directly; null is accepted.
		/// </summary>
		internal void SetCustomColor1(Color value)
		{
			customColor1 = value;
		}
		internal Color GetCustomColor2()
		{
			return customColor2;
		}
		internal void SetCustomColor2(Color value)
		{
			customColor2 = value;
		}
		/// <summary>
		/// Gets/sets the background color of the text.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				// Returned straight from the field, so a fresh instance reports null.
				return backgroundColor;
			}
			set
			{
                // Raised before the field is written.
                isBackgroundColorSet = true;
				// There is no default comparison: the field always takes the assigned value, null
				// included.
				backgroundColor = value;
				// Propagation calls value.acri() for every target, so a null background can only
				// be assigned when there is no owner text with segments and no owner table.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.BackgroundColor = value.acri() as Color;
					}
				}
				// Whole-table case: row and cell defaults, paragraphs, segments and nested table
				// defaults each get their own value.acri() result.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.BackgroundColor = value.acri() as Color;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.BackgroundColor = value.acri() as Color;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.BackgroundColor = value.acri() as Color;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.BackgroundColor = value.acri() as Color;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.BackgroundColor = value.acri() as Color;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of adqe-matching rows take the background in their
					// defaults and paragraphs.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.BackgroundColor = value.acri() as Color;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.BackgroundColor = value.acri() as Color;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.BackgroundColor = value.acri() as Color;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.BackgroundColor = value.acri() as Color;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the paragraphs of the cell at position cellIndex.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.BackgroundColor = value.acri() as Color;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.BackgroundColor = value.acri() as Color;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.BackgroundColor = value.acri() as Color;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the line spacing for text lines.
		/// </summary>
		public float LineSpacing
		{
			get
			{
				// A stored line spacing is unboxed as float.
				if (properties != null && properties.ContainsKey(act.hvq(1640731754)))
					return (float)properties[act.hvq(1640731754)];
				// With no entry the spacing is 0.001F, the same literal the setter compares
				// against.
				return 0.001F;
			}
			set
			{
				// The flag is set before the comparison.
				isLineSpacingSet = true;
                // Exact comparison: only 0.001F skips creating an entry. A value such as 14 is
                // stored and read back unchanged.
                if(0.001F != value)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    if(properties.ContainsKey(act.hvq(1640731754)))
                        properties[act.hvq(1640731754)]=value;
                    else
                        properties.Add(act.hvq(1640731754),value); 
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640731754)))
                        properties[act.hvq(1640731754)]=value;
				// The line spacing cascades into each owner segment.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.LineSpacing = value;
					}
				}
				// Whole-table case: every row and cell default, paragraph, segment and nested
				// table default takes the spacing.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.LineSpacing = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.LineSpacing = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.LineSpacing = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.LineSpacing = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.LineSpacing = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: rows matched by adqe update their cell defaults and
					// paragraphs.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.LineSpacing = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.LineSpacing = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.LineSpacing = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.LineSpacing = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only paragraphs of the selected cell.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.LineSpacing = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.LineSpacing = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.LineSpacing = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the path to the truetype font file.
		/// </summary>
		public System.String TruetypeFontFileName
		{
			get
			{
				// Returns the stored font file path, or null when properties is null or has no
				// entry.
				if (properties != null && 
                    properties.ContainsKey(act.hvq(1640731766)))
					return (System.String)properties[act.hvq(1640731766)];
				return null;
			}
			set
			{
                // Recorded for every assignment, including null.
                isTruetypeFontFileNameSet = true;
                // A non-null path creates or replaces the entry. Null only overwrites an existing
                // one, and the getter returns null in both cases.
                if ((System.String)null != value)
                {
                    if (properties == null)
                        properties = new Hashtable();
                    if (properties.ContainsKey(act.hvq(1640731766)))
                        properties[act.hvq(1640731766)] = value;
                    else
                        properties.Add(act.hvq(1640731766), value);
                }
                else
                    if (properties != null && 
                        properties.ContainsKey(act.hvq(1640731766)))
                        properties[act.hvq(1640731766)] = value;
				// The font file path cascades into each owner segment through this setter.
				if (ownerText != null)
				{
					if (ownerText.Segments != null)
					{
						foreach (Segment seg in ownerText.Segments)
							seg.TextInfo.TruetypeFontFileName = value;
					}
				}
				// Whole-table case: all defaults, paragraphs, segments and nested table defaults
				// in the table take the path.
				if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
				{
					foreach (Row row in ownerTable.Rows)
					{
						row.DefaultCellTextInfo.TruetypeFontFileName = value;
						foreach (Cell cell in row.Cells)
						{
							cell.DefaultCellTextInfo.TruetypeFontFileName = value;
							foreach (Paragraph para in cell.Paragraphs)
							{
								if (para is Text || para is Heading)
								{
									((Text)para).TextInfo.TruetypeFontFileName = value;
									Segments segs = ((Text)para).Segments;
									foreach (Segment seg in segs)
									{
										seg.TextInfo.TruetypeFontFileName = value;
									}
								}
								else
								{
									if (para is Table)
									{
										((Table)para).DefaultCellTextInfo.TruetypeFontFileName = value;
									}
								}
							}
						}
					}
				}
				else
				{
					// Single-row case: cells of rows whose adqe equals rowIndex.
					if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
					{
						foreach (Row row in ownerTable.Rows)
						{
							if (row.adqe == GetRowIndex())
							{
								foreach (Cell cell in row.Cells)
								{
									cell.DefaultCellTextInfo.TruetypeFontFileName = value;
									foreach (Paragraph para in cell.Paragraphs)
									{
										if (para is Text || para is Heading)
										{
											((Text)para).TextInfo.TruetypeFontFileName = value;
											Segments segs = ((Text)para).Segments;
											foreach (Segment seg in segs)
											{
												seg.TextInfo.TruetypeFontFileName = value;
											}
										}
										else
										{
											if (para is Table)
											{
												((Table)para).DefaultCellTextInfo.TruetypeFontFileName = value;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Single-cell case: only the paragraphs of the cell at position cellIndex.
						if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
						{
							foreach (Row row in ownerTable.Rows)
							{
								if (row.adqe == GetRowIndex())
								{
									foreach (Cell cell in row.Cells)
									{
										if (row.Cells.IndexOf(cell) == GetCellIndex())
										{
											foreach (Paragraph para in cell.Paragraphs)
											{
												if (para is Text || para is Heading)
												{
													((Text)para).TextInfo.TruetypeFontFileName = value;
													Segments segs = ((Text)para).Segments;
													foreach (Segment seg in segs)
													{
														seg.TextInfo.TruetypeFontFileName = value;
													}
												}
												else
												{
													if (para is Table)
													{
														((Table)para).DefaultCellTextInfo.TruetypeFontFileName = value;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the TextBorder.
		/// </summary>
		public BorderInfo TextBorder
		{
			get
			{
                // A stored border is cast back to BorderInfo.
                if (properties != null && 
                    properties.ContainsKey(act.hvq(1640731739)))
                    return (BorderInfo)properties[act.hvq(1640731739)];
                // With no entry there is no border.
                return null;
			}
			set
			{
                // The flag is raised whether the border is stored or not.
                isTextBorderSet=true;
                // A non-null border is stored. Null only overwrites an existing entry, which makes
                // the getter return null again.
                if(value != null)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    if(properties.ContainsKey(act.hvq(1640731739)))
                        properties[act.hvq(1640731739)]=value;
                    else
                        properties.Add(act.hvq(1640731739),value); 
                    // This setter ends here with no propagation in either branch, so owner
                    // segments and table contents keep whatever borders they have.
                    return;
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640731739)))
                        properties[act.hvq(1640731739)]=value; 
			}
		}
		/// <summary>
		/// Gets/sets a value indicating whether the text is aligned from right to left.
		/// </summary>
		public bool IsRightToLeft
		{
			get
			{
				// Checked first: an entry under key 1640731690 decides the result on its own, even
				// though this setter never writes that key.
				if (properties != null && 
                    properties.ContainsKey(act.hvq(1640731690)))
					return (System.Boolean)properties[act.hvq(1640731690)];
                // Otherwise the result comes from key 1640731701, which the setter writes, and
                // defaults to false.
                return properties != null && properties.ContainsKey(act.hvq(1640731701)) && 
                    (System.Boolean)properties[act.hvq(1640731701)];
			}
			set
			{
                // The flag is set before storage.
                isRightToLeftSet = true;
                // True is written under key 1640731701; false only overwrites an existing entry
                // there. An entry under the first key is left alone, so it can still override what
                // this setter wrote.
                if(value)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    // Overwrite-or-add under the key the getter checks second.
                    if(properties.ContainsKey(act.hvq(1640731701)))
                        properties[act.hvq(1640731701)]=value;
                    else
                        properties.Add(act.hvq(1640731701),value); 
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640731701)))
                        properties[act.hvq(1640731701)]=value;
                // The direction cascades into each owner segment through this setter.
                if (ownerText != null)
                {
                    if (ownerText.Segments != null)
                    {
                        foreach (Segment seg in ownerText.Segments)
                            seg.TextInfo.IsRightToLeft = value;
                    }
                }
                // Whole-table case: every row and cell default, paragraph, segment and nested
                // table default takes the direction.
                if (ownerTable != null && GetRowIndex() == -0x00000001 && GetCellIndex() == -0x00000001)
                {
                    foreach (Row row in ownerTable.Rows)
                    {
                        row.DefaultCellTextInfo.IsRightToLeft = value;
                        foreach (Cell cell in row.Cells)
                        {
                            cell.DefaultCellTextInfo.IsRightToLeft = value;
                            foreach (Paragraph para in cell.Paragraphs)
                            {
                                if (para is Text || para is Heading)
                                {
                                    ((Text)para).TextInfo.IsRightToLeft = value;
                                    Segments segs = ((Text)para).Segments;
                                    foreach (Segment seg in segs)
                                    {
                                        seg.TextInfo.IsRightToLeft = value;
                                    }
                                }
                                else
                                {
                                    if (para is Table)
                                    {
                                        ((Table)para).DefaultCellTextInfo.IsRightToLeft = value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Single-row case: cell defaults and paragraphs of rows matched by adqe.
                    if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() == -0x00000001)
                    {
                        foreach (Row row in ownerTable.Rows)
                        {
                            if (row.adqe == GetRowIndex())
                            {
                                foreach (Cell cell in row.Cells)
                                {
                                    cell.DefaultCellTextInfo.IsRightToLeft = value;
                                    foreach (Paragraph para in cell.Paragraphs)
                                    {
                                        if (para is Text || para is Heading)
                                        {
                                            ((Text)para).TextInfo.IsRightToLeft = value;
                                            Segments segs = ((Text)para).Segments;
                                            foreach (Segment seg in segs)
                                            {
                                                seg.TextInfo.IsRightToLeft = value;
                                            }
                                        }
                                        else
                                        {
                                            if (para is Table)
                                            {
                                                ((Table)para).DefaultCellTextInfo.IsRightToLeft = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-cell case: only paragraphs of the cell at position cellIndex.
                        if (ownerTable != null && GetRowIndex() != -0x00000001 && GetCellIndex() != -0x00000001)
                        {
                            foreach (Row row in ownerTable.Rows)
                            {
                                if (row.adqe == GetRowIndex())
                                {
                                    foreach (Cell cell in row.Cells)
                                    {
                                        if (row.Cells.IndexOf(cell) == GetCellIndex())
                                        {
                                            foreach (Paragraph para in cell.Paragraphs)
                                            {
                                                if (para is Text || para is Heading)
                                                {
                                                    ((Text)para).TextInfo.IsRightToLeft = value;
                                                    Segments segs = ((Text)para).Segments;
                                                    foreach (Segment seg in segs)
                                                    {
                                                        seg.TextInfo.IsRightToLeft = value;
                                                    }
                                                }
                                                else
                                                {
                                                    if (para is Table)
                                                    {
                                                        ((Table)para).DefaultCellTextInfo.IsRightToLeft = value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
		}
        /// <summary>
        /// The three option pairs store Booleans under their own keys. They default to false, raise
        /// no flag, do not propagate, and are not copied by Clone.
        /// </summary>
        internal bool GetOption1()
        { 
            // False unless properties exists, holds this key, and the stored value is true.
            return properties != null && properties.ContainsKey(act.hvq(1640731649)) && 
                (System.Boolean)properties[act.hvq(1640731649)];
        }
        /// <summary>
        /// True creates or replaces the entry; false only overwrites an existing entry.
        /// </summary>
        internal void SetOption1(System.Boolean 
            value) 
        {
            // Returning right after storing skips the else branch; nothing follows it in this
            // method.
            if(value)
            {
                if(properties==null)
                    properties=new Hashtable();
                if(properties.ContainsKey(act.hvq(1640731649)))
                    properties[act.hvq(1640731649)]=value;
                else
                    properties.Add(act.hvq(1640731649),value); 
                // Ends the true branch; false is handled in the else that follows.
                return;
            }
            else
                if(properties!=null && 
                    properties.ContainsKey(act.hvq(1640731649)))
                    properties[act.hvq(1640731649)]=value;
        }
        /// <summary>
        /// Same pattern as GetOption1, under a different key.
        /// </summary>
        internal bool GetOption2()
        { 
            return properties != null && properties.ContainsKey(act.hvq(1640731667)) && 
                (System.Boolean)properties[act.hvq(1640731667)];
        }
        /// <summary>
        /// Same storage rule as SetOption1: only true can create the entry.
        /// </summary>
        internal void SetOption2(System.Boolean 
            value) 
        {
            if(value)
            {
                if(properties==null)
                    properties=new Hashtable();
                if(properties.ContainsKey(act.hvq(1640731667)))
                    properties[act.hvq(1640731667)]=value;
                else
                    properties.Add(act.hvq(1640731667),value); 
                return;
            }
            else
                if(properties!=null && 
                    properties.ContainsKey(act.hvq(1640731667)))
                    properties[act.hvq(1640731667)]=value;
        }
        /// <summary>
        /// Same pattern again, with its own key.
        /// </summary>
        internal bool GetOption3()
        { 
            return properties != null && properties.ContainsKey(act.hvq(1640731903)) && 
                (System.Boolean)properties[act.hvq(1640731903)];
        }
        /// <summary>
        /// True is stored; false only overwrites.
        /// </summary>
        internal void SetOption3(System.Boolean 
            value) 
        {
            if(value)
            {
                if(properties==null)
                    properties=new Hashtable();
                if(properties.ContainsKey(act.hvq(1640731903)))
                    properties[act.hvq(1640731903)]=value;
                else
                    properties.Add(act.hvq(1640731903),value); 
                return;
            }
            else
                if(properties!=null && 
                    properties.ContainsKey(act.hvq(1640731903)))
                    properties[act.hvq(1640731903)]=value;
        }
        /// <summary>
        /// Returns the table whose contents this TextInfo's setters update, or null.
        /// </summary>
        internal Table GetOwnerTable()
        { 
            return ownerTable; 
        }
        /// <summary>
        /// Attaching a table changes nothing at once; it only steers later setter calls, together
        /// with the row and cell indexes.
        /// </summary>
        internal void SetOwnerTable(Table 
            value) 
        { 
            ownerTable = value; 
        }
        /// <summary>
        /// Returns -1 unless a row was assigned.
        /// </summary>
        internal System.Int32 GetRowIndex()
        {
            return rowIndex; 
        }
        /// <summary>
        /// A plain assignment; no range check against the table's rows is made here.
        /// </summary>
        internal void SetRowIndex(System.Int32 
            value) 
        {
            rowIndex = value; 
        }
        /// <summary>
        /// Returns -1 unless a cell was assigned.
        /// </summary>
        internal System.Int32 GetCellIndex()
        {
            return cellIndex; 
        }
        /// <summary>
        /// A plain assignment; the setters later compare this with Cells.IndexOf.
        /// </summary>
        internal void SetCellIndex(System.Int32 
            value) 
        {
            cellIndex = value; 
        }
		/// <summary>
		/// Gets/sets a value indicating whether the text is in Roman style.
		/// </summary>
		public bool IsRoman
		{
			get
			{
                // Defaults to false; only a stored true reads as true.
                return properties != null && properties.ContainsKey(act.hvq(1640731849)) && 
                    (System.Boolean)properties[act.hvq(1640731849)];                
			}
			set
			{
                // Raised before storage.
                isRomanSet = true;
                // True is stored; false only overwrites an existing entry. There is no
                // propagation, so owner segments and tables are left as they are.
                if(value)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    if(properties.ContainsKey(act.hvq(1640731849)))
                        properties[act.hvq(1640731849)]=value;
                    else
                        properties.Add(act.hvq(1640731849),value); 
                    // Leaves the setter after storing true; the false branch is the else below.
                    return;
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640731849)))
                        properties[act.hvq(1640731849)]=value;
            }
		}

        /// <summary>
        /// Gets/sets a value indicating the text is written in the CapRoman style.
        /// </summary>
        public bool IsCapRoman
        {
            get
            {
                // Defaults to false, with its own key.
                return properties != null && properties.ContainsKey(act.hvq(1640731871)) && 
                    (System.Boolean)properties[act.hvq(1640731871)];                
            }
            set
            {
                // Raised for every assignment.
                isCapRomanSet = true;
                // Only true creates an entry. Like IsRoman, this setter updates only this
                // instance.
                if(value)
                {
                    if(properties==null)
                        properties=new Hashtable();
                    if(properties.ContainsKey(act.hvq(1640731871)))
                        properties[act.hvq(1640731871)]=value;
                    else
                        properties.Add(act.hvq(1640731871),value); 
                    // Returns after storing true; false is handled by the overwrite-only branch.
                    return;
                }
                else
                    if(properties!=null && 
                        properties.ContainsKey(act.hvq(1640731871)))
                        properties[act.hvq(1640731871)]=value;
            }
        }
		#endregion
		/// <summary>
		/// Used for cloning the text in the form of an object.
		/// </summary>
		/// <returns>A <see cref="System.Object"/> object cloned from the information
		/// supplied.</returns>
		public Object Clone()
		{
			// The new instance has no owner text, no owner table and -1 indexes, so every setter
			// call below only stores on the copy and nothing spreads elsewhere.
			TextInfo copy = new TextInfo();
			// Alignment is a field, so it is copied directly.
			copy.Alignment = Alignment;
			// A null background on the original leaves the copy's field null too.
			if (BackgroundColor != null)
			{
				copy.BackgroundColor = BackgroundColor.acri() as Color;
			}
			// Copying through the setter means a default spacing leaves the copy without an entry,
			// but still raises the copy's flag.
			copy.CharSpace = CharSpace;
			// The getter may return btb.sfd or a stored value, which can be null; the null check
			// keeps acri from being called on null.
			if (this.Color != null)
			{
				copy.Color = this.Color.acri() as Color;
			}
			// GetStrokeColor is read twice, once for the check and once to copy.
			if (GetStrokeColor() != null)
			{
				copy.SetStrokeColor(GetStrokeColor().acri() as Color);
			}
			// StrokeWidth follows its setter's rule on the copy: only exactly 12.001F leaves no
			// entry.
			copy.StrokeWidth = StrokeWidth;
			copy.FontAfmFile = FontAfmFile;
			copy.FontEncoding = FontEncoding;
			copy.FontEncodingFile = FontEncodingFile;
			// If the original's name is the default, the copy stores nothing and its isFontNameSet
			// stays false.
			copy.FontName = FontName;
			copy.FontOutlineFile = FontOutlineFile;
			copy.FontPfmFile = FontPfmFile;
			copy.FontSize = FontSize;
			// Copying through setters raises most is...Set flags on the copy even when the
			// original never set them, because those setters raise the flag before comparing with
			// the default.
			copy.IsBaseline = IsBaseline;
			copy.IsFontEmbedded = IsFontEmbedded;
			copy.IsOverline = IsOverline;
			copy.IsStrikeOut = IsStrikeOut;
			copy.IsTrueTypeFontBold = IsTrueTypeFontBold;
			copy.IsTrueTypeFontItalic = IsTrueTypeFontItalic;
			copy.IsUnderline = IsUnderline;
			copy.IsUnicode = IsUnicode;
			// LineSpacing is copied although IsSameFormat does not compare it.
			copy.LineSpacing = LineSpacing;
			copy.RenderingMode = this.RenderingMode;
			copy.TruetypeFontFileName = TruetypeFontFileName;
			copy.WordSpace = WordSpace;
			// The copy stores the getter's result under the setter's key only. A value that came
			// from the first key on the original therefore ends up under the second key in the
			// copy.
			copy.IsRightToLeft = IsRightToLeft;
			// The Roman flags are copied, but the three option flags, fontKind, textKind, textMode
			// and the custom colors are not, so the copy keeps their initial values.
			copy.IsRoman = IsRoman;
			copy.IsCapRoman = IsCapRoman;
			// The border is cloned and cast with as, so a clone result that is not a BorderInfo
			// leaves the copy without a border entry.
			if (TextBorder != null)
			{
				copy.TextBorder = TextBorder.Clone() as BorderInfo;
			}
			// Returned as object; callers cast back to TextInfo, as CloneWithOwner does.
			return copy;
		}
		/// <summary>
		/// Same as Clone, but the copy also points at the same owner text, owner table and indexes.
		/// </summary>
		internal TextInfo CloneWithOwner()
		{
			// Clone runs first on an owner-less instance, so none of its setter calls spread into
			// the owner's segments or table.
			TextInfo copy = (TextInfo)Clone();
			// Assigned to the field directly, so nothing is propagated.
			copy.ownerText = ownerText;
            // These plain setters do not propagate, so attaching the indexes and table after
            // copying changes only the copy's future behavior.
            copy.SetCellIndex(GetCellIndex()); 
            copy.SetRowIndex(GetRowIndex());
			// Both instances now share the same owner table, so later setter calls on either one
			// update that table's contents.
			copy.SetOwnerTable(GetOwnerTable());
			return copy;
		}
		/// <summary>
		/// Compares selected properties one by one and returns false at the first difference. value
		/// must be non-null, since its properties are read at once. Alignment, FontEncoding,
		/// IsUnicode, the font file paths, both offsets, LineSpacing, the kinds and the options are
		/// not compared.
		/// </summary>
		internal bool IsSameFormat(TextInfo value)
		{
            // Stays true and is returned only when every check below passes.
            System.Boolean 
                result = true; 
			// An exact float comparison, so 0.001F against 0 counts as a difference.
			if (CharSpace != value.CharSpace)
			{
				return false;
			}
			// acri is called on this instance's Color, so that color must be non-null for the
			// comparison to run.
			if (!this.Color.acri(value.Color))
			{
				return false;
			}
			// Names are compared by ordinal, case-sensitive string equality only when both are
			// non-null.
			if (FontName != null && value.FontName != null && 
				!FontName.Equals(value.FontName))
			{
				return false;
			}
			// Exact float comparison of sizes; 12 and 12.001F differ.
			if (FontSize != value.FontSize)
			{
				return false;
			}
			// Covers the null cases the Equals check skipped: one null name against a non-null one
			// is a mismatch, and two null names match.
			if (FontName == null && value.FontName != null || FontName != null && 
                value.FontName == null)
			{
				return false;
			}
			// Two fresh instances both read true here through IsBaseline's inverted default.
			if (IsBaseline != value.IsBaseline)
			{
				return false;
			}
			if (IsFontEmbedded != value.IsFontEmbedded)
			{
				return false;
			}
			if (IsOverline != value.IsOverline)
			{
				return false;
			}
			if (IsStrikeOut != value.IsStrikeOut)
			{
				return false;
			}
			if (IsTrueTypeFontBold != value.IsTrueTypeFontBold)
			{
				return false;
			}
			if (IsTrueTypeFontItalic != value.IsTrueTypeFontItalic)
			{
				return false;
			}
			if (IsUnderline != value.IsUnderline)
			{
				return false;
			}
			// Enum comparison of rendering modes, with FillText as the default on both sides.
			if (this.RenderingMode != value.RenderingMode)
			{
				return false;
			}
			// Word spacing is compared exactly, like character spacing.
			if (WordSpace != value.WordSpace)
			{
				return false;
			}
			if (IsRoman != value.IsRoman)
			{
				return false;
			}
			if (IsCapRoman != value.IsCapRoman)
			{
				return false;
			}
			// Any background on either side makes the result false, even two identical colors. Two
			// instances pass this check only when both backgrounds are null, as on fresh
			// instances.
			if (BackgroundColor != null || value.BackgroundColor != null)
			{
				return false;
			}
			// Two null stroke colors give false. Otherwise the next check calls acri on this
			// instance's stroke color, which must then be non-null.
			if (GetStrokeColor() == null && value.GetStrokeColor() == null)
			{
				return false;
			}
			// The stroke colors must match according to acri.
			if (!GetStrokeColor().acri(value.GetStrokeColor()))
			{
				return false;
			}
			// Stroke widths are compared exactly, with btb.sff on both sides when neither is set.
			if (StrokeWidth != value.StrokeWidth)
			{
				return false;
			}
			// As with the background, any border on either side makes the formats count as
			// different.
			if (TextBorder != null || value.TextBorder != null)
			{
				return false;
			}
			// Compares the effective direction, so an entry under either right-to-left key counts.
			if (IsRightToLeft != value.IsRightToLeft)
			{
				return false;
			}
			// Reached only when all the earlier checks passed.
			return result;
		}
		/// <summary>
		/// Holds named string values produced by act.hvq; all members are static, and DefaultKind
		/// seeds fontKind for every new TextInfo.
		/// </summary>
		internal sealed class FontKinds
		{
			/// <summary>
			/// The public constructor does nothing; instances carry no state.
			/// </summary>
			public FontKinds()
			{
			}
			/// <summary>
			/// Each value is computed once, when the class's static fields are initialized.
			/// </summary>
			internal static string Kind1 = act.hvq(1640737675);
			internal static string Kind2 = act.hvq(1640737686);
			internal static string Kind3 = act.hvq(1640737405);
			internal static string Kind4 = act.hvq(1640737357);
			/// <summary>
			/// Reading this field from the fontKind initializer runs the static initializers of
			/// FontKinds first, so every string here is produced by act.hvq before the first
			/// TextInfo gets its font kind.
			/// </summary>
			internal static string DefaultKind = act.hvq(1641005456);
			internal static string Kind6 = act.hvq(1640737369);
			internal static string Kind7 = act.hvq(1640737322);
			internal static string Kind8 = act.hvq(1640737339);
			internal static string Kind9 = act.hvq(1640737287);
		}
		/// <summary>
		/// Holds named string values for text kinds; DefaultKind seeds textKind for every new
		/// TextInfo.
		/// </summary>
		internal sealed class TextKinds
		{
			public TextKinds()
			{
			}
			internal static string Kind1 = act.hvq(1640916770);
			internal static string Kind2 = act.hvq(1640916006);
			internal static string Kind3 = act.hvq(1640921814);
			/// <summary>
			/// The default sits fourth in this list, and reading it from the textKind initializer
			/// runs this class's static initializers first.
			/// </summary>
			internal static string DefaultKind = act.hvq(1640735645);
			internal static string Kind5 = act.hvq(1640735639);
			internal static string Kind6 = act.hvq(1640735337);
			internal static string Kind7 = act.hvq(1640735331);
			internal static string Kind8 = act.hvq(1640735349);
			internal static string Kind9 = act.hvq(1640735311);
		}
	}
}
