/*
 * Pull parser with hand-written fast paths over its character buffer. Skip jumps past an element's
 * whole content, ReadContentRaw returns an element's inner markup as text, and BuildTree turns the
 * current element into linked tree nodes. The scanners treat '\0' as the end of loaded data and
 * refill before going on. They stop only at an end tag whose name equals the open element's name,
 * skip comments, declarations and processing instructions, and jump over quoted values so that a
 * '>' inside quotes does not end a tag. All three finish with Read, leaving the reader past the
 * element.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class MarkupReader : PullParser
{
	public MarkupReader(Stream stream) : base(stream)
	{
	}

	public MarkupReader(string text, bool flag) : base(text, flag)
	{
	}

	/// <summary>
	/// The scan runs only on a non-empty element start. For any other node, Skip just calls Read.
	/// </summary>
	public override void Skip()
	{
		if (this.nodeStack[0].GetNodeType() == XmlNodeType.Element && !this.nodeStack[0].IsEmptyElement())
		{
			bool reading = true;
			char[] name = this.nodeStack[0].GetName().ToCharArray();
			while (reading)
			{
				// position is incremented before each check, so it always points at the character
				// being examined.
				this.position++;
				switch (this.buffer[this.position])
				{
				case '\0':
					this.FillBuffer();
					// After a refill, position steps back so that the increment at the top of the
					// loop examines the same index again.
					this.position--;
					break;
				case '<':
				{
					// The character after '<' may lie beyond the loaded data, so the buffer is
					// refilled before it is read.
					this.position++;
					if (this.position >= this.bufferLength)
					{
						this.FillBuffer();
					}
					char next = this.buffer[this.position];
					if (next == '!')
					{
						this.SkipDeclaration();
					}
					else if (next == '?')
					{
						this.SkipProcessingInstruction();
					}
					else if (next == '/')
					{
						// The end tag's name is compared with the open element's name one
						// character at a time. matched counts how many characters have been
						// compared so far.
						bool inTag = true;
						int matched = 0;
						bool matches = true;
						while (inTag)
						{
							this.position++;
							char c = this.buffer[this.position];
							switch (c)
							{
							case '\0':
								this.FillBuffer();
								this.position--;
								break;
							case '>':
								inTag = false;
								// Reaching '>' or whitespace before every name character has
								// matched rejects a shorter name. For example, an open element
								// 'abc' does not match '</ab>', because matched is 2 when '>'
								// arrives.
								if (matched < name.Length)
								{
									matches = false;
								}
								break;
							case '\t':
							case '\n':
							case '\r':
							case ' ':
								if (matched < name.Length)
								{
									matches = false;
								}
								break;
							default:
								if (matches)
								{
									// A longer name fails as well. With an open element 'ab', the
									// 'c' in '</abc>' arrives when matched already equals the name
									// length.
									if (!(matched < name.Length && name[matched++] == this.buffer[this.position]))
									{
										matches = false;
									}
								}
								break;
							}
						}
						// Only a matching end tag ends the scan; every other end tag is passed
						// over.
						if (matches)
						{
							reading = false;
						}
					}
					else
					{
						// Any other tag is read up to its closing '>'. Quoted attribute values are
						// skipped whole so that a '>' inside them is ignored.
						bool inTag = true;
						while (inTag)
						{
							this.position++;
							char c = this.buffer[this.position];
							switch (c)
							{
							case '\0':
								this.FillBuffer();
								this.position--;
								break;
							case '"':
							case '\'':
							{
								char quote = this.buffer[this.position];
								do
								{
									this.position++;
									if (this.position >= this.bufferLength)
									{
										this.FillBuffer();
									}
								}
								while (this.buffer[this.position] != quote);
								break;
							}
							case '>':
								inTag = false;
								break;
							}
						}
					}
					break;
				}
				}
			}
		}
		// Read then parses on from the scan position to the next node.
		this.Read();
	}

	/// <summary>
	/// Returns the markup between the current element's start and end tags, with comments,
	/// declarations and processing instructions left out, and moves past the element. Text,
	/// end-tag, CDATA, comment, PI and whitespace nodes, as well as empty elements, only advance
	/// and return an empty string.
	/// </summary>
	public override string ReadContentRaw()
	{
		switch (this.currentNode.GetNodeType())
		{
		case XmlNodeType.Text:
		case XmlNodeType.EndElement:
		case XmlNodeType.CData:
		case XmlNodeType.Comment:
		case XmlNodeType.ProcessingInstruction:
		case XmlNodeType.Whitespace:
			this.Read();
			return string.Empty;
		}
		if (this.nodeStack[0].IsEmptyElement())
		{
			this.Read();
			return string.Empty;
		}
		// The stacked element node is reused as the current node and marked EndElement before the
		// raw scan begins.
		this.currentNode = this.nodeStack[0];
		this.currentNode.SetNodeType(XmlNodeType.EndElement);
		// tokenStart marks where the next run of kept text begins, which is just after the start
		// tag's '>'.
		this.tokenStart = this.position + 1;
		bool reading = true;
		char[] name = this.nodeStack[0].GetName().ToCharArray();
		// tailLength holds the length of the last end tag scanned, so that the closing tag can be
		// trimmed off the result.
		int tailLength = 0;
		while (reading)
		{
			this.position++;
			switch (this.buffer[this.position])
			{
			case '\0':
				this.RefillBuffer();
				this.position--;
				break;
			case '<':
			{
				this.position++;
				if (this.position >= this.bufferLength)
				{
					this.RefillBuffer();
				}
				char next = this.buffer[this.position];
				switch (next)
				{
				case '!':
					// Text kept before the '<' is saved into textBuffer, and the -1 leaves the '<'
					// out. When '!' sits at index 0 the '<' is no longer in the buffer, so the
					// last character of textBuffer is removed instead.
					if (this.position == 0)
					{
						this.textBuffer.Remove(this.textBuffer.Length - 1, 1);
					}
					else
					{
						this.textBuffer.Append(this.buffer, this.tokenStart, this.position - this.tokenStart - 1);
					}
					this.SkipDeclaration();
					// Kept text resumes right after the skipped construct.
					this.tokenStart = this.position + 1;
					break;
				case '?':
					if (this.position == 0)
					{
						this.textBuffer.Remove(this.textBuffer.Length - 1, 1);
					}
					else
					{
						this.textBuffer.Append(this.buffer, this.tokenStart, this.position - this.tokenStart - 1);
					}
					this.SkipProcessingInstruction();
					this.tokenStart = this.position + 1;
					break;
				case '/':
				{
					bool inTag = true;
					// tailLength starts at 2 for '<' and '/', and each further tag character adds
					// one. For example, '</ab>' gives 5.
					tailLength = 2;
					int matched = 0;
					bool matches = true;
					while (inTag)
					{
						tailLength++;
						this.position++;
						char c = this.buffer[this.position];
						switch (c)
						{
						case '\0':
							// A '\0' is not part of the tag, so the count it added is taken back.
							tailLength--;
							this.RefillBuffer();
							this.position--;
							break;
						case '>':
							inTag = false;
							if (matched < name.Length)
							{
								matches = false;
							}
							break;
						case '\t':
						case '\n':
						case '\r':
						case ' ':
							if (matched < name.Length)
							{
								matches = false;
							}
							break;
						default:
							if (matches)
							{
								if (!(matched < name.Length && name[matched++] == this.buffer[this.position]))
								{
									matches = false;
								}
							}
							break;
						}
					}
					if (matches)
					{
						reading = false;
					}
					break;
				}
				default:
				{
					bool inTag = true;
					while (inTag)
					{
						this.position++;
						char c = this.buffer[this.position];
						switch (c)
						{
						case '\0':
							this.RefillBuffer();
							this.position--;
							break;
						case '"':
						case '\'':
						{
							char quote = this.buffer[this.position];
							do
							{
								this.position++;
								if (this.position >= this.bufferLength)
								{
									this.RefillBuffer();
								}
							}
							while (this.buffer[this.position] != quote);
							break;
						}
						case '>':
							inTag = false;
							break;
						}
					}
					break;
				}
				}
				break;
			}
			}
		}
		this.Read();
		// If pieces have already been gathered in textBuffer, the final run is appended and the
		// closing tag's length is cut from the end. Otherwise the result is sliced straight out of
		// the buffer.
		if (this.textBuffer.Length != 0)
		{
			this.textBuffer.Append(this.buffer, this.tokenStart, this.position - this.tokenStart);
			return this.textBuffer.ToString(0, this.textBuffer.Length - tailLength);
		}
		return new string(this.buffer, this.tokenStart, this.position - this.tokenStart - tailLength);
	}

	/// <summary>
	/// Builds nodes for the current element and all of its content, attaches them under the
	/// document node and moves past the element. It returns either the document or only the built
	/// element, which is the document's sole child.
	/// </summary>
	public override TreeNode2 BuildTree(IConverter converter, bool includeDocument)
	{
		if (this.literalStack == null)
		{
			// literalStack saves the literalText setting for each open level. It is allocated
			// once, with room for 256 levels.
			this.literalStack = new bool[256];
		}
		this.MoveToContent();
		// Clearing the document's last child and next sibling makes the element built here its
		// only child.
		this.GetDocument().NextSibling = (this.GetDocument().LastChild = null);
		TreeNode2 parent = this.GetDocument();
		TreeNode2 literalRoot = null;
		// level counts open elements. The loop ends once level is back to 0, which is straight
		// after the first node when that element is empty.
		int level = 0;
		bool savedInEndTag = this.inEndTag;
		bool savedLiteralText = this.literalText;
		while (true)
		{
			switch (this.currentNode.GetNodeType())
			{
			case XmlNodeType.Element:
			{
				TreeNode2 node = null;
				// Inside a subtree kept literally, an element with one particular table-named
				// local name becomes a text node carrying a fixed string instead of an element.
				if (literalRoot != null)
				{
					string localName = this.nodeStack[0].GetLocalName();
					if (localName != null && localName == StringTable.GetString2(-231472126))
					{
						node = new LabelValue(parent);
						node.TextValue = StringTable.GetString2(-231431176);
					}
				}
				if (node == null)
				{
					AttributeNode element = new AttributeNode(parent);
					element.LoadFields(this.nodeStack[0]);
					node = element;
					// depth is the number of entries stacked after the element in nodeStack, at
					// indexes 1 through depth. Each one becomes a PropertyNode owned by the
					// element.
					if (this.depth > 0)
					{
						element.AttributeItems = new NamedItemCollection4(element, this.depth);
						for (int i = 1; i <= this.depth; i++)
						{
							PropertyNode property = new PropertyNode(element);
							property.LoadFields(this.nodeStack[i]);
							element.AttributeItems.AddOwned(property);
						}
					}
				}
				// Children form a circular list in which LastChild is the newest child and its
				// NextSibling is the first child. Appending splices the new node between those
				// two, and a first child points to itself.
				if (parent.LastChild != null)
				{
					node.NextSibling = parent.LastChild.NextSibling;
					parent.LastChild.NextSibling = node;
					parent.LastChild = node;
				}
				else
				{
					node.NextSibling = node;
					parent.LastChild = node;
				}
				// Only a non-empty element opens a level. The converter decides whether its
				// content is kept literally and which literalText setting applies inside it.
				if (node.NodeKind == XmlNodeType.Element && !this.IsEmpty())
				{
					parent = node;
					NodeContext context = converter.ConvertValue(node);
					if (context.KeepLiteral)
					{
						literalRoot = node;
						this.inEndTag = true;
					}
					// The current literalText is pushed here and restored when this level closes.
					this.literalStack[level++] = this.literalText;
					this.literalText = context.LiteralText;
				}
				break;
			}
			case XmlNodeType.EndElement:
			{
				// In literal mode, end tags of the table-named element do not close a level. The
				// end tag whose local name and prefix match the literal root ends literal mode and
				// restores inEndTag.
				bool close = true;
				if (literalRoot != null)
				{
					string localName = this.nodeStack[0].GetLocalName();
					if (localName != null && localName == StringTable.GetString2(-231472126))
					{
						close = false;
					}
					else if (this.nodeStack[0].GetLocalName() == literalRoot.LocalName && this.nodeStack[0].GetPrefix() == literalRoot.Prefix)
					{
						literalRoot = null;
						this.inEndTag = savedInEndTag;
					}
				}
				if (close)
				{
					// Closing a level moves parent up one node and restores the literalText that
					// was saved for the level.
					parent = parent.Parent;
					level--;
					this.literalText = this.literalStack[level];
				}
				break;
			}
			case XmlNodeType.Text:
			{
				TreeNode2 text = new LabelValue(parent);
				text.TextValue = this.nodeStack[0].GetValue();
				if (parent.LastChild != null)
				{
					text.NextSibling = parent.LastChild.NextSibling;
					parent.LastChild.NextSibling = text;
					parent.LastChild = text;
				}
				else
				{
					text.NextSibling = text;
					parent.LastChild = text;
				}
				break;
			}
			}
			if (level == 0)
			{
				break;
			}
			this.Read();
		}
		// The reader's literal settings are restored before Read moves past the final end tag.
		this.literalText = savedLiteralText;
		this.inEndTag = savedInEndTag;
		this.Read();
		if (includeDocument)
		{
			return this.GetDocument();
		}
		return this.GetDocument().LastChild;
	}
}
