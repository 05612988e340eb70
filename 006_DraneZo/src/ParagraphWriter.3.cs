/// <summary>
/// Turns a document's paragraphs into an element list and writes style XML from it. BuildParagraphs
/// walks paragraph indexes and inserts a section break at each section boundary, and a list builder
/// or a table builder consumes each run of paragraphs. Results go to the listener when one is
/// given, otherwise into elements. The Append methods read the final section held by elements, so
/// BuildParagraphs must run first. Header/footer styles and record fields both use index 1, so
/// their generated names match, and NextId numbers record styles across all instances.
/// </summary>
internal sealed class ParagraphWriter : IResourceCollections
{
	/// <summary>
	/// Replaced with a new list on each BuildParagraphs call; GetChildItems and the Append methods
	/// dereference it with no null check.
	/// </summary>
	private ElementList2 elements;

	/// <summary>
	/// Picks whether GetChildItems returns the list's own children or a one-item wrapper.
	/// </summary>
	private bool isDone;

	/// <summary>
	/// Shared by every instance and changed only through Interlocked in NextId; it starts at 1, so
	/// the first id handed out is 1.
	/// </summary>
	private static int nextId = 1;

	public ElementList2 GetElements()
	{
		return elements;
	}

	public void SetElements(ElementList2 value)
	{
		elements = value;
	}

	public bool GetIsDone()
	{
		return isDone;
	}

	public void SetIsDone(bool value)
	{
		isDone = value;
	}

	/// <summary>
	/// Returns a new zero-length array on each call.
	/// </summary>
	public SettingEntry[] BuildEntries()
	{
		return new SettingEntry[0];
	}

	public NameValuePair[] GetChildItems()
	{
		if (isDone)
		{
			return elements.GetChildItems();
		}
		// Otherwise elements is wrapped in a single named pair, and two more StringTable3 entries
		// are passed to that pair before it is returned.
		NameValuePair item = new NameValuePair(StringTable3.evnc(561386539), elements);
		item.__nfbe5d950a153e8bad32387ff(StringTable3.evnc(561386556));
		item.__nd68f446b5e929a0da9c06edb(StringTable3.evnc(561386551));
		return new NameValuePair[1] { item };
	}

	public void BuildParagraphs(tkz document, cnf listener)
	{
		// Both builders are configured before the walk, and the list builder receives this table
		// builder, so both paths use one configured table builder.
		dal tableBuilder = new dal();
		tableBuilder.bhcj(listener);
		tableBuilder.bhcl(document);
		lgs listBuilder = new lgs();
		listBuilder.dchv(document);
		listBuilder.dchx(tableBuilder);
		// The listener sees this writer before any element is produced.
		if (listener != null)
		{
			listener.azsn(new NameValuePair(StringTable3.evnc(561386747), this));
		}
		elements = new ElementList2();
		int index = 0;
		// Entry 0 of the boundary table is skipped, so sectionStart starts at the first boundary
		// after it. Each boundary crossed reads the next entry, so the table needs an entry past
		// every boundary the walk reaches.
		int sectionIndex = 1;
		long sectionStart = document.fctz().cjow()[sectionIndex];
		// index is never stepped by one here. The list and table builders return the next index to
		// visit, and each must return a larger one or the walk does not advance. Example:
		// boundaries {0, 5, 9} with 9 paragraphs give one break before paragraph 5, and the walk
		// ends at 9.
		while (index < document.fctt().ghid().bwue)
		{
			// At most one break is emitted per pass, before the paragraph at index is handled; the
			// break itself uses up no index.
			if (index >= sectionStart)
			{
				kjc section = new kjc();
				// Properties come from the position just before the boundary, in the section that
				// is ending: with boundaries {0, 5, 9}, the break at 5 reads position 4. A
				// boundary at 0 reads 0 rather than -1.
				jhz sectionProperties = document.fctz().cjoy((sectionStart == 0L) ? 0L : (sectionStart - 1L));
				section.cxlw(document, sectionProperties);
				xsp sectionBreak = new xsp();
				sectionBreak.gasn(new xev());
				sectionBreak.gasm().fygw(new ouz());
				sectionBreak.gasm().fygy(section);
				// With a listener the break goes only to the listener; without one it is appended
				// to elements the same way as a paragraph.
				if (listener != null)
				{
					listener.azsp(new NameValuePair(StringTable3.evnc(561386700), sectionBreak));
				}
				else
				{
					elements.gnyk(sectionBreak);
				}
				sectionIndex = sectionIndex + 1;
				sectionStart = document.fctz().cjow()[sectionIndex];
			}
			wpm paragraphProperties = document.fctx().guhq(index);
			lgs.lgt listInfo = new lgs.lgt(paragraphProperties);
			if (listInfo.dcig)
			{
				sxw list = new sxw();
				// dchz fills the list starting at index and returns where the walk resumes.
				index = listBuilder.dchz(list, index, 1u);
				if (listener != null)
				{
					listener.azsp(new NameValuePair(StringTable3.evnc(561386692), list));
				}
				else
				{
					elements.gnym(list);
				}
			}
			else
			{
				xsp paragraph = new xsp();
				// In listener mode the paragraph is filled before it is handed over; without a
				// listener it is added first and filled in place.
				if (listener != null)
				{
					index = tableBuilder.bhcn(paragraph, index, false, int.MaxValue);
					listener.azsp(new NameValuePair(StringTable3.evnc(561386700), paragraph));
				}
				else
				{
					// The position gnyk returns is kept so this same entry can be removed after
					// filling.
					int position = elements.gnyk(paragraph);
					index = tableBuilder.bhcn(paragraph, index, false, int.MaxValue);
					// With no fctg, or in Flow recognition mode, a paragraph left with exactly one
					// child whose gaik is non-null and whose apyp is 0 is removed from elements
					// again. The index advance made by the table builder still stands.
					if (document.fctg() == null || document.fctg().dpaw().ghnl() == Aspose.Doc.wordcore.DocRecognitionMode.Flow)
					{
						if (paragraph.gask().Count == 1 && paragraph.gask()[0].gaik() != null && (int)paragraph.gask()[0].gaik().apyp() == 0)
						{
							elements.gnyl(position);
						}
					}
				}
			}
		}
		// The final section is attached to elements in both modes, so the Append methods can read
		// it through gnyi even after a listener run.
		elements.gnyj(new kjc());
		// The last section's properties are looked up at the second-to-last boundary, which is the
		// start of that section. With {0, 5, 9} this reads position 5, while the break at 5 read
		// position 4. The table needs at least two entries.
		jhz lastSectionProperties = document.fctz().cjoy(document.fctz().cjow()[document.fctz().cjow().Count - 2]);
		elements.gnyi().cxlw(document, lastSectionProperties);
		// The listener gets the final section, then azso, after every break, list and paragraph.
		if (listener != null)
		{
			listener.azsp(new NameValuePair(StringTable3.evnc(561386718), elements.gnyi()));
			listener.azso();
		}
		// The trailing uaw is pushed only when both fctg and its dpaz exist.
		if (document.fctg() == null || document.fctg().dpaz() == null)
		{
			return;
		}
		document.fctg().dpaz().__n292bb64136bf80233ed8e6af(new uaw(1, 0, (uaw.uax)1));
	}

	/// <summary>
	/// Writes three style elements and one group for a header/footer index. Each style gets a name
	/// attribute, the section's cxlk and cxlm parts, and box, table and cell children; any part
	/// that is null is skipped. Reads elements.gnyi() throughout, so BuildParagraphs must have run.
	/// </summary>
	private void AppendHeaderFooterStyles(XmlElement parent, fcj context, int index)
	{
		// All four names share one prefix and the index and differ only by suffix; the group name
		// equals the name AppendRecordFieldsCore builds for the same index.
		string primaryName = StringTable3.evnc(561386669) + index + StringTable3.evnc(561386659);
		string secondaryName = StringTable3.evnc(561386669) + index + StringTable3.evnc(561386637);
		string tertiaryName = StringTable3.evnc(561386669) + index + StringTable3.evnc(561386653);
		string groupName = StringTable3.evnc(561386669) + index + StringTable3.evnc(561386860);

		XmlElement primary = new XmlElement(StringTable3.evnc(561386864));
		parent.fynj(primary);
		primary.fyni(new XmlAttribute(StringTable3.evnc(561386843), primaryName));
		if (elements.gnyi().cxlk() != null)
		{
			elements.gnyi().cxlk().cwmz(primary, context);
		}
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(primary, context, StringTable3.evnc(561386789), elements.gnyi());
		}
		XmlElement primaryBox = new XmlElement(StringTable3.evnc(561386807));
		primary.fynj(primaryBox);
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(primaryBox, context, StringTable3.evnc(561386807), elements.gnyi());
		}
		if (elements.gnyi().cxlo() != null)
		{
			// Only the primary box passes a StringTable3 entry to bjpp; the secondary and tertiary
			// boxes pass string.Empty.
			elements.gnyi().cxlo().bjpp(primaryBox, context, StringTable3.evnc(561397105));
		}
		if (elements.gnyi().cxlq() != null)
		{
			elements.gnyi().cxlq().bjbz(primaryBox, context);
		}
		if (elements.gnyi().cxls() != null)
		{
			elements.gnyi().cxls().cpap(primaryBox, context);
		}
		XmlElement primaryTable = new XmlElement(StringTable3.evnc(561386753));
		primary.fynj(primaryTable);
		// The first attribute value on each table and cell, six in all, is the same entry that
		// names one row in AppendRecordFieldsCore.
		primaryTable.fyni(new XmlAttribute(StringTable3.evnc(561386989), StringTable3.evnc(561387007)));
		primaryTable.fyni(new XmlAttribute(StringTable3.evnc(561386951), StringTable3.evnc(561386970)));
		if (elements.gnyi().cxlm() != null)
		{
			// Table and cell pass the same entry to daiz, and it differs from the entries passed
			// for the outer element and the box.
			elements.gnyi().cxlm().daiz(primaryTable, context, StringTable3.evnc(561386927), elements.gnyi());
		}
		XmlElement primaryCell = new XmlElement(StringTable3.evnc(561386938));
		primary.fynj(primaryCell);
		primaryCell.fyni(new XmlAttribute(StringTable3.evnc(561386989), StringTable3.evnc(561386887)));
		primaryCell.fyni(new XmlAttribute(StringTable3.evnc(561386951), StringTable3.evnc(561386970)));
		primaryCell.fyni(new XmlAttribute(StringTable3.evnc(561387119), StringTable3.evnc(561387131)));
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(primaryCell, context, StringTable3.evnc(561386927), elements.gnyi());
		}

		// The secondary style repeats the primary layout with its own name and its own first
		// attribute values for table and cell.
		XmlElement secondary = new XmlElement(StringTable3.evnc(561386864));
		parent.fynj(secondary);
		secondary.fyni(new XmlAttribute(StringTable3.evnc(561386843), secondaryName));
		if (elements.gnyi().cxlk() != null)
		{
			elements.gnyi().cxlk().cwmz(secondary, context);
		}
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(secondary, context, StringTable3.evnc(561386789), elements.gnyi());
		}
		XmlElement secondaryBox = new XmlElement(StringTable3.evnc(561386807));
		secondary.fynj(secondaryBox);
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(secondaryBox, context, StringTable3.evnc(561386807), elements.gnyi());
		}
		if (elements.gnyi().cxlo() != null)
		{
			elements.gnyi().cxlo().bjpp(secondaryBox, context, string.Empty);
		}
		if (elements.gnyi().cxlq() != null)
		{
			elements.gnyi().cxlq().bjbz(secondaryBox, context);
		}
		if (elements.gnyi().cxls() != null)
		{
			elements.gnyi().cxls().cpap(secondaryBox, context);
		}
		XmlElement secondaryTable = new XmlElement(StringTable3.evnc(561386753));
		secondary.fynj(secondaryTable);
		secondaryTable.fyni(new XmlAttribute(StringTable3.evnc(561386989), StringTable3.evnc(561387087)));
		secondaryTable.fyni(new XmlAttribute(StringTable3.evnc(561386951), StringTable3.evnc(561386970)));
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(secondaryTable, context, StringTable3.evnc(561386927), elements.gnyi());
		}
		XmlElement secondaryCell = new XmlElement(StringTable3.evnc(561386938));
		secondary.fynj(secondaryCell);
		secondaryCell.fyni(new XmlAttribute(StringTable3.evnc(561386989), StringTable3.evnc(561387093)));
		secondaryCell.fyni(new XmlAttribute(StringTable3.evnc(561386951), StringTable3.evnc(561386970)));
		secondaryCell.fyni(new XmlAttribute(StringTable3.evnc(561387119), StringTable3.evnc(561387131)));
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(secondaryCell, context, StringTable3.evnc(561386927), elements.gnyi());
		}

		// The tertiary style follows the same layout again, with its own name and values.
		XmlElement tertiary = new XmlElement(StringTable3.evnc(561386864));
		parent.fynj(tertiary);
		tertiary.fyni(new XmlAttribute(StringTable3.evnc(561386843), tertiaryName));
		if (elements.gnyi().cxlk() != null)
		{
			elements.gnyi().cxlk().cwmz(tertiary, context);
		}
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(tertiary, context, StringTable3.evnc(561386789), elements.gnyi());
		}
		XmlElement tertiaryBox = new XmlElement(StringTable3.evnc(561386807));
		tertiary.fynj(tertiaryBox);
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(tertiaryBox, context, StringTable3.evnc(561386807), elements.gnyi());
		}
		if (elements.gnyi().cxlo() != null)
		{
			elements.gnyi().cxlo().bjpp(tertiaryBox, context, string.Empty);
		}
		if (elements.gnyi().cxlq() != null)
		{
			elements.gnyi().cxlq().bjbz(tertiaryBox, context);
		}
		if (elements.gnyi().cxls() != null)
		{
			elements.gnyi().cxls().cpap(tertiaryBox, context);
		}
		XmlElement tertiaryTable = new XmlElement(StringTable3.evnc(561386753));
		tertiary.fynj(tertiaryTable);
		tertiaryTable.fyni(new XmlAttribute(StringTable3.evnc(561386989), StringTable3.evnc(561387043)));
		tertiaryTable.fyni(new XmlAttribute(StringTable3.evnc(561386951), StringTable3.evnc(561386970)));
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(tertiaryTable, context, StringTable3.evnc(561386927), elements.gnyi());
		}
		XmlElement tertiaryCell = new XmlElement(StringTable3.evnc(561386938));
		tertiary.fynj(tertiaryCell);
		tertiaryCell.fyni(new XmlAttribute(StringTable3.evnc(561386989), StringTable3.evnc(561387016)));
		tertiaryCell.fyni(new XmlAttribute(StringTable3.evnc(561386951), StringTable3.evnc(561386970)));
		tertiaryCell.fyni(new XmlAttribute(StringTable3.evnc(561387119), StringTable3.evnc(561387131)));
		if (elements.gnyi().cxlm() != null)
		{
			elements.gnyi().cxlm().daiz(tertiaryCell, context, StringTable3.evnc(561386927), elements.gnyi());
		}

		XmlElement group = new XmlElement(StringTable3.evnc(561387025));
		parent.fynj(group);
		group.fyni(new XmlAttribute(StringTable3.evnc(561386843), groupName));
		// The group links to the primary style only when cxlu exists and its fdzr is true. The
		// secondary and tertiary styles are always listed as items, each with its own first
		// attribute value.
		if (elements.gnyi().cxlu() != null && elements.gnyi().cxlu().fdzr())
		{
			XmlElement reference = new XmlElement(StringTable3.evnc(561387258));
			reference.fyni(new XmlAttribute(StringTable3.evnc(561387223), primaryName));
			group.fynj(reference);
		}
		XmlElement items = new XmlElement(StringTable3.evnc(561387196));
		group.fynj(items);
		XmlElement item = new XmlElement(StringTable3.evnc(561387158));
		item.fyni(new XmlAttribute(StringTable3.evnc(561387342), StringTable3.evnc(561387352)));
		item.fyni(new XmlAttribute(StringTable3.evnc(561387223), secondaryName));
		items.fynj(item);
		item = new XmlElement(StringTable3.evnc(561387158));
		item.fyni(new XmlAttribute(StringTable3.evnc(561387342), StringTable3.evnc(561387346)));
		item.fyni(new XmlAttribute(StringTable3.evnc(561387223), tertiaryName));
		items.fynj(item);
	}

	/// <summary>
	/// Always uses index 1, as AppendRecordFields does, so both produce the same group name.
	/// </summary>
	private void AppendHeaderFooters(XmlElement parent, fcj context)
	{
		AppendHeaderFooterStyles(parent, context, 1);
	}

	internal void AppendRecordFields(XmlElement parent, fcj context, yem record)
	{
		AppendRecordFieldsCore(parent, context, 1, record);
	}

	internal static int NextId()
	{
		// Interlocked.Increment returns the new value, so subtracting 1 gives the value held
		// before the call: the first call returns 1, the next 2. The increment is atomic, so
		// concurrent callers in any instance get distinct ids, and after int.MaxValue the counter
		// wraps to negative.
		int id = System.Threading.Interlocked.Increment(ref nextId) - 1;
		return id;
	}

	/// <summary>
	/// Builds one record style whose name equals the group name from AppendHeaderFooterStyles for
	/// the same index. Its id comes from NextId, so each call writes a new id even when the index
	/// repeats.
	/// </summary>
	private void AppendRecordFieldsCore(XmlElement parent, fcj context, int index, yem record)
	{
		string name = StringTable3.evnc(561386669) + index + StringTable3.evnc(561386860);
		XmlElement style = new XmlElement(StringTable3.evnc(561387303));
		parent.fynj(style);
		style.fyni(new XmlAttribute(StringTable3.evnc(561387223), name));
		string idName = StringTable3.evnc(561386232);
		int id = NextId();
		style.fyni(new XmlAttribute(idName, id.ToString()));
		style.fyni(new XmlAttribute(StringTable3.evnc(561387315), StringTable3.evnc(561396773)));

		// Six rows follow, one per table or cell entry of the header/footer styles, and each holds
		// a field whose last two attributes are the same in every row.
		XmlElement row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387007)));
		style.fynj(row);
		XmlElement field = new XmlElement(StringTable3.evnc(561387286));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387516), StringTable3.evnc(561387007)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387462), StringTable3.evnc(561387438)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387406), StringTable3.evnc(561387414)));
		row.fynj(field);

		row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561386887)));
		style.fynj(row);
		field = new XmlElement(StringTable3.evnc(561387286));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387516), StringTable3.evnc(561386887)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387462), StringTable3.evnc(561387438)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387406), StringTable3.evnc(561387414)));
		row.fynj(field);

		row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387087)));
		style.fynj(row);
		field = new XmlElement(StringTable3.evnc(561387286));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387516), StringTable3.evnc(561387087)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387462), StringTable3.evnc(561387438)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387406), StringTable3.evnc(561387414)));
		row.fynj(field);

		row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387093)));
		style.fynj(row);
		field = new XmlElement(StringTable3.evnc(561387286));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387516), StringTable3.evnc(561387093)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387462), StringTable3.evnc(561387438)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387406), StringTable3.evnc(561387414)));
		row.fynj(field);

		row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387043)));
		style.fynj(row);
		// In the fifth and sixth rows, the field's first attribute takes the entries used in the
		// third and fourth rows rather than the row's own.
		field = new XmlElement(StringTable3.evnc(561387286));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387516), StringTable3.evnc(561387087)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387462), StringTable3.evnc(561387438)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387406), StringTable3.evnc(561387414)));
		row.fynj(field);

		row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387016)));
		style.fynj(row);
		field = new XmlElement(StringTable3.evnc(561387286));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387516), StringTable3.evnc(561387093)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387462), StringTable3.evnc(561387438)));
		field.fyni(new XmlAttribute(StringTable3.evnc(561387406), StringTable3.evnc(561387414)));
		row.fynj(field);

		// The seventh row holds no field but a wrapper with five fixed settings attributes.
		row = new XmlElement(StringTable3.evnc(561386927));
		row.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387627)));
		style.fynj(row);
		XmlElement wrapper = new XmlElement(StringTable3.evnc(561399170));
		row.fynj(wrapper);
		XmlElement settings = new XmlElement(StringTable3.evnc(561387598));
		wrapper.fynj(settings);
		settings.fyni(new XmlAttribute(StringTable3.evnc(561387613), StringTable3.evnc(561387560)));
		settings.fyni(new XmlAttribute(StringTable3.evnc(561387581), StringTable3.evnc(561387528)));
		settings.fyni(new XmlAttribute(StringTable3.evnc(561387548), StringTable3.evnc(561387752)));
		settings.fyni(new XmlAttribute(StringTable3.evnc(561387772), StringTable3.evnc(561392897)));
		settings.fyni(new XmlAttribute(StringTable3.evnc(561398203), StringTable3.evnc(561387727)));

		XmlElement body = new XmlElement(StringTable3.evnc(561387712));
		body.fyni(new XmlAttribute(StringTable3.evnc(561387270), StringTable3.evnc(561387733)));
		style.fynj(body);
		// The body is filled from the record's ggit() element list, not from this writer's
		// elements.
		AppendElements(body, context, record.ggit().elements, 0, record);
	}

	private static void AppendElements(XmlElement target, fcj context, ElementList2 list, int level, yem record)
	{
		list.gnyp(target, context, record);
	}

	/// <summary>
	/// Wraps the header/footer styles in a new block element under parent.
	/// </summary>
	internal void AppendDocumentBlock(XmlElement parent, fcj context)
	{
		XmlElement block = new XmlElement(StringTable3.evnc(561387683));
		parent.fynj(block);
		AppendHeaderFooters(block, context);
	}
}
