/*
 * Wraps an object identifier with optional content and serializes both through Open. It chooses
 * between two encodings once, at construction, by opening the content and inspecting the result.
 * The static helpers turn objects, streams or content into wrappers and return an existing wrapper
 * unchanged.
 */
using System;

namespace Aspose.Cells
{
	internal sealed partial class SequenceWrapper3 : WritableContent
	{
		private readonly ObjectIdentifier identifier;

		private readonly WritableContent content;

		private readonly bool isDirect;

		public SequenceWrapper3(ObjectIdentifier identifier, WritableContent content)
		{
			this.identifier = identifier ?? throw new ArgumentNullException(StringTable.Get(-301985969));
			this.content = content;
			// The content is opened here, so it must be openable when the wrapper is built; null
			// content counts as direct.
			isDirect = ComputeIsDirect(content);
		}

		public static SequenceWrapper3 Wrap(object value)
		{
			if (value == null)
			{
				return null;
			}
			SequenceWrapper3 wrapper = value as SequenceWrapper3;
			if (wrapper != null)
			{
				return wrapper;
			}
			return new SequenceWrapper3(Asn1Collection.FromObject(value));
		}

		public static SequenceWrapper3 WrapSource(CellRangeExpression source, bool explicitTag)
		{
			return new SequenceWrapper3(Asn1Collection.FromStream(source, explicitTag));
		}

		public static SequenceWrapper3 WrapFilter(WritableContent value)
		{
			if (value == null)
			{
				// Unlike Wrap, a null value throws here, and content that Asn1Collection.FromItem
				// cannot convert yields null.
				throw new ArgumentNullException(StringTable.Get(-301985980));
			}
			SequenceWrapper3 wrapper = value as SequenceWrapper3;
			if (wrapper != null)
			{
				return wrapper;
			}
			Asn1Collection collection = Asn1Collection.FromItem(value);
			if (collection != null)
			{
				return new SequenceWrapper3(collection);
			}
			return null;
		}

		public static SequenceWrapper3 Create(CellRangeExpression source, bool explicitTag)
		{
			return new SequenceWrapper3(Asn1Collection.FromStreamOptional(source, explicitTag));
		}

		public ObjectIdentifier GetSource()
		{
			return identifier;
		}

		public WritableContent GetFallback()
		{
			return content;
		}

		internal bool IsDirect()
		{
			return isDirect;
		}

		public override BinaryObject Open()
		{
			// The direct form builds an ArraySequence with the content under tag 0, and the other
			// form a CompositeComponent with an ExpressionFactory under tag 0. Without content,
			// only the identifier is used.
			if (isDirect)
			{
				if (content != null)
				{
					return new ArraySequence(identifier, new TaggedContent(0, content));
				}
				return new ArraySequence(identifier);
			}
			if (content != null)
			{
				return new CompositeComponent(identifier, new ExpressionFactory(0, content));
			}
			return new CompositeComponent(identifier);
		}

		private static bool ComputeIsDirect(WritableContent value)
		{
			if (value == null)
			{
				return true;
			}
			BinaryObject opened = value.Open();
			return IsBigIntegerValue(opened) || IsArraySequence(opened);
		}

		private static bool IsBigIntegerValue(BinaryObject value)
		{
			// IsAssignableFrom is called on the opened object's runtime type, so this holds when
			// that type is BigIntegerValue or one of its base types.
			return value.GetType().IsAssignableFrom(typeof(BigIntegerValue));
		}

		private static bool IsArraySequence(BinaryObject value)
		{
			return value.GetType().IsAssignableFrom(typeof(ArraySequence));
		}
	}
}
