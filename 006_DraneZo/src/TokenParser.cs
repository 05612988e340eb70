/// <summary>
/// Parses nested markup into composite nodes; the resolvers are created on first use unless set
/// beforehand.
/// </summary>
internal sealed class TokenParser
{
	private StyleParser emitter;
	private IResultProvider resolver;
	private AttributeReader reader;
	private IElementResolver literalFactory;
	private IResolver3 arrayFactory;

	internal RootGroup ParseFirstElement(AttributeReader source)
	{
		// Returns null without moving the reader when the current element is not the expected one.
		if (source.GetCurrentName() != StringDecoder2.GetString(1580862566))
		{
			return null;
		}
		// The reader is kept in a field so the recursive child parsing shares one position.
		this.reader = source;

		var group = new RootGroup();
		this.ParseChildren(group);

		return group;
	}

	internal ContextHolder8 ParseSecondElement(AttributeReader source)
	{
		if (source.GetCurrentName() != StringDecoder2.GetString(1580862579))
		{
			return null;
		}
		this.reader = source;

		var holder = new ContextHolder8();
		this.ParseChildren(holder);

		return holder;
	}

	private void ParseChildren(CompositeNode2 parent)
	{
		string name;
		ContextHolder8 holder;
		// The parent name bounds the loop: ReadNextChild stops at this element's end.
		string parentName = this.reader.GetCurrentName();
		while (this.reader.ReadNextChild(parentName))
		{
			name = this.reader.GetCurrentName();
			if (name != null)
			{
				// Dispatch on name length first, then on full string equality; a length match with
				// a different name falls through to Skip.
				switch (name.Length)
				{
					case 8:
					case 10:
					case 11:
					default:
						break;
					case 5:
						switch (name[0])
						{
							case 'c':
								if (!name.Equals(StringDecoder2.GetString(1580862508)))
								{
									break;
								}

								this.AddResolvedElement(parent);
								continue;

							case 'g':
								if (!name.Equals(StringDecoder2.GetString(1580862579)))
								{
									break;
								}

								this.AddNestedGroup(parent);
								continue;
						}
						break;

					case 7:
						if (!name.Equals(StringDecoder2.GetString(1580862471)))
						{
							break;
						}

						this.GetEmitter().ReadStyleAttributes(this.reader, parent);
						continue;

					case 2:
						if (!name.Equals(StringDecoder2.GetString(1580862485)))
						{
							break;
						}

						this.AddResolvedElement(parent);
						continue;

					case 3:
						if (!name.Equals(StringDecoder2.GetString(1580275138)))
						{
							break;
						}

						this.AddParsedBlock(parent);
						continue;

					case 4:
						if (!name.Equals(StringDecoder2.GetString(1580862496)))
						{
							break;
						}

						// This element only applies inside a ContextHolder8 parent; elsewhere it
						// is read by the resolver call being skipped, so nothing is consumed.
						holder = parent as ContextHolder8;
						if (holder != null)
						{
							holder.SetContext(this.GetArrayFactory().Resolve(this.reader));
						}
						continue;

					case 6:
						if (!name.Equals(StringDecoder2.GetString(1580275005)))
						{
							break;
						}

						// Known elements that carry nothing for this tree are skipped explicitly.
						this.reader.Skip();
						continue;

					case 12:
						if (!name.Equals(StringDecoder2.GetString(1580862517)))
						{
							break;
						}

						this.reader.Skip();
						continue;

					case 9:
						if (!name.Equals(StringDecoder2.GetString(1580862662)))
						{
							break;
						}

						this.reader.Skip();
						continue;
				}
			}
			// Unknown or null names are skipped with their subtree so the loop stays aligned.
			this.reader.Skip();
		}
	}

	private void AddParsedBlock(CompositeNode2 parent)
	{
		ParsedBlock block = this.GetResolver().Parse(this.reader);
		parent.AddChild(block);
	}

	private void AddNestedGroup(CompositeNode2 parent)
	{
		var group = new ContextHolder8();
		// Recursion handles groups nested to any depth; the child is added after its own children
		// are read.
		this.ParseChildren(group);
		parent.AddChild(group);
	}

	private void AddResolvedElement(CompositeNode2 parent)
	{
		WrappingProcessor processor = this.GetLiteralFactory().Resolve(this.reader);
		parent.AddChild(processor);
	}

	public IElementResolver GetLiteralFactory()
	{
		if (this.literalFactory == null)
		{
			this.literalFactory = new RuleParser();
		}
		return this.literalFactory;
	}

	public void SetLiteralFactory(IElementResolver value)
	{
		this.literalFactory = value;
	}

	public IResultProvider GetResolver()
	{
		if (this.resolver == null)
		{
			this.resolver = new DocumentParser();
		}
		return this.resolver;
	}

	public void SetResolver(IResultProvider value)
	{
		this.resolver = value;
	}

	public StyleParser GetEmitter()
	{
		if (this.emitter == null)
		{
			this.emitter = new StyleParser();
		}
		return this.emitter;
	}

	public void SetEmitter(StyleParser value)
	{
		this.emitter = value;
	}

	public IResolver3 GetArrayFactory()
	{
		if (this.arrayFactory == null)
		{
			this.arrayFactory = new PropertiesReader();
		}
		return this.arrayFactory;
	}

	public void SetArrayFactory(IResolver3 value)
	{
		this.arrayFactory = value;
	}
}
