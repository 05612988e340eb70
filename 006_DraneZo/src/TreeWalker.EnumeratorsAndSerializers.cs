/*
 * Walks a node tree lazily and defines text and header serializers plus fixed sets of named,
 * frozen values. DescendantEnumerator is a hand-written iterator: for a terminal, literal or leaf
 * source it yields that node once; for an expandable container it steps through the filtered
 * children and yields whatever TreeWalker.GetDescendants yields for each, without yielding the
 * container itself. TreeNodeBuilder turns a container into a new generated node attached to a
 * parent. The serializers write fixed StringTable entries, with the text serializer placing
 * content from the default registry between them. The catalog classes build their values once at
 * type initialization, some adding annotations before freezing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

internal sealed partial class TreeWalker
{
	private sealed partial class DescendantEnumerator :
		IEnumerable<Node>, IDisposable,
		IEnumerator<Node>, IEnumerable,
		IEnumerator
	{
		/// <summary>
		/// Moves Created → Ready → Started → Children ⇄ Descendants → Finished; MoveNext branches
		/// on it and stores it back before each return, so the next call resumes where the last one
		/// stopped.
		/// </summary>
		private DescendantState state;
		/// <summary>
		/// Checked by GetEnumerator so that only the creating thread can reuse this instance as its
		/// own enumerator.
		/// </summary>
		private int initialThreadId;
		/// <summary>
		/// Root of the walk; GetEnumerator copies it into whichever instance it returns, so it must
		/// be set before enumeration starts.
		/// </summary>
		public Node Source;
		/// <summary>
		/// Filtered children of Source, created on the first pass through the Children state and
		/// kept for the rest of the walk.
		/// </summary>
		private IEnumerator<Node> childEnumerator;
		/// <summary>
		/// Walks the descendants of currentChild; set to null whenever a new child is taken so that
		/// a fresh one is built for it.
		/// </summary>
		private IEnumerator<Node> descendantEnumerator;
		/// <summary>
		/// Last node yielded; set to null whenever the walk ends.
		/// </summary>
		private Node current;
		private Node currentChild;

		private DescendantEnumerator(DescendantState initialState)
		{
			this.state = initialState;
			this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>
		/// The first call on the creating thread while still Created returns this instance in the
		/// Ready state. Any later call, or a call from another thread, returns a new Ready
		/// instance, so two loops over the same sequence never share position. Both paths copy
		/// Source.
		/// </summary>
		public IEnumerator<Node> GetEnumerator()
		{
			DescendantEnumerator enumerator;
			if (this.state == DescendantState.Created &&
				this.initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				this.state = DescendantState.Ready;
				enumerator = this;
			}
			else
			{
				enumerator = new DescendantEnumerator(DescendantState.Ready);
			}

			enumerator.Source = this.Source;
			return enumerator;
		}

		/// <summary>
		/// Disposes whichever inner enumerators have been created; state and current are left as
		/// they are.
		/// </summary>
		public void Dispose()
		{
			if (this.childEnumerator != null)
			{
				this.childEnumerator.Dispose();
			}

			if (this.descendantEnumerator != null)
			{
				this.descendantEnumerator.Dispose();
			}
		}

		/// <summary>
		/// Returns true with current set to the next node, or false once finished. If it is called
		/// on an instance still in Created (never passed through GetEnumerator), no branch matches,
		/// so it falls to the end, marks the walk Finished and returns false.
		/// </summary>
		public bool MoveNext()
		{
			// The first call after GetEnumerator only moves the state on; Started is never
			// returned to afterwards.
			if (this.state == DescendantState.Ready)
			{
				this.state = DescendantState.Started;
			}

			if (this.state == DescendantState.Started)
			{
				// A source of this kind is yielded itself, once. Setting Finished means the next
				// call skips every branch and reaches the final return false.
				if (this.Source is TerminalNode || this.Source is LiteralNode ||
					this.Source.IsLeaf())
				{
					this.current = this.Source;
					this.state = DescendantState.Finished;
					return true;
				}

				// A source that is neither leaf-like nor an expandable ContainerNode yields
				// nothing.
				if (this.Source is ContainerNode && this.Source.IsExpandable())
				{
					this.state = DescendantState.Children;
				}
				else
				{
					this.state = DescendantState.Finished;
					return false;
				}
			}

			// Alternates between taking the next child and draining that child's descendants. A
			// child whose descendants are empty sends control back to Children without returning,
			// so empty children are skipped within a single call.
			while (this.state == DescendantState.Children || this.state == DescendantState.Descendants)
			{
				if (this.state == DescendantState.Children)
				{
					if (this.childEnumerator == null)
					{
						// The filter delegate is made from Filters.Instance.Accepts on first use
						// and cached in Filters.ChildFilter, so later walks reuse the same
						// delegate.
						this.childEnumerator = Enumerable.Where(
								this.Source.GetChildren(),
								Filters.ChildFilter ?? (Filters.ChildFilter = Filters.Instance.Accepts))
							.GetEnumerator();
					}

					// The walk ends when the children run out or when the next child is not
					// expandable; with children [A, B, C] and B not expandable, only A's
					// descendants are yielded.
					if (this.childEnumerator.MoveNext() && this.childEnumerator.Current.IsExpandable())
					{
						this.currentChild = this.childEnumerator.Current;
						this.state = DescendantState.Descendants;
						// Forces the enumerator for the previous child to be replaced when the
						// Descendants branch runs next.
						this.descendantEnumerator = null;
					}
					else
					{
						this.state = DescendantState.Finished;
						this.current = null;
						return false;
					}
				}

				if (this.state == DescendantState.Descendants)
				{
					if (this.descendantEnumerator == null)
					{
						// Recursion happens here, one nested enumerator per tree level, created
						// lazily for each child.
						this.descendantEnumerator = TreeWalker.GetDescendants(this.currentChild).GetEnumerator();
					}

					if (this.descendantEnumerator.MoveNext())
					{
						this.current = this.descendantEnumerator.Current;
						// Keeping Descendants means the next call continues with the same child
						// before the next child is taken.
						this.state = DescendantState.Descendants;
						return true;
					}

					// The current child is exhausted, so the loop goes back to fetch the next
					// child.
					this.state = DescendantState.Children;
				}
			}

			// Reached only when MoveNext was entered in a state the branches above do not handle,
			// such as Finished or Created, so every call after the end returns false.
			this.state = DescendantState.Finished;
			this.current = null;
			return false;
		}
	}

	/// <summary>
	/// Fields are assigned by the caller before Build; Container, Context and Parent are all
	/// dereferenced there, so none may be null.
	/// </summary>
	private sealed class TreeNodeBuilder
	{
		public ContainerNode Container;
		public BuildContext Context;
		public Node Parent;
		public NodeMetadata Metadata;

		/// <summary>
		/// Builds a node of the container's kind from Clone() results of its children rather than
		/// the children themselves. It then links the node to Parent, marks it as generated and
		/// copies the metadata and the container's start and end. The span is therefore taken from
		/// the container, not worked out from the cloned children.
		/// </summary>
		internal Node Build()
		{
			NodeList children = new NodeList();
			foreach (Node child in Container.GetChildren())
			{
				children.Add(child.Clone());
			}

			Node node = NodeFactory.Create(Container.GetKind(), Container, children, Context.GetOptions());
			NodeLinker.Link(node, Parent);
			node.SetGenerated(true);
			node.SetMetadata(Metadata);
			node.SetStart(Container.GetStart());
			node.SetEnd(Container.GetEnd());
			return node;
		}
	}
}

internal sealed partial class TextSerializer :
	SerializerBase,
	ISerializableTarget
{
	private sealed partial class TextSerializerImpl : Serializer
	{
		/// <summary>
		/// Both public entry points pass true, so callers always receive a recorded position.
		/// </summary>
		public long Serialize(OutputWriter writer, SerializationContext context)
		{
			return Serialize(writer, context, true);
		}

		public Task<long> SerializeAsync(OutputWriter writer, SerializationContext context)
		{
			return SerializeAsync(writer, context, true);
		}

		/// <summary>
		/// Writes the first table entry, then the newline-terminated second entry, then the content
		/// via the default registry serializer, then a newline and the closing entry. The returned
		/// position is read after the first entry, or is 0 when recordPosition is false. The
		/// context must actually be a TextSerializer, or the cast throws InvalidCastException. The
		/// newline is a single '\n' on every platform.
		/// </summary>
		private long Serialize(OutputWriter writer, SerializationContext context, bool recordPosition)
		{
			long position = 0L;
			TextSerializer target = (TextSerializer)(object)context;
			string newLine = new string('\n', 1);
			writer.Write(StringTable.Get(-531552078));
			if (recordPosition)
			{
				position = writer.GetPosition();
			}

			writer.Write(StringTable.Get(-531168573) + newLine);
			SerializerRegistry.GetDefault().Serialize(writer, target.GetContent());
			writer.Write(newLine + StringTable.Get(-531167853));
			return position;
		}

		/// <summary>
		/// Sets up the state machine with state -1 (not yet started). Start runs it synchronously
		/// until its first incomplete await, and the builder's Task carries the position result.
		/// </summary>
		[AsyncStateMachine(typeof(TextSerializer.TextSerializerImpl.TextSerializeAsyncState))]
		private Task<long> SerializeAsync(OutputWriter writer, SerializationContext context, bool recordPosition)
		{
			TextSerializeAsyncState stateMachine = new TextSerializeAsyncState();
			stateMachine.builder = AsyncTaskMethodBuilder<long>.Create();
			stateMachine.writer = writer;
			stateMachine.context = context;
			stateMachine.recordPosition = recordPosition;
			stateMachine.state = -1;
			stateMachine.builder.Start<TextSerializeAsyncState>(ref stateMachine);
			return stateMachine.builder.Task;
		}

		/// <summary>
		/// Casts the context to TextSerializer like Serialize and reads through the default
		/// registry serializer, with the target's content as the context passed by ref. The fixed
		/// entries Serialize writes around the content are not read here.
		/// </summary>
		public void Deserialize(InputReader reader, ref SerializationContext context)
		{
			TextSerializer target = (TextSerializer)(object)context;
			Serializer serializer = SerializerRegistry.GetDefault();
			SerializationContext content = target.GetContent();
			serializer.Deserialize(reader, ref content);
		}
	}
}

internal sealed class StatusCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable
{
	/// <summary>
	/// Each value is named from the string table. Only when annotated is true does it receive one
	/// string-valued NamedValue annotation, and Freeze runs last so annotations are in place before
	/// the value is frozen.
	/// </summary>
	public sealed class Status : EnumerationBase
	{
		private Status(string name, bool annotated = false) : base(name, Array.Empty<Annotation>())
		{
			bool annotate = annotated;
			if (annotate)
			{
				AddAnnotations(new Annotation[]
				{
					new NamedValue(StringTable.Get(-530983592), new StringValue(StringTable.Get(-530987371)))
				});
			}

			Freeze();
		}

		/// <summary>
		/// Only Tertiary is built with annotated true, so it is the only Status carrying the extra
		/// annotation.
		/// </summary>
		public static readonly StatusCatalog.Status Primary = new StatusCatalog.Status(StringTable.Get(-530983656)
			, false);
		public static readonly StatusCatalog.Status Secondary = new StatusCatalog.Status(StringTable.Get(-530983673)
			, false);
		public static readonly StatusCatalog.Status Tertiary = new StatusCatalog.Status(StringTable.Get(-530983430)
			, true);
	}
}

internal sealed partial class ArgumentCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder,
	IBuildable
{
	public sealed partial class ArgumentSet : EnumerationBase, ArgumentCatalog.IArgumentList,
		IArgumentSource, IMarkable
	{
		/// <summary>
		/// The two annotation names that CreateRange, CreateSpan and CreateExtent use for their
		/// first and second integers.
		/// </summary>
		private static readonly string[] ParameterNames = new[]
		{
			StringTable.Get(-530989415), StringTable.Get(-530989194)
		};

		/// <summary>
		/// CreateRange, CreateSpan and CreateExtent differ only in the set's name. Each stores
		/// first and second as integer annotations exactly as given, with no ordering check, so
		/// CreateRange(5, 2) keeps 5 and 2. Freeze is not called here, so WithItems can still add
		/// to the set.
		/// </summary>
		public static ArgumentCatalog.ArgumentSet CreateRange(int first, int second)
		{
			ArgumentCatalog.ArgumentSet set = new ArgumentCatalog.ArgumentSet(StringTable.Get(-530989229));
			set.AddAnnotations(new Annotation[]
			{
				new NamedValue(StringTable.Get(-530989415), new IntValue(first),
					Array.Empty<Tag>()),
				new NamedValue(StringTable.Get(-530989194), new IntValue(second),
					Array.Empty<Tag>())
			});
			ArgumentCatalog.ArgumentSet result = set;
			return result;
		}

		public static ArgumentCatalog.ArgumentSet CreateSpan(int first, int second)
		{
			ArgumentCatalog.ArgumentSet set = new ArgumentCatalog.ArgumentSet(StringTable.Get(-530989245));
			set.AddAnnotations(new Annotation[]
			{
				new NamedValue(StringTable.Get(-530989415), new IntValue(first),
					Array.Empty<Tag>()),
				new NamedValue(StringTable.Get(-530989194), new IntValue(second),
					Array.Empty<Tag>())
			});
			ArgumentCatalog.ArgumentSet result = set;
			return result;
		}

		public static ArgumentCatalog.ArgumentSet CreateExtent(int first, int second)
		{
			ArgumentCatalog.ArgumentSet set = new ArgumentCatalog.ArgumentSet(StringTable.Get(-530989257));
			set.AddAnnotations(new Annotation[]
			{
				new NamedValue(StringTable.Get(-530989415), new IntValue(first),
					Array.Empty<Tag>()),
				new NamedValue(StringTable.Get(-530989194), new IntValue(second),
					Array.Empty<Tag>())
			});
			ArgumentCatalog.ArgumentSet result = set;
			return result;
		}

		/// <summary>
		/// The IArgument[] is passed as Annotation[] through array reference conversion, so the
		/// same array object reaches AddAnnotations. Returns this for chaining.
		/// </summary>
		public ArgumentCatalog.ArgumentSet WithItems(ArgumentCatalog.IArgument[] items)
		{
			Annotation[] annotations = items;
			AddAnnotations(annotations);
			return this;
		}
	}
}

internal sealed partial class Configuration :
	FluentBase
{
	internal sealed partial class ConfigurationBuilder :
		FluentBase.FluentBuilder<Configuration>
	{
		/// <summary>
		/// Each With method sets one property on the builder's Target in place and returns the same
		/// builder, so calls can be chained in any order.
		/// </summary>
		public Configuration.ConfigurationBuilder WithName(string name)
		{
			Configuration configuration = this.Target;
			configuration.SetName(name);
			return this;
		}

		public Configuration.ConfigurationBuilder WithRule(RuleDescriptor rule)
		{
			Configuration configuration = this.Target;
			configuration.SetRule(rule);
			return this;
		}

		public Configuration.ConfigurationBuilder WithEnabled(bool enabled)
		{
			Configuration configuration = this.Target;
			configuration.SetEnabled(enabled);
			return this;
		}

		/// <summary>
		/// Turns the byte into a rule for type T through the converter from ConverterFactory, then
		/// stores it through WithRule like any other rule.
		/// </summary>
		public Configuration.ConfigurationBuilder WithRuleOf<T>(byte value)
		{
			ValueConverter converter = ConverterFactory.GetConverter();
			Configuration.ConfigurationBuilder result = WithRule(converter.CreateRule<T>(value));
			return result;
		}
	}
}

internal sealed partial class OptionCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder,
	IBuildable
{
	public sealed partial class Option : EnumerationBase
	{
		/// <summary>
		/// Seven values created in declaration order when the type initializes; First uses the same
		/// table entry as CodeSet.Code.FirstCode.
		/// </summary>
		public static OptionCatalog.Option First = new OptionCatalog.Option(StringTable.Get(-530987522));
		public static OptionCatalog.Option Second = new OptionCatalog.Option(StringTable.Get(-530989306));
		public static OptionCatalog.Option Third = new OptionCatalog.Option(StringTable.Get(-530989066));
		public static OptionCatalog.Option Fourth = new OptionCatalog.Option(StringTable.Get(-530989084));
		public static OptionCatalog.Option Fifth = new OptionCatalog.Option(StringTable.Get(-530989101));
		public static OptionCatalog.Option Sixth = new OptionCatalog.Option(StringTable.Get(-530993126));
		public static OptionCatalog.Option Seventh = new OptionCatalog.Option(StringTable.Get(-530989116));
	}
}

internal sealed partial class ParameterCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder,
	IBuildable
{
	public sealed partial class ValueDescriptor :
		NamedValue,
		ParameterCatalog.IDescriptor,
		Annotation,
		IMarkable
	{
		/// <summary>
		/// Being NamedValue and Annotation, these instances can be passed to
		/// ArgumentBuilder.WithDescriptors.
		/// </summary>
		public static ParameterCatalog.ValueDescriptor FirstDescriptor = new ParameterCatalog.ValueDescriptor(StringTable.Get(-531524868));
		public static ParameterCatalog.ValueDescriptor SecondDescriptor = new ParameterCatalog.ValueDescriptor(StringTable.Get(-530989869));
		public static ParameterCatalog.ValueDescriptor ThirdDescriptor = new ParameterCatalog.ValueDescriptor(StringTable.Get(-530981716));
		public static ParameterCatalog.ValueDescriptor FourthDescriptor = new ParameterCatalog.ValueDescriptor(StringTable.Get(-531523178));
		public static ParameterCatalog.ValueDescriptor FifthDescriptor = new ParameterCatalog.ValueDescriptor(StringTable.Get(-530989857));
	}

	public sealed partial class ArgumentBuilder : EnumerationBase, ParameterCatalog.IParameterList,
		IArgumentSource, IMarkable
	{
		/// <summary>
		/// WithCount uses the first of these names as its annotation name and WithLimit the second.
		/// </summary>
		private static string[] ParameterNames = new[]
		{
			StringTable.Get(-530990041), StringTable.Get(-530990051), StringTable.Get(-530989837)
		};

		/// <summary>
		/// Same array reference conversion as ArgumentSet.WithItems; returns this for chaining.
		/// </summary>
		public ParameterCatalog.ArgumentBuilder WithDescriptors(ParameterCatalog.IDescriptor[] descriptors)
		{
			Annotation[] annotations = descriptors;
			AddAnnotations(annotations);
			return this;
		}

		/// <summary>
		/// Adds one integer annotation under the first parameter name and returns this for
		/// chaining.
		/// </summary>
		public ParameterCatalog.ArgumentBuilder WithCount(int count)
		{
			Annotation[] annotations = new Annotation[]
			{
				new NamedValue(StringTable.Get(-530990041), new IntValue(count),
					Array.Empty<Tag>())
			};
			AddAnnotations(annotations);
			return this;
		}

		/// <summary>
		/// Same as WithCount but under the second parameter name.
		/// </summary>
		public ParameterCatalog.ArgumentBuilder WithLimit(int limit)
		{
			Annotation[] annotations = new Annotation[]
			{
				new NamedValue(StringTable.Get(-530990051), new IntValue(limit),
					Array.Empty<Tag>())
			};
			AddAnnotations(annotations);
			return this;
		}
	}
}

internal sealed partial class MessageCatalog2 :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder,
	IBuildable
{
	public sealed partial class Message : EnumerationBase
	{
		/// <summary>
		/// Nine values created in declaration order at type initialization.
		/// </summary>
		public static MessageCatalog2.Message FirstMessage = new MessageCatalog2.Message(StringTable.Get(-530990445));
		public static MessageCatalog2.Message SecondMessage = new MessageCatalog2.Message(StringTable.Get(-530987982));
		public static MessageCatalog2.Message ThirdMessage = new MessageCatalog2.Message(StringTable.Get(-530987929));
		public static MessageCatalog2.Message FourthMessage = new MessageCatalog2.Message(StringTable.Get(-530990454));
		public static MessageCatalog2.Message FifthMessage = new MessageCatalog2.Message(StringTable.Get(-530990213));
		public static MessageCatalog2.Message SixthMessage = new MessageCatalog2.Message(StringTable.Get(-530990256));
		public static MessageCatalog2.Message SeventhMessage = new MessageCatalog2.Message(StringTable.Get(-530990266));
		public static MessageCatalog2.Message EighthMessage = new MessageCatalog2.Message(StringTable.Get(-530987777));
		public static MessageCatalog2.Message NinthMessage = new MessageCatalog2.Message(StringTable.Get(-530988006));
	}

	public sealed class Template : EnumerationBase, MessageCatalog2.ITemplateSource,
		IArgumentSource, IMarkable
	{
		/// <summary>
		/// With freeze true the template is frozen at once. The two factories pass false so they
		/// can add annotations first and then call Freeze themselves.
		/// </summary>
		private Template(string name, bool freeze = true) : base(name, Array.Empty<Annotation>())
		{
			bool freezeNow = freeze;
			if (freezeNow)
			{
				this.Freeze();
			}
		}

		/// <summary>
		/// Static fields initialize in textual order, so both factory templates are built before
		/// the plain ones.
		/// </summary>
		public static MessageCatalog2.Template FirstTemplate = CreateFirstTemplate();
		public static MessageCatalog2.Template SecondTemplate = CreateSecondTemplate();
		/// <summary>
		/// These five are frozen at once and carry no annotations; SeventhTemplate uses the same
		/// table entry as Status.Primary.
		/// </summary>
		public static MessageCatalog2.Template ThirdTemplate = new MessageCatalog2.Template(StringTable.Get(-530989916), true);
		public static MessageCatalog2.Template FourthTemplate = new MessageCatalog2.Template(StringTable.Get(-530989703), true);
		public static MessageCatalog2.Template FifthTemplate = new MessageCatalog2.Template(StringTable.Get(-530989776), true);
		public static MessageCatalog2.Template SixthTemplate = new MessageCatalog2.Template(StringTable.Get(-530989819), true);
		public static MessageCatalog2.Template SeventhTemplate = new MessageCatalog2.Template(StringTable.Get(-530983656), true);

		/// <summary>
		/// Adds four string-valued annotations, then freezes. The first two name/value pairs are
		/// the same entries CreateSecondTemplate adds.
		/// </summary>
		private static MessageCatalog2.Template CreateFirstTemplate()
		{
			MessageCatalog2.Template template = new MessageCatalog2.Template(StringTable.Get(-530983430), false);
			template.AddAnnotations(new Annotation[]
			{
				new NamedValue(StringTable.Get(-530989610), new StringValue(StringTable.Get(-530989620))),
				new NamedValue(StringTable.Get(-530989651), new StringValue(StringTable.Get(-530989692))),
				new NamedValue(StringTable.Get(-530990490), new StringValue(StringTable.Get(-530990501))),
				new NamedValue(StringTable.Get(-530990533), new StringValue(StringTable.Get(-530990575)))
			});
			template.Freeze();
			return template;
		}

		/// <summary>
		/// Shares the first two annotations with CreateFirstTemplate and adds one of its own, three
		/// in total.
		/// </summary>
		private static MessageCatalog2.Template CreateSecondTemplate()
		{
			MessageCatalog2.Template template = new MessageCatalog2.Template(StringTable.Get(-530990350), false);
			template.AddAnnotations(new Annotation[]
			{
				new NamedValue(StringTable.Get(-530989610), new StringValue(StringTable.Get(-530989620))),
				new NamedValue(StringTable.Get(-530989651), new StringValue(StringTable.Get(-530989692))),
				new NamedValue(StringTable.Get(-530990359), new StringValue(StringTable.Get(-530990375)))
			});
			template.Freeze();
			return template;
		}
	}
}

internal sealed partial class HeaderSerializer :
	SerializerBase,
	ISerializableTarget,
	IStreamable,
	SerializationContext
{
	private sealed partial class HeaderSerializerImpl : Serializer
	{
		public Task<long> SerializeAsync(OutputWriter writer, SerializationContext context)
		{
			return SerializeAsync(writer, context, true);
		}

		public long Serialize(OutputWriter writer, SerializationContext context)
		{
			return Serialize(writer, context, true);
		}

		/// <summary>
		/// Reads the position before writing, so the result marks where the header starts (0 when
		/// recordPosition is false). The context is not used.
		/// </summary>
		public long Serialize(OutputWriter writer, SerializationContext context, bool recordPosition)
		{
			long position = 0L;
			if (recordPosition)
			{
				position = writer.GetPosition();
			}

			writer.Write(StringTable.Get(-531503407));
			return position;
		}

		/// <summary>
		/// Same state-machine setup as the text serializer, except that no context is stored in it.
		/// </summary>
		[AsyncStateMachine(typeof(HeaderSerializer.HeaderSerializerImpl.HeaderSerializeAsyncState))]
		public Task<long> SerializeAsync(OutputWriter writer, SerializationContext context, bool recordPosition)
		{
			HeaderSerializeAsyncState stateMachine = new HeaderSerializeAsyncState();
			stateMachine.builder = AsyncTaskMethodBuilder<long>.Create();
			stateMachine.writer = writer;
			stateMachine.recordPosition = recordPosition;
			stateMachine.state = -1;
			stateMachine.builder.Start<HeaderSerializeAsyncState>(ref stateMachine);
			return stateMachine.builder.Task;
		}

		/// <summary>
		/// Requires the fixed header entry. If it is absent, ParseException is thrown. It then
		/// reads up to four further characters into a scratch buffer whose contents and count are
		/// kept only in locals.
		/// </summary>
		public void Deserialize(InputReader reader, ref SerializationContext context)
		{
			if (!reader.TryRead(StringTable.Get(-531503407)))
			{
				throw new ParseException();
			}

			int read = reader.Read(new char[4], 0, 4);
		}
	}
}

internal sealed partial class CodeSet :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder,
	IBuildable
{
	public sealed partial class Code : EnumerationBase
	{
		/// <summary>
		/// FirstCode uses the same table entry as OptionCatalog.Option.First.
		/// </summary>
		public static CodeSet.Code FirstCode = new CodeSet.Code(StringTable.Get(-530987522));
		public static CodeSet.Code SecondCode = new CodeSet.Code(StringTable.Get(-530991040));
		public static CodeSet.Code ThirdCode = new CodeSet.Code(StringTable.Get(-530991072));
		public static CodeSet.Code FourthCode = new CodeSet.Code(StringTable.Get(-530991073));
		public static CodeSet.Code FifthCode = new CodeSet.Code(StringTable.Get(-530990874));
	}
}

internal sealed class PrefixCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder
{
	public sealed class Prefix : EnumerationBase
	{
		/// <summary>
		/// annotated defaults to true, but every field below passes it explicitly. Annotated
		/// prefixes get one string-valued NamedValue before Freeze.
		/// </summary>
		private Prefix(string name, bool annotated = true) : base(name, Array.Empty<Annotation>())
		{
			bool annotate = annotated;
			if (annotate)
			{
				this.AddAnnotations(new Annotation[]
				{
					new NamedValue(StringTable.Get(-530984131), new StringValue(StringTable.Get(-530984169)))
				});
			}

			this.Freeze();
		}

		/// <summary>
		/// FirstPrefix and FifthPrefix are the two without the annotation.
		/// </summary>
		public static PrefixCatalog.Prefix FirstPrefix = new PrefixCatalog.Prefix(StringTable.Get(-530983943), false);
		public static PrefixCatalog.Prefix SecondPrefix = new PrefixCatalog.Prefix(StringTable.Get(-530983957), true);
		public static PrefixCatalog.Prefix ThirdPrefix = new PrefixCatalog.Prefix(StringTable.Get(-530983969), true);
		public static PrefixCatalog.Prefix FourthPrefix = new PrefixCatalog.Prefix(StringTable.Get(-530984013), true);
		public static PrefixCatalog.Prefix FifthPrefix = new PrefixCatalog.Prefix(StringTable.Get(-530984024), false);
	}
}

internal sealed partial class ModeCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable
{
	public sealed partial class Mode : EnumerationBase
	{
		/// <summary>
		/// Every annotated mode receives the same ModeAnnotations.Default object before being
		/// frozen.
		/// </summary>
		private Mode(string name, bool annotated = true) : base(name, Array.Empty<Annotation>())
		{
			bool annotate = annotated;
			if (annotate)
			{
				this.AddAnnotations(new Annotation[]
				{
					ModeCatalog.ModeAnnotations.Default
				});
			}

			this.Freeze();
		}

		public static readonly ModeCatalog.Mode FirstMode = new ModeCatalog.Mode(StringTable.Get(-530983551), true);
		public static readonly ModeCatalog.Mode SecondMode = new ModeCatalog.Mode(StringTable.Get(-530984336), true);
		public static readonly ModeCatalog.Mode ThirdMode = new ModeCatalog.Mode(StringTable.Get(-530984347), true);
		public static readonly ModeCatalog.Mode FourthMode = new ModeCatalog.Mode(StringTable.Get(-530984360), true);
		public static readonly ModeCatalog.Mode FifthMode = new ModeCatalog.Mode(StringTable.Get(-530984372), true);
		public static readonly ModeCatalog.Mode SixthMode = new ModeCatalog.Mode(StringTable.Get(-530984386), true);
		public static readonly ModeCatalog.Mode SeventhMode = new ModeCatalog.Mode(StringTable.Get(-530984432), true);
		public static readonly ModeCatalog.Mode EighthMode = new ModeCatalog.Mode(StringTable.Get(-530984437), true);
		public static readonly ModeCatalog.Mode NinthMode = new ModeCatalog.Mode(StringTable.Get(-530984220), true);
		public static readonly ModeCatalog.Mode TenthMode = new ModeCatalog.Mode(StringTable.Get(-530984226), true);
		public static readonly ModeCatalog.Mode EleventhMode = new ModeCatalog.Mode(StringTable.Get(-530984266), true);
		public static readonly ModeCatalog.Mode TwelfthMode = new ModeCatalog.Mode(StringTable.Get(-530984283), true);
		public static readonly ModeCatalog.Mode ThirteenthMode = new ModeCatalog.Mode(StringTable.Get(-530984295), true);
		/// <summary>
		/// The only mode without the annotation; its name entry is the one also used by
		/// Status.Primary and State.FirstState.
		/// </summary>
		public static readonly ModeCatalog.Mode FourteenthMode = new ModeCatalog.Mode(StringTable.Get(-530983656), false);
	}
}

internal abstract partial class DescriptorCatalog :
	ElementBase
{
	public sealed class PositiveValueDescriptor :
		NamedValue,
		DescriptorCatalog.IGroupItem,
		Annotation,
		IMarkable
	{
		/// <summary>
		/// The base constructor runs before the check. Zero or a negative value then throws
		/// ArgumentException with the value formatted into the message, so 0 and -3 throw while 1
		/// is accepted. Its name entry is also the second name in Group.ParameterNames.
		/// </summary>
		public PositiveValueDescriptor(int value) : base(StringTable.Get(-530981845), new IntValue(value),
			Array.Empty<Tag>())
		{
			bool invalid = value <= 0;
			if (invalid)
			{
				throw new ArgumentException(string.Format(StringTable.Get(-530984591), value));
			}
		}
	}

	public sealed partial class Marker :
		NamedValue,
		DescriptorCatalog.IGroupItem,
		Annotation,
		IMarkable
	{
		/// <summary>
		/// Five named markers; as IGroupItem instances they can be passed to Group.WithChildren.
		/// </summary>
		public static readonly DescriptorCatalog.Marker FirstMarker = new DescriptorCatalog.Marker(StringTable.Get(-530987738));
		public static readonly DescriptorCatalog.Marker SecondMarker = new DescriptorCatalog.Marker(StringTable.Get(-530987756));
		public static readonly DescriptorCatalog.Marker ThirdMarker = new DescriptorCatalog.Marker(StringTable.Get(-530987775));
		public static readonly DescriptorCatalog.Marker FourthMarker = new DescriptorCatalog.Marker(StringTable.Get(-530987761));
		public static readonly DescriptorCatalog.Marker FifthMarker = new DescriptorCatalog.Marker(StringTable.Get(-531488372));
	}

	public sealed partial class Group : EnumerationBase, DescriptorCatalog.IGroupSource,
		IArgumentSource, IMarkable
	{
		/// <summary>
		/// Two parameter names; the second is the name every PositiveValueDescriptor carries.
		/// </summary>
		private static readonly string[] ParameterNames = new[]
		{
			StringTable.Get(-530981057), StringTable.Get(-530981845)
		};

		/// <summary>
		/// Same array reference conversion and chaining as WithItems, here for IGroupItem[].
		/// </summary>
		public DescriptorCatalog.Group WithChildren(DescriptorCatalog.IGroupItem[] children)
		{
			Annotation[] annotations = children;
			AddAnnotations(annotations);
			return this;
		}
	}
}

[Serializable]
internal sealed partial class SerializableHolder : ObjectBase
{
	private sealed partial class PositionedTarget
	{
		private int position;
		private ValueHolder value;

		/// <summary>
		/// Values are stored through SetPosition and SetValue rather than directly in the fields,
		/// so whatever those setters do also applies at construction.
		/// </summary>
		public PositionedTarget(int position, ValueHolder value)
		{
			SetPosition(position);
			SetValue(value);
		}
	}
}

internal sealed partial class StateCatalog :
	ElementBase,
	IDescribable,
	IAnnotatable,
	IMarkable,
	IMetadataHolder,
	IBuildable
{
	public sealed partial class State : EnumerationBase
	{
		/// <summary>
		/// Four values created in declaration order when the type initializes.
		/// </summary>
		public static StateCatalog.State FirstState = new StateCatalog.State(StringTable.Get(-530983656));
		public static StateCatalog.State SecondState = new StateCatalog.State(StringTable.Get(-530988728));
		public static StateCatalog.State ThirdState = new StateCatalog.State(StringTable.Get(-530988743));
		public static StateCatalog.State FourthState = new StateCatalog.State(StringTable.Get(-530988758));
	}
}
