/// <summary>
/// Wraps exactly one piece of content, a BodyBlock or a ConfigDefaults, and Open turns it into a
/// TaggedObject with tag 2 for a BodyBlock and tag 1 otherwise. Wrap converts arbitrary content by
/// trying, in order, an existing node, a range expression matching column 1 or 2, a plain BodyBlock
/// and finally ConfigDefaults.FromSource, and returns null if none of these fits.
/// </summary>
internal sealed class ExpressionNode : WritableContent, IAsn1Choice
	{
		// Fields
		private readonly WritableContent content;

		// Constructors
		public ExpressionNode(BodyBlock block)
		{
			if (block == null)
			{
				throw new System.ArgumentNullException(StringTable.xjd(-301972262));
			}
			this.content = block;
		}

		public ExpressionNode(ConfigDefaults defaults)
		{
			if (defaults == null)
			{
				throw new System.ArgumentNullException(StringTable.xjd(-301972265));
			}
			this.content = defaults;
		}

		// Methods
		public static ExpressionNode Wrap(WritableContent source)
		{
			if (source == null)
			{
				throw new System.ArgumentNullException(StringTable.xjd(-301972276));
			}
			ExpressionNode result;
			if ((result = (source as ExpressionNode)) != null)
			{
				return result;
			}
			// A range expression is unwrapped by column: 1 leads to ConfigDefaults and 2 to
			// BodyBlock, while any other value falls through to the plain checks below.
			CellRangeExpression expression = CellRangeExpression.FromSourceStrict(source);
			if (expression != null)
			{
				if (expression.MatchesColumn(1))
				{
					return new ExpressionNode(ConfigDefaults.bsdt(expression, true));
				}
				if (expression.MatchesColumn(2))
				{
					return new ExpressionNode(BodyBlock.anng(expression, true));
				}
			}
			BodyBlock block;
			if ((block = (source as BodyBlock)) != null)
			{
				return new ExpressionNode(block);
			}
			ConfigDefaults defaults = ConfigDefaults.FromSource(source);
			if (defaults != null)
			{
				return new ExpressionNode(defaults);
			}
			return null;
		}

		public byte[] GetRawBytes()
		{
			// Null when the content is a ConfigDefaults.
			return (this.content as BodyBlock)?.annh();
		}

		public ConfigDefaults GetEnvelopedData()
		{
			// Null for a BodyBlock; otherwise the content goes through ConfigDefaults.FromSource
			// again.
			if ((this.content as BodyBlock) == null)
			{
				return ConfigDefaults.FromSource(this.content);
			}
			return null;
		}

		public override BinaryObject Open()
		{
			BodyBlock block;
			if ((block = (this.content as BodyBlock)) != null)
			{
				return new TaggedObject(true, 2, block);
			}
			return new TaggedObject(true, 1, this.content);
		}
	}
