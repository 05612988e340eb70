/*
 * Parser node that runs a fixed, ordered set of child scanners over the option data and turns
 * whichever child attaches into one FontCommand entry. OnAttach checks the child's runtime type: a
 * TextChunkReader supplies the entry name, and each other child supplies the value together with
 * an EntryKind of text, array, number, session, items or binary. Numbers are also pushed onto a
 * value stack that outside code can read or replace. Reset creates the FontCommand and stack that
 * OnAttach fills, and the constructor leaves both unset.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class BytecodeWriter : GuardedDecoder, ICommandSource
{
	private FontCommand output;

	private Stack<double> valueStack;

	public BytecodeWriter(ParseOptions options, GuardedDecoder parent, bool collectItems, bool itemCollectorFlag) : base(options, parent)
	{
		// Match patterns come from StringDecoder ids and are stored as ASCII bytes: one suffix and
		// nine prefixes.
		this.Suffixes = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191959))
		};
		this.Prefixes = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195514)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182749)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182763)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182888)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182914)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195562)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195568)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195542)),
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195548))
		};
		// List order becomes the child order. TextChunkReader must stay at index 0 because Reset
		// casts that slot, and ItemCollector is added only when collectItems is true.
		List<SearchNode> list = new List<SearchNode>();
		list.Add(new TextChunkReader(this, options.GetData()));
		list.Add(new ArmorDecoder(options, this));
		list.Add(new BraceScanner(this, options.GetData()));
		list.Add(new BracketScanner(this, options.GetData()));
		list.Add(new ParenthesisTextMatcher(this, options.GetData()));
		list.Add(new MessageHandler(options, this));
		list.Add(new AsciiTextDecoder(this, options.GetData()));
		list.Add(new NumberParser(this, options.GetData()));
		if (collectItems)
		{
			list.Add(new ItemCollector(options, this, itemCollectorFlag));
		}
		list.Add(new AsciiTextWriter(this, options.GetData()));
		this.SetChildren(list.ToArray());
	}

	public FontCommand GetOutput()
	{
		return this.output;
	}

	public void SetOutput(FontCommand value)
	{
		this.output = value;
	}

	public Stack<double> GetValueStack()
	{
		return this.valueStack;
	}

	public void SetValueStack(Stack<double> value)
	{
		this.valueStack = value;
	}

	public override void Reset()
	{
		this.output = new FontCommand();
		this.valueStack = new Stack<double>();
		((TextChunkReader)this.GetChildren()[0]).SetEnabled(true);
		base.Reset();
	}

	protected override void Advance(int count)
	{
		base.Advance(count);
	}

	/// <summary>
	/// A node of none of the listed types changes nothing here and only reaches the base handler.
	/// </summary>
	public override void OnAttach(object node)
	{
		TextChunkReader textChunkReader = node as TextChunkReader;
		if (textChunkReader != null)
		{
			this.output.SetName(textChunkReader.GetText());
		}
		else
		{
			AsciiTextDecoder asciiTextDecoder = node as AsciiTextDecoder;
			if (asciiTextDecoder != null)
			{
				this.output.SetValue(asciiTextDecoder.GetText());
				this.output.SetKind(EntryKind.Text);
			}
			else
			{
				ParenthesisTextMatcher parenthesisTextMatcher = node as ParenthesisTextMatcher;
				if (parenthesisTextMatcher != null)
				{
					this.output.SetValue(parenthesisTextMatcher.GetText());
					this.output.SetKind(EntryKind.Text);
				}
				else
				{
					AsciiTextWriter asciiTextWriter = node as AsciiTextWriter;
					if (asciiTextWriter != null)
					{
						this.output.SetValue(asciiTextWriter.GetText());
						this.output.SetKind(EntryKind.Text);
					}
					else
					{
						BraceScanner braceScanner = node as BraceScanner;
						if (braceScanner != null)
						{
							this.output.SetValue(braceScanner.GetResult());
							this.output.SetKind(EntryKind.Array);
						}
						else
						{
							BracketScanner bracketScanner;
							NumberParser numberParser;
							MessageHandler messageHandler;
							ItemCollector itemCollector;
							ArmorDecoder armorDecoder;
							if ((bracketScanner = (node as BracketScanner)) != null)
							{
								this.output.SetValue(bracketScanner.GetResult());
								this.output.SetKind(EntryKind.Array);
							}
							else if ((numberParser = (node as NumberParser)) != null)
							{
								this.output.SetValue(numberParser.GetNumber());
								this.output.SetKind(EntryKind.Number);
								// The number is truncated when it becomes the context level, so
								// 2.7 sets level 2. The check compares against the name already
								// captured for this entry.
								this.GetValueStack().Push(numberParser.GetNumber());
								if (this.output.GetName() == StringDecoder.GetString(1905182929))
								{
									this.GetContext().SetLevel((int)numberParser.GetNumber());
								}
							}
							else if ((messageHandler = (node as MessageHandler)) != null)
							{
								this.output.SetValue(messageHandler.GetSessionState());
								this.output.SetKind(EntryKind.Session);
							}
							else if ((itemCollector = (node as ItemCollector)) != null)
							{
								this.output.SetValue(itemCollector.GetPathFilter());
								this.output.SetKind(EntryKind.Items);
							}
							else if ((armorDecoder = (node as ArmorDecoder)) != null)
							{
								this.output.SetValue(armorDecoder.GetResult());
								this.output.SetKind(EntryKind.Binary);
							}
						}
					}
				}
			}
		}
		// Base handling runs only after the output holds the child's result.
		base.OnAttach(node);
	}
}
