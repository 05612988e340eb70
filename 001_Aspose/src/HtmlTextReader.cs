/*
 * Extends XmlTokenReader with HTML-tolerant ways to skip, read or build the content of the element
 * on top of nodeStack. SkipElementContent and ReadInnerXml scan the raw character buffer
 * themselves rather than reading tokens. They stop at the first close tag whose name matches the
 * element's name character by character, stepping over declarations, processing instructions and
 * quoted attribute values, and ReadInnerXml also collects the text it passes. A '\0' in the buffer
 * marks the end of the loaded characters and triggers a refill. BuildTree reads tokens into a
 * tree, asking a NodeFilter whether each element is locked or hidden. That answer switches the
 * base reader's parseClosingTags and inTextMode flags for the subtree, and they are restored
 * afterwards.
 */
using System.IO;

internal sealed class HtmlTextReader : XmlTokenReader
{
	public HtmlTextReader(Stream stream) : base(stream)
	{
	}

	public HtmlTextReader(string text, bool flag) : base(text, flag)
	{
	}

	public override bool SkipElementContent()
	{
		// Only a non-empty open element has content to skip, and in every case the result comes
		// from Read.
		if (this.nodeStack[0].GetKind() == NodeKind2.Element && !this.nodeStack[0].IsEmpty())
		{
			bool flag = true;
			char[] array = this.nodeStack[0].GetName().ToCharArray();
			while (flag)
			{
				this.position++;
				switch (this.buffer[this.position])
				{
				// After RefillBuffer, the decrement cancels the loop's next increment, so the same
				// index is examined again.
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
					char c = this.buffer[this.position];
					if (c == '!')
					{
						this.ReadDeclaration();
					}
					else if (c == '?')
					{
						this.SkipProcessingInstruction();
					}
					else if (c == '/')
					{
						// flag3 survives only if the close-tag name equals the element's name,
						// with whitespace allowed only after the full name. For element p, '</p >'
						// ends the scan, but '</ p>' and '</pre>' do not. There is no count of
						// nested elements, so the first match ends the scan.
						bool flag2 = true;
						int num = 0;
						bool flag3 = true;
						while (flag2)
						{
							this.position++;
							char c2 = this.buffer[this.position];
							if (c2 != '\0')
							{
								if (c2 == '>')
								{
									flag2 = false;
									if (num < array.Length)
									{
										flag3 = false;
									}
								}
								else if (c2 != '\t' && c2 != '\n' && c2 != '\r' && c2 != ' ')
								{
									if (flag3 && (num >= array.Length || array[num++] != this.buffer[this.position]))
									{
										flag3 = false;
									}
								}
								else if (num < array.Length)
								{
									flag3 = false;
								}
							}
							else
							{
								this.RefillBuffer();
								this.position--;
							}
						}
						if (flag3)
						{
							flag = false;
						}
					}
					else
					{
						// Any other tag is skipped up to its '>', jumping from each quote to the
						// next identical quote, so a '>' inside an attribute value does not end
						// the tag.
						bool flag4 = true;
						while (flag4)
						{
							this.position++;
							char c3 = this.buffer[this.position];
							if (c3 != '\0')
							{
								if (c3 != '"' && c3 != '\'')
								{
									if (c3 == '>')
									{
										flag4 = false;
									}
								}
								else
								{
									char c4 = this.buffer[this.position];
									do
									{
										this.position++;
										if (this.position >= this.bufferLength)
										{
											this.RefillBuffer();
										}
									}
									while (this.buffer[this.position] != c4);
								}
							}
							else
							{
								this.RefillBuffer();
								this.position--;
							}
						}
					}
					break;
				}
				}
			}
		}
		return this.Read();
	}

	public override string ReadInnerXml()
	{
		NodeKind2 kind = this.currentNode.GetKind();
		// The unsigned subtraction tests that kind is NodeKind2.Text or one of the five values
		// after it. Kinds below Text wrap to large values and fail the test.
		if ((uint)(kind - NodeKind2.Text) <= 5u)
		{
			this.Read();
			return string.Empty;
		}
		if (this.nodeStack[0].IsEmpty())
		{
			this.Read();
			return string.Empty;
		}
		// The top element becomes the current node, marked EndElement, and the collected text
		// starts just after the current position.
		this.currentNode = this.nodeStack[0];
		this.currentNode.SetKind(NodeKind2.EndElement);
		this.tokenStart = this.position + 1;
		bool flag = true;
		char[] array = this.nodeStack[0].GetName().ToCharArray();
		int num = 0;
		while (flag)
		{
			this.position++;
			switch (this.buffer[this.position])
			{
			case '\0':
				this.RefillKeepingText();
				this.position--;
				break;
			case '<':
			{
				this.position++;
				if (this.position >= this.bufferLength)
				{
					this.RefillKeepingText();
				}
				char c = this.buffer[this.position];
				// Declarations and processing instructions are cut out of the result: the text
				// before the '<' is saved, and collection restarts after the skipped part.
				// Position 0 means the '<' was the last character before a refill, so it is
				// removed from the end of textBuffer instead.
				if (c == '!')
				{
					if (this.position == 0)
					{
						this.textBuffer.Remove(this.textBuffer.GetLength() - 1, 1);
					}
					else
					{
						this.textBuffer.Append(this.buffer, this.tokenStart, this.position - this.tokenStart - 1);
					}
					this.ReadDeclaration();
					this.tokenStart = this.position + 1;
				}
				else if (c == '?')
				{
					if (this.position == 0)
					{
						this.textBuffer.Remove(this.textBuffer.GetLength() - 1, 1);
					}
					else
					{
						this.textBuffer.Append(this.buffer, this.tokenStart, this.position - this.tokenStart - 1);
					}
					this.SkipProcessingInstruction();
					this.tokenStart = this.position + 1;
				}
				else if (c == '/')
				{
					// num counts the close tag's characters: it starts at 2 for '</' and gains one
					// per character read, a refill retry taking one back. So '</p>' gives 4. It is
					// reset for each close tag and ends as the length of the matching one, which
					// is trimmed off the result.
					num = 2;
					bool flag2 = true;
					int num2 = 0;
					bool flag3 = true;
					while (flag2)
					{
						num++;
						this.position++;
						char c2 = this.buffer[this.position];
						if (c2 != '\0')
						{
							if (c2 == '>')
							{
								flag2 = false;
								if (num2 < array.Length)
								{
									flag3 = false;
								}
							}
							else if (c2 != '\t' && c2 != '\n' && c2 != '\r' && c2 != ' ')
							{
								if (flag3 && (num2 >= array.Length || array[num2++] != this.buffer[this.position]))
								{
									flag3 = false;
								}
							}
							else if (num2 < array.Length)
							{
								flag3 = false;
							}
						}
						else
						{
							this.RefillKeepingText();
							this.position--;
							num--;
						}
					}
					// A close tag with another name is left in the collected text, and scanning
					// goes on.
					if (flag3)
					{
						flag = false;
					}
				}
				else
				{
					bool flag4 = true;
					while (flag4)
					{
						this.position++;
						char c3 = this.buffer[this.position];
						if (c3 != '\0')
						{
							if (c3 != '"' && c3 != '\'')
							{
								if (c3 == '>')
								{
									flag4 = false;
								}
							}
							else
							{
								char c4 = this.buffer[this.position];
								do
								{
									this.position++;
									if (this.position >= this.bufferLength)
									{
										this.RefillKeepingText();
									}
								}
								while (this.buffer[this.position] != c4);
							}
						}
						else
						{
							this.RefillKeepingText();
							this.position--;
						}
					}
				}
				break;
			}
			}
		}
		this.Read();
		// A non-empty textBuffer means pieces were saved during the scan. The remaining span is
		// appended and the close tag cut off; otherwise the string comes straight from buffer.
		if (this.textBuffer.GetLength() != 0)
		{
			this.textBuffer.Append(this.buffer, this.tokenStart, this.position - this.tokenStart);
			return this.textBuffer.Substring(0, this.textBuffer.GetLength() - num);
		}
		return new string(this.buffer, this.tokenStart, this.position - this.tokenStart - num);
	}

	public override Node BuildTree(NodeFilter filter, bool includeRoot)
	{
		// savedFlags keeps the inTextMode of each open element by depth. With 384 slots, deeper
		// nesting would index past the array.
		if (this.savedFlags == null)
		{
			this.savedFlags = new bool[384];
		}
		this.MoveToContent();
		// Clearing the root's links leaves the subtree built here as its only content, which the
		// final return relies on.
		this.GetRoot().NextSibling = (this.GetRoot().LastChild = null);
		// The caller's parseClosingTags and inTextMode are kept here and restored once the subtree
		// is finished.
		bool result = this.parseClosingTags;
		bool textMode = this.inTextMode;
		// num is the element depth below the root, node is the parent receiving new children, and
		// node2 is the locked element being read, if any.
		int num = 0;
		Node node = this.GetRoot();
		Node node2 = null;
		while (true)
		{
			switch (this.currentNode.GetKind())
			{
			case NodeKind2.Element:
			{
				Node node3 = null;
				// Inside a locked element, a tag with this local name becomes a fixed-text node
				// instead of an element. Its end tag is then not counted as closing a level.
				if (node2 != null && this.nodeStack[0].GetLocalName() == StringTable.GetString(-301455098))
				{
					node3 = new NamedLabelRecord(node);
					node3.Value = StringTable.GetString(-301352363);
				}
				if (node3 == null)
				{
					NamedValueNode namedValueNode = new NamedValueNode(node);
					namedValueNode.LoadFrom(this.nodeStack[0]);
					node3 = namedValueNode;
					if (this.attributeCount > 0)
					{
						namedValueNode.attributeList = new PropertyCollection(namedValueNode, this.attributeCount);
						// nodeStack[0] holds the element itself, and slots 1 to attributeCount
						// hold its attributes.
						for (int i = 1; i <= this.attributeCount; i++)
						{
							TextAttribute textAttribute = new TextAttribute(namedValueNode);
							textAttribute.LoadFrom(this.nodeStack[i]);
							namedValueNode.attributeList.Append(textAttribute);
						}
					}
				}
				// Children form a circular list whose LastChild.NextSibling is the first child.
				// Appending A then B leaves B.NextSibling = A, A.NextSibling = B and LastChild =
				// B.
				if (node.LastChild != null)
				{
					Node first = node.LastChild.NextSibling;
					node3.NextSibling = first;
					node.LastChild.NextSibling = node3;
					node.LastChild = node3;
				}
				else
				{
					node3.NextSibling = node3;
					node.LastChild = node3;
				}
				if (node3.Kind == NodeKind2.Element && !this.IsEmptyElement())
				{
					node = node3;
					NamedValueNode element = (NamedValueNode)node3;
					SheetFlags sheetFlags = filter.GetFlags(element);
					// A locked element turns on parseClosingTags and forces text mode for its
					// whole subtree; elsewhere, text mode follows IsHidden.
					if (sheetFlags.IsLocked)
					{
						node2 = node3;
						this.parseClosingTags = true;
					}
					if (node2 != null)
					{
						this.inTextMode = true;
					}
					else
					{
						this.inTextMode = sheetFlags.IsHidden;
					}
					this.savedFlags[num++] = this.inTextMode;
				}
				break;
			}
			case NodeKind2.EndElement:
			{
				bool closesNode = true;
				if (node2 != null)
				{
					if (this.nodeStack[0].GetLocalName() == StringTable.GetString(-301455098))
					{
						closesNode = false;
					}
					else if (this.nodeStack[0].GetLocalName() == node2.LocalName && this.nodeStack[0].GetNamespaceUri() == node2.NamespaceUri)
					{
						// Only the locked element's own local name and namespace end the locked
						// region, which restores the caller's parseClosingTags.
						node2 = null;
						this.parseClosingTags = result;
					}
				}
				if (closesNode)
				{
					node = node.Parent;
					num--;
					// Restores the text mode of the enclosing element, whose slot lies just below
					// that of the element now closed.
					this.inTextMode = num > 0 ? this.savedFlags[num - 1] : textMode;
				}
				break;
			}
			case NodeKind2.Text:
			{
				Node node4 = new NamedLabelRecord(node);
				node4.Value = this.nodeStack[0].GetValue();
				if (node.LastChild != null)
				{
					Node first = node.LastChild.NextSibling;
					node4.NextSibling = first;
					node.LastChild.NextSibling = node4;
					node.LastChild = node4;
				}
				else
				{
					node4.NextSibling = node4;
					node.LastChild = node4;
				}
				break;
			}
			}
			// Depth zero means the starting node is finished: at once for a text node or an empty
			// element, otherwise at its matching end tag.
			if (num == 0)
			{
				break;
			}
			this.Read();
		}
		this.inTextMode = textMode;
		this.parseClosingTags = result;
		// One more Read moves the reader on from the last node consumed.
		this.Read();
		if (includeRoot)
		{
			return this.GetRoot();
		}
		// Since the root was cleared at the start, LastChild is the single top-level node built
		// here.
		return this.GetRoot().LastChild;
	}
}
