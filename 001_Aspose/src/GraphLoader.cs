/*
 * Builds a RecordWriter3 object graph from an XML document, given either as a byte array or as a
 * source string with a flag, and walks it with an XmlTokenReader. The walk goes through a family
 * of private ReadElement overloads, one per target type, and C# overload resolution on the second
 * argument picks which one runs. Each overload reads its element's attributes, returns the reader
 * to the element, and then either consumes an empty element or walks its child start elements,
 * recursing for known names and skipping the rest. Most element types also store themselves in the
 * static RegisteredState.Registry under a non-empty key, and a later entry with the same key
 * overwrites an earlier one. A Stack passed through the group-related overloads holds one
 * ChartFormat3 per enclosing RecordGroup2, and each FormulaCompiler2 keeps a copy of it.
 */
using System;
using System.Collections;

/// <summary>
/// Holds no instance state. The public Load overloads are the entry points, and all reading is done
/// by private static methods that share only the static PendingEntries list and
/// RegisteredState.Registry.
/// </summary>
internal sealed class GraphLoader
{
	public GraphLoader()
	{

	}

	/// <summary>
	/// Receives every FormulaCompiler2 that has a non-empty key, in the order the compilers finish
	/// reading. It is static and nothing in this class clears it, so entries from earlier Load
	/// calls stay ahead of those from later calls.
	/// </summary>
	internal static ArrayList PendingEntries = new ArrayList();

	/// <summary>
	/// Reads from an in-memory stream over the bytes and swallows reading errors. On failure the
	/// caller gets back whatever the writer held when the exception was raised.
	/// </summary>
	public static RecordWriter3 Load(byte[] data)
	{
		return Load(string.Empty, false, data, false);
	}
	
	/// <summary>
	/// Passing null data makes the private overload build the reader from the source string and
	/// flag. Errors during reading are swallowed, as in the single-argument byte overload.
	/// </summary>
	public static RecordWriter3 Load(string source, bool sourceFlag)
	{
		return Load(source, sourceFlag, null, false);
	}

	/// <summary>
	/// Same as the single-argument byte overload, except the caller chooses whether exceptions
	/// raised while reading propagate.
	/// </summary>
	public static RecordWriter3 Load(byte[] data, bool throwOnError)
	{
		return Load(string.Empty, false, data, throwOnError);
	}

	/// <summary>
	/// Data takes precedence: when data is non-null, source and sourceFlag are ignored. The reader
	/// is constructed before the try block, so an exception from the XmlTokenReader constructor
	/// reaches the caller even when throwOnError is false.
	/// </summary>
	private static RecordWriter3 Load(string source, bool sourceFlag, byte[] data, bool throwOnError)
	{
		XmlTokenReader reader = null;
		if (data == null)
		{
			reader = new XmlTokenReader(source, sourceFlag);
		}
		else
		{
			System.IO.MemoryStream figuaddn = new System.IO.MemoryStream(data);
			System.IO.Stream figurSubld = (System.IO.Stream)figuaddn;
			reader = new XmlTokenReader(figurSubld);
		}
		RecordWriter3 writer = null;
		try
		{			
			if (reader != null)
			{
				// Load always reads in Deferred mode. The per-element Close calls inside the
				// ReadElement overloads run only for Immediate, so here the whole graph is closed
				// once by writer.Close after reading has finished.
				Context3 context = Context3.Deferred;
				writer = new RecordWriter3();
				ReadElement(reader, writer, context);
				writer.Close(context);
			}
			return writer;
		}
		catch (Exception)
		{
			// With throwOnError false, any exception from reading is swallowed, including one from
			// writer.Close itself. The writer built so far is returned, so callers may receive a
			// partly filled graph.
			if (throwOnError)
			{
				throw;
			}
			return writer;
		}
	}

	/// <summary>
	/// Reads the root element into the writer. If the first content node does not carry the
	/// expected root name, it returns at once and leaves the writer without a name or children;
	/// Load still closes and returns that writer.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, RecordWriter3 writer, Context3 context)
	{
		reader.MoveToContent();
		if (reader.GetQualifiedName() != StringTable.GetString(-301242609))
		{
			return;
		}
		if (reader.HasAttributes())
		{
			// Only one root attribute is recognised and the others are stepped over. ResetToRoot
			// moves the reader from the last attribute back to the element, which IsEmptyElement
			// and Read below rely on.
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301242619))
				{
					writer.Name = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Records whether a header element has been seen yet. In Immediate mode a second header
		// throws; in Deferred mode every header element feeds the same HandlerRegistry.
		bool firstHeader = true;
		// One stack serves the whole document and starts empty, so a compiler directly under the
		// root copies an empty stack. Groups push and pop on it while their children are read.
		System.Collections.Stack stack = new System.Collections.Stack();
		// Steps off the root start tag. Each loop pass then handles one child start element
		// positioned by DocumentHelpers.AdvanceToStart.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name != null)
			{
				// Switching on name length is a cheap filter before the full string comparisons. A
				// break leaves the switch and falls through to SkipElementContent. A continue
				// bypasses that skip, because the matched handler has already consumed the child.
				switch (name.Length)
				{
					case 10:
						// The 10-character name tested here begins with 'a'. Any other
						// 10-character name starting with 'a' is skipped without being compared to
						// the second 10-character name.
						if (name[0] == 'a')
						{
							if (name == StringTable.GetString(-301243206))
							{
								NameOptions options = new NameOptions();
								ReadElement(reader, options);
								writer.Reserved.Add(options);
								continue;
							}
							break;
						}
						if (name == StringTable.GetString(-301242549))
						{
							RecordGroup2 group = new RecordGroup2();
							ReadElement(reader, group, stack, context);
							writer.Groups.Add(group);
							continue;
						}
						break;
					case 11:
						if (name == StringTable.GetString(-301242517))
						{
							// A repeated header element is rejected only in Immediate mode.
							if (context == Context3.Immediate && !firstHeader)
							{
								throw new InvalidOperationException(StringTable.GetString(-301243143));
							}
							// The registry is created lazily, so several header elements add into
							// one registry instead of replacing it.
							if (writer.Header == null)
							{
								writer.Header = new HandlerRegistry();
							}
							ReadElement(reader, writer.Header, stack, context);
							firstHeader = false;
							continue;
						}
						break;
					case 7:
						if (name == StringTable.GetString(-301242535))
						{
							ChartFormat3 format = new ChartFormat3();
							ReadElement(reader, format, context);
							writer.ExtraParts.Add(format);
							continue;
						}
						break;
					case 9:
						if (name == StringTable.GetString(-301243223))
						{
							Link link = new Link();
							ReadElement(reader, link, stack, context);
							writer.Tables.Add(link);
							continue;
						}
						break;
					case 13:
						if (name == StringTable.GetString(-301243239))
						{
							DefaultTextHolder holder = new DefaultTextHolder();
							ReadElement(reader, holder);
							writer.TextHolders.Add(holder);
							continue;
						}
						break;
					case 5:
						if (name == StringTable.GetString(-301243251))
						{
							FormulaCompiler2 compiler = new FormulaCompiler2();
							ReadElement(reader, compiler, stack, context);
							writer.Items.Add(compiler);
							continue;
						}
						break;
				}
			}
			// Reached for null names, unmatched lengths and unmatched names. The whole child
			// subtree is skipped, so the loop resumes at the next sibling.
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Fills the eleven keyed tables of the header registry, each keyed by the child's own key or
	/// label field. Indexer assignment means a later child with the same key replaces the earlier
	/// one in that table. Group, compiler, format and link children use the same element names as
	/// at the root, but here they go into keyed tables rather than the writer's lists.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, HandlerRegistry registry, System.Collections.Stack stack, Context3 context)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name != null)
			{
				switch (name.Length)
				{
					case 5:
						// The two 5-character names are split on the first character: 'b' selects
						// Operator, and anything else is compared against the FormulaCompiler2
						// name.
						if (name[0] == 'b')
						{
							if (name == StringTable.GetString(-301243379))
							{
								Operator op = new Operator();
								ReadElement(reader, op, context);
								registry.Handlers1[op.Key] = op;
								continue;
							}
							break;
						}
						if (name == StringTable.GetString(-301243251))
						{
							FormulaCompiler2 compiler = new FormulaCompiler2();
							ReadElement(reader, compiler, stack, context);
							registry.Handlers8[compiler.key] = compiler;
							continue;
						}
						break;
					case 7:
						// The two 7-character names are split the same way: 'c' selects
						// ChartFormat3, and anything else is compared against the Frame2 name.
						if (name[0] == 'c')
						{
							if (name == StringTable.GetString(-301242535))
							{
								ChartFormat3 format = new ChartFormat3();
								ReadElement(reader, format, context);
								registry.Handlers4[format.Title] = format;
								continue;
							}
							break;
						}
						if (name == StringTable.GetString(-301243293))
						{
							Frame2 frame = new Frame2();
							ReadElement(reader, frame, context);
							registry.Handlers6[frame.Key] = frame;
							continue;
						}
						break;
					case 6:
						if (name == StringTable.GetString(-301241591))
						{
							DefaultFontCollection fonts = new DefaultFontCollection();
							ReadElement(reader, fonts, context);
							registry.Handlers2[fonts.Key] = fonts;
							continue;
						}
						break;
					case 15:
						if (name == StringTable.GetString(-301243271))
						{
							PairedReferenceNode node = new PairedReferenceNode();
							ReadElement(reader, node, context);
							registry.Handlers3[node.Key] = node;
							continue;
						}
						break;
					case 11:
						if (name == StringTable.GetString(-301242947))
						{
							NodeMergeRecord mergeRecord = new NodeMergeRecord();
							ReadElement(reader, mergeRecord, context);
							registry.Handlers9[mergeRecord.label] = mergeRecord;
							continue;
						}
						break;
					case 10:
						if (name == StringTable.GetString(-301242549))
						{
							RecordGroup2 group = new RecordGroup2();
							ReadElement(reader, group, stack, context);
							registry.Handlers10[group.label] = group;
							continue;
						}
						break;
					case 9:
						// Three 9-character names share this case and are tested in turn. An
						// unmatched name breaks out to the skip below.
						if (name == StringTable.GetString(-301243299))
						{
							MergeableGroup mergeable = new MergeableGroup();
							ReadElement(reader, mergeable, context);
							registry.Handlers5[mergeable.Name] = mergeable;
							continue;
						}
						if (name == StringTable.GetString(-301243315))
						{
							ControlState control = new ControlState();
							ReadElement(reader, control, context);
							registry.Handlers7[control.Label] = control;
							continue;
						}
						if (name == StringTable.GetString(-301243223))
						{
							Link link = new Link();
							ReadElement(reader, link, stack, context);
							registry.Handlers11[link.Key] = link;
							continue;
						}
						break;
				}
			}
			// Unrecognised header children are skipped whole so that the next sibling can be read.
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads a format's eight string attributes, which are dispatched by name length. It then reads
	/// at most one object of each of six kinds from the child elements; a repeated child kind
	/// replaces the earlier object. Each child object is assigned to the format before it is read.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, ChartFormat3 format, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name != null)
				{
					switch (name.Length)
					{
						case 2:
							if (name == StringTable.GetString(-301379500))
							{
								format.Title = reader.ReadValueString();
							}
							break;
						case 10:
							if (name == StringTable.GetString(-301242973))
							{
								format.parentKey = reader.ReadValueString();
							}
							break;
						case 9:
							if (name == StringTable.GetString(-301242990))
							{
								format.fillKey = reader.ReadValueString();
							}
							break;
						case 18:
							if (name == StringTable.GetString(-301243006))
							{
								format.borderKey = reader.ReadValueString();
							}
							break;
						case 14:
							if (name == StringTable.GetString(-301242903))
							{
								format.markerKey = reader.ReadValueString();
							}
							break;
						case 12:
							// The two 12-character attribute names share this case and are
							// compared in turn.
							if (name == StringTable.GetString(-301242916))
							{
								format.dataLabelKey = reader.ReadValueString();
							}
							else if (name == StringTable.GetString(-301242943))
							{
								format.fontKey = reader.ReadValueString();
							}
							break;
						case 8:
							if (name == StringTable.GetString(-301243082))
							{
								format.errorBarKey = reader.ReadValueString();
							}
							break;
					}
				}
			}
			// Returns the reader from the attributes to the element, so the empty check and the
			// child walk start from the right node.
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			// Any child name other than the six below is skipped with its whole subtree.
			if (name == StringTable.GetString(-301241591))
			{
				format.FillFormat = new DefaultFontCollection();
				ReadElement(reader, format.FillFormat, context);
			}
			else if (name == StringTable.GetString(-301243271))
			{
				format.BorderFormat = new PairedReferenceNode();
				ReadElement(reader, format.BorderFormat, context);
			}
			else if (name == StringTable.GetString(-301242947))
			{
				format.MarkerFormat = new NodeMergeRecord();
				ReadElement(reader, format.MarkerFormat, context);
			}
			else if (name == StringTable.GetString(-301243299))
			{
				format.DataLabelFormat = new MergeableGroup();
				ReadElement(reader, format.DataLabelFormat, context);
			}
			else if (name == StringTable.GetString(-301243379))
			{
				format.ErrorBarFormat = new Operator();
				ReadElement(reader, format.ErrorBarFormat, context);
			}
			else if (name == StringTable.GetString(-301243315))
			{
				format.FontFormat = new ControlState();
				ReadElement(reader, format.FontFormat, context);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// In Immediate mode the format is closed before registration, so the registered object is
		// already closed. In Deferred mode, closing happens through writer.Close in Load.
		if (context == Context3.Immediate)
		{
			format.Close(context);
		}
		// A format whose Title equals the empty string stays only in its parent's collection and
		// is not entered in the registry.
		if (format.Title != string.Empty)
		{
			RegisteredState.Registry[format.Title] = format;
		}
	}

	/// <summary>
	/// Reads a group and everything nested in it. The three attributes are all read before the
	/// frame format below is built, so their order within the element does not matter.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, RecordGroup2 group, System.Collections.Stack stack, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					group.label = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301242973))
				{
					group.caption = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243082))
				{
					group.note = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		// An empty group returns before anything is pushed, so nothing needs popping.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// The pushed format carries only this group's caption and note, and every FormulaCompiler2
		// nested at any depth copies it. For group A containing group B containing compiler C, C's
		// copy holds B's format on top and A's beneath it, while a compiler directly under A sees
		// only A's.
		ChartFormat3 format = new ChartFormat3();
		format.parentKey = group.caption;
		format.errorBarKey = group.note;
		stack.Push(format);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301243251))
			{
				FormulaCompiler2 compiler = new FormulaCompiler2();
				ReadElement(reader, compiler, stack, context);
				group.childRecords.Add(compiler);
			}
			else if (name == StringTable.GetString(-301242549))
			{
				RecordGroup2 childGroup = new RecordGroup2();
				// Nested groups recurse with the same stack, so their formats sit above this
				// group's format while they are read.
				ReadElement(reader, childGroup, stack, context);
				group.childGroups.Add(childGroup);
			}
			else if (name == StringTable.GetString(-301243223))
			{
				Link link = new Link();
				ReadElement(reader, link, stack, context);
				group.pendingUpdates.Add(link);
			}
			else if (name == StringTable.GetString(-301243206))
			{
				NameOptions options = new NameOptions();
				ReadElement(reader, options);
				group.attachments.Add(options);
			}
			else if (name == StringTable.GetString(-301243239))
			{
				DefaultTextHolder holder = new DefaultTextHolder();
				ReadElement(reader, holder);
				group.references.Add(holder);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// Flatten runs after all children are read and before registration, so the registry holds
		// the group after Flatten has run on it.
		group.Flatten();
		if (group.label != string.Empty)
		{
			RegisteredState.Registry[group.label] = group;
		}
		// Popping restores the stack to its state on entry, so sibling groups and later root
		// children do not see this group's format.
		stack.Pop();
	}

	/// <summary>
	/// Reads a link's four string attributes and reads no child content. An empty link returns
	/// before the registration below, so it is kept in its parent's collection but not entered in
	/// the registry.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, Link link, System.Collections.Stack stack, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					link.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243097))
				{
					link.Source = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243116))
				{
					link.Target = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243135))
				{
					link.Relation = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		if (link.Key != string.Empty)
		{
			RegisteredState.Registry[link.Key] = link;
		}
	}

	/// <summary>
	/// Reads two attributes. An empty element is consumed here, and the caller adds the object to
	/// its collection without registering it.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, NameOptions options)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301357884))
				{
					options.Id = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243016))
				{
					options.Type = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads three attributes and skips any child elements whole. The name fetched inside the loop
	/// is not used.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, DefaultTextHolder holder)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301357884))
				{
					holder.Id = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243016))
				{
					holder.Type = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301425542))
				{
					holder.text = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.GetQualifiedName();
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads eight attributes dispatched by name length, where one shared length covers three names
	/// and another covers two. It then captures the element text and a snapshot of the enclosing
	/// group formats.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, FormulaCompiler2 compiler, System.Collections.Stack stack, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name != null)
				{
					switch (name.Length)
					{
						case 8:
							if (name == StringTable.GetString(-301243082))
							{
								compiler.argumentName = reader.ReadValueString();
							}
							else if (name == StringTable.GetString(-301406094))
							{
								compiler.prefixText = reader.ReadValueString();
							}
							else if (name == StringTable.GetString(-301243042))
							{
								compiler.positionText = reader.ReadValueString();
							}
							break;
						case 10:
							if (name == StringTable.GetString(-301242973))
							{
								compiler.captionText = reader.ReadValueString();
							}
							else if (name == StringTable.GetString(-301243057))
							{
								compiler.suffixText = reader.ReadValueString();
							}
							break;
						case 2:
							if (name == StringTable.GetString(-301379500))
							{
								compiler.key = reader.ReadValueString();
							}
							break;
						case 4:
							if (name == StringTable.GetString(-301357884))
							{
								compiler.defaultPrefix = reader.ReadValueString();
							}
							break;
						case 12:
							if (name == StringTable.GetString(-301243031))
							{
								compiler.sourceText = reader.ReadValueString();
							}
							break;
					}
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// The element text is read after ResetToRoot has put the reader back on the element. An
		// empty element returns earlier, so its separatorText and operandStack are left unset.
		compiler.separatorText = reader.ReadElementText();
		// Stack.Clone makes a shallow copy in the same order. Later pushes and pops by enclosing
		// groups therefore leave this snapshot unchanged, while the ChartFormat3 objects in it
		// stay shared with the original stack.
		compiler.operandStack = (System.Collections.Stack)stack.Clone();
		if (context == Context3.Immediate)
		{
			// Closing in Immediate mode happens after the stack snapshot is taken, so Close can
			// see operandStack.
			compiler.Close(context);
		}
		// Only keyed compilers are registered and queued. PendingEntries keeps every one of them,
		// even when a later compiler with the same key replaces this one in the registry.
		if (compiler.key != string.Empty)
		{
			RegisteredState.Registry[compiler.key] = compiler;
			PendingEntries.Add(compiler);
		}
	}

	/// <summary>
	/// Reads six string attributes, then child elements: an optional NodeMergeRecord, a Range2, a
	/// ChartStyleSettings and an item list. Two further child names are skipped just as unknown
	/// ones are, and a repeated child kind replaces the earlier object.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, MergeableGroup group, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					group.Name = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237570))
				{
					group.PrimaryText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237597))
				{
					group.SecondaryText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237601))
				{
					group.TertiaryText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237624))
				{
					group.QuaternaryText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301424802))
				{
					group.QuinaryText = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301242947))
			{
				group.baseState = new NodeMergeRecord();
				ReadElement(reader, group.baseState, context);
			}
			else if (name == StringTable.GetString(-301237519))
			{
				group.settings = new Range2();
				ReadElement(reader, group.settings);
			}
			else if (name == StringTable.GetString(-301237536))
			{
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301237550))
			{
				group.meta = new ChartStyleSettings();
				ReadElement(reader, group.meta);
			}
			else if (name == StringTable.GetString(-301237567))
			{
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301237708))
			{
				// The item list is read straight into the group's list and lookup table. The list
				// keeps every item in document order, while the table keeps the last item per key.
				ReadElement(reader, group.mergedItems, group.itemsByKey);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// A group whose Name equals the empty string is not registered.
		if (group.Name != string.Empty)
		{
			RegisteredState.Registry[group.Name] = group;
		}
	}

	/// <summary>
	/// Reads a label attribute, then style children and secondary style lists. Each style child
	/// goes into both the ordered primaryNodes list and the primaryIndex table, so on a duplicate
	/// key the list holds both records while the table keeps only the last.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, NodeMergeRecord record, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301379500))
				{
					record.label = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301237732))
			{
				StyleRecord2 style = new StyleRecord2();
				ReadElement(reader, style, context);
				record.primaryNodes.Add(style);
				record.primaryIndex[style.Key] = style;
			}
			else if (name == StringTable.GetString(-301237746))
			{
				// A secondary list element is read whole by the collection overload, and its
				// styles are appended to the same secondary pair. Several such elements therefore
				// accumulate rather than replace one another.
				ReadElement(reader, record.secondaryNodes, record.secondaryIndex, context);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		if (record.label != string.Empty)
		{
			RegisteredState.Registry[record.label] = record;
		}
	}

	/// <summary>
	/// Reads the children of an item list element into both a list and a table. Only children with
	/// the item name are read; others are skipped with their subtree.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, System.Collections.ArrayList items, System.Collections.Hashtable itemsByKey)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301237653))
			{
				Item item = new Item();
				ReadElement(reader, item);
				items.Add(item);
				itemsByKey[item.Key] = item;
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads four string attributes. Key is the value its owner uses to index the item in its
	/// table.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, Item item)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301237732))
				{
					item.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301357850))
				{
					item.Name = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301358120))
				{
					item.Description = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237667))
				{
					item.Label = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads key and value attributes, then child elements. List items are indexed by Name, so a
	/// duplicate name keeps only the last item, while options and text holders are appended in
	/// document order.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, Operator op, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					op.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237687))
				{
					op.Value = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301237319))
			{
				ListItem2 listItem = new ListItem2();
				ReadElement(reader, listItem);
				op.Items[listItem.Name] = listItem;
			}
			else if (name == StringTable.GetString(-301243206))
			{
				NameOptions options = new NameOptions();
				ReadElement(reader, options);
				op.Options.Add(options);
			}
			else if (name == StringTable.GetString(-301243239))
			{
				DefaultTextHolder holder = new DefaultTextHolder();
				ReadElement(reader, holder);
				op.TextHolders.Add(holder);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		if (context == Context3.Immediate)
		{
			op.Close(context);
		}
		if (op.Key != string.Empty)
		{
			RegisteredState.Registry[op.Key] = op;
		}
	}
	
	/// <summary>
	/// Reads three string attributes. The owning Operator indexes the list item by Name, so Name
	/// should be set for it to be found.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, ListItem2 listItem)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301357850))
				{
					listItem.Name = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301358120))
				{
					listItem.Description = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237667))
				{
					listItem.Label = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads key and reference attributes, then an optional NodeMergeRecord child. A repeated
	/// merge-record child replaces the earlier one.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, DefaultFontCollection fonts, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					fonts.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301242903))
				{
					fonts.Reference = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301242947))
			{
				fonts.MergeRecord = new NodeMergeRecord();
				ReadElement(reader, fonts.MergeRecord, context);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		if (context == Context3.Immediate)
		{
			fonts.Close(context);
		}
		if (fonts.Key != string.Empty)
		{
			RegisteredState.Registry[fonts.Key] = fonts;
		}
	}

	/// <summary>
	/// Reads key and label attributes. FirstChild ends up holding the last Frame2 child read, since
	/// each frame child replaces the one before it.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, PairedReferenceNode node, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					node.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237331))
				{
					node.Label = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301243293))
			{
				node.FirstChild = new Frame2();
				ReadElement(reader, node.FirstChild, context);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		if (context == Context3.Immediate)
		{
			node.Close(context);
		}
		if (node.Key != string.Empty)
		{
			RegisteredState.Registry[node.Key] = node;
		}
	}

	/// <summary>
	/// Reads three attributes, then child elements. ConnectionInfo and nested Frame2 children go
	/// into the one Children list in document order, so consumers must check each entry's type.
	/// Size and Text keep the last of their kind, and nested frames recurse through this same
	/// overload.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, Frame2 frame, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					frame.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301357884))
				{
					frame.Type = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237348))
				{
					frame.Label = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301237373))
			{
				ConnectionInfo connection = new ConnectionInfo();
				ReadElement(reader, connection);
				frame.Children.Add(connection);
			}
			else if (name == StringTable.GetString(-301234788))
			{
				frame.Size = new Size2();
				ReadElement(reader, frame.Size);
			}
			else if (name == StringTable.GetString(-301237256))
			{
				frame.Text = new TextHolder();
				ReadElement(reader, frame.Text);
			}
			else if (name == StringTable.GetString(-301419535))
			{
				reader.SkipElementContent();
			}
			else if (name == StringTable.GetString(-301243293))
			{
				Frame2 child = new Frame2();
				ReadElement(reader, child, context);
				frame.Children.Add(child);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// As with the other closable types, Close runs only in Immediate mode and before
		// registration.
		if (context == Context3.Immediate)
		{
			frame.Close(context);
		}
		if (frame.Key != string.Empty)
		{
			RegisteredState.Registry[frame.Key] = frame;
		}
	}

	/// <summary>
	/// Reads four connection attributes as raw strings; nothing here parses or checks them.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, ConnectionInfo connection)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301425494))
				{
					connection.ServerName = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237269))
				{
					connection.Database = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301261820))
				{
					connection.UserName = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237274))
				{
					connection.Options = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Width and Height are kept as the raw attribute strings, with no numeric parsing here.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, Size2 size)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					size.Key = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237289))
				{
					size.Width = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237309))
				{
					size.Height = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Text comes from the same attribute name that most other element types store as their key.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, TextHolder holder)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301379500))
				{
					holder.Text = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads five attributes. As with links, only a non-empty element reaches Close and
	/// registration, so an empty control is stored by its parent but not registered.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, ControlState control, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301379500))
				{
					control.Label = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301406203))
				{
					control.Style = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301242943))
				{
					control.Hint = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237449))
				{
					control.Value = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301243057))
				{
					control.DefaultName = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		if (context == Context3.Immediate)
		{
			control.Close(context);
		}
		if (control.Label != string.Empty)
		{
			RegisteredState.Registry[control.Label] = control;
		}
	}

	/// <summary>
	/// Reads nine attributes dispatched by name length. The attribute that most types treat as
	/// their key lands in Id here, while Key, which the owning tables index on, comes from a
	/// different attribute. Styles are neither closed nor registered by this overload.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, StyleRecord2 style, Context3 context)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name != null)
				{
					switch (name.Length)
					{
						case 4:
							if (name == StringTable.GetString(-301357884))
							{
								style.DefaultFormat = reader.ReadValueString();
							}
							else if (name == StringTable.GetString(-301357850))
							{
								style.Key = reader.ReadValueString();
							}
							break;
						case 3:
							if (name == StringTable.GetString(-301377626))
							{
								style.Caption = reader.ReadValueString();
							}
							else if (name == StringTable.GetString(-301377636))
							{
								style.Label = reader.ReadValueString();
							}
							break;
						case 2:
							if (name == StringTable.GetString(-301379500))
							{
								style.Id = reader.ReadValueString();
							}
							break;
						case 7:
							if (name == StringTable.GetString(-301237466))
							{
								style.DefaultPattern = reader.ReadValueString();
							}
							break;
						case 11:
							if (name == StringTable.GetString(-301237488))
							{
								style.Option = reader.ReadValueString();
							}
							break;
						case 9:
							if (name == StringTable.GetString(-301237498))
							{
								style.Map = reader.ReadValueString();
							}
							break;
						case 5:
							if (name == StringTable.GetString(-301237667))
							{
								style.Tag = reader.ReadValueString();
							}
							break;
					}
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			// The last Frame2 child becomes Parent, replacing any earlier one.
			if (reader.GetQualifiedName() == StringTable.GetString(-301243293))
			{
				style.Parent = new Frame2();
				ReadElement(reader, style.Parent, context);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads the children of a style list element into an ordered list and a table keyed by Key. On
	/// a duplicate key the list holds both records while the table keeps only the last.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, System.Collections.ArrayList styles, System.Collections.Hashtable stylesByKey, Context3 context)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301237732))
			{
				StyleRecord2 style = new StyleRecord2();
				ReadElement(reader, style, context);
				styles.Add(style);
				stylesByKey[style.Key] = style;
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads Start and End as raw strings; nothing here checks their order or format.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, Range2 range)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301237386))
				{
					range.Start = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301358120))
				{
					range.End = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads four string attributes and ignores any others. An empty element is consumed here.
	/// </summary>
	private static void ReadElement(XmlTokenReader reader, ChartStyleSettings settings)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301266055))
				{
					settings.titleText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301208699))
				{
					settings.styleText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301208695))
				{
					settings.xAxisText = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301237667))
				{
					settings.yAxisText = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
	}
}
