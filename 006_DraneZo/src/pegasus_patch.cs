using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed partial class ScopeDefinitions : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
	public sealed partial class ScopeDefinition : OptionBase
	{
		public static ScopeDefinition PrimaryScope = new ScopeDefinition(StringResolver.Resolve(105268665), true);

		public static ScopeDefinition SecondaryScope = new ScopeDefinition(StringResolver.Resolve(105268616), true);

		public static ScopeDefinition RuleScope = CreateRuleScope();

		/// <summary>
		/// The value rule is added before Complete, so the scope is finished with that rule in
		/// place. The other two scopes take the boolean constructor instead.
		/// </summary>
		private static ScopeDefinition CreateRuleScope() {
			ScopeDefinition scope = new ScopeDefinition(StringResolver.Resolve(105268632), false);
			scope.AddValues(new IValueSource[] { new ValueRule(StringResolver.Resolve(105268725), new ValueReference(StringResolver.Resolve(105268731))) });
			scope.Complete();
			return scope;
		}
	}
}
internal sealed partial class ActionCatalog : IDescriptor, IBindable, IIdentified, IComparableValue
{
	public sealed class CatalogAction : OptionBase
	{
		/// <summary>
		/// The allow-all rule is added before Complete, because values are expected to be in place
		/// when the option is completed. Passing false leaves the action with no values.
		/// </summary>
		private CatalogAction(string name, bool allowAll = true) : base(name, new IValueSource[0])
		{
			if (allowAll)
			{
				AddValues(new IValueSource[] { AllowAllRule.Instance });
			}
			Complete();
		}

		public static CatalogAction FirstAction = new CatalogAction(StringResolver.Resolve(105272127), true);

		public static CatalogAction SecondAction = new CatalogAction(StringResolver.Resolve(105272078), true);

		public static CatalogAction ThirdAction = new CatalogAction(StringResolver.Resolve(105272091), true);

		public static CatalogAction FourthAction = new CatalogAction(StringResolver.Resolve(105272182), true);

		public static CatalogAction FifthAction = new CatalogAction(StringResolver.Resolve(105272130), true);

		public static CatalogAction SixthAction = new CatalogAction(StringResolver.Resolve(105272156), true);

		public static CatalogAction SeventhAction = new CatalogAction(StringResolver.Resolve(105272238), true);

		public static CatalogAction EighthAction = new CatalogAction(StringResolver.Resolve(105272193), true);

		public static CatalogAction NinthAction = new CatalogAction(StringResolver.Resolve(105272218), true);

		public static CatalogAction TenthAction = new CatalogAction(StringResolver.Resolve(105272316), true);

		public static CatalogAction EleventhAction = new CatalogAction(StringResolver.Resolve(105272276), true);

		public static CatalogAction TwelfthAction = new CatalogAction(StringResolver.Resolve(105272283), true);

		public static CatalogAction ThirteenthAction = new CatalogAction(StringResolver.Resolve(105271863), true);

		/// <summary>
		/// This is the only action built without the allow-all rule.
		/// </summary>
		public static CatalogAction FourteenthAction = new CatalogAction(StringResolver.Resolve(105271478), false);
	}

	public sealed partial class AllowAllRule : ValueRule, IActionSpec, IValueSource, IComparableValue
	{
		public static AllowAllRule Instance = new AllowAllRule();
	}
}
internal sealed class ClaimCatalog : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem
{
	public sealed class ClaimAction : OptionBase
	{
		/// <summary>
		/// When withRule is set, one value rule is attached before Complete. Without it the option
		/// is completed empty.
		/// </summary>
		private ClaimAction(string name, bool withRule = true) : base(name, new IValueSource[0])
		{
			if (withRule)
			{
				AddValues(new IValueSource[] { new ValueRule(StringResolver.Resolve(105272599), new ValueReference(StringResolver.Resolve(105272682))) });
			}
			Complete();
		}

		public static ClaimAction ViewClaim = new ClaimAction(StringResolver.Resolve(105271959), false);

		public static ClaimAction EditClaim = new ClaimAction(StringResolver.Resolve(105272033), true);

		public static ClaimAction AssignClaim = new ClaimAction(StringResolver.Resolve(105272061), true);

		public static ClaimAction FourthClaim = new ClaimAction(StringResolver.Resolve(105272009), true);

		public static ClaimAction FifthClaim = new ClaimAction(StringResolver.Resolve(105272614), false);
	}
}
internal sealed class ReportQueries : ReportBase
{
	internal sealed class ReportEntryAppender : ReportBase.ReportEntryBase
	{
		/// <summary>
		/// Items that are not ReportValue are skipped without error. For a match, the name is set
		/// on the value before the entry is built, and the entry is appended to the writer's list.
		/// </summary>
		private void AppendEntry(ReportWriter writer, int index, ReportNode node, ReportSource source, string name)
		{
			ReportItem item = ReportSource.GetItem(index);
			ReportValues.ReportValue value = item as ReportValues.ReportValue;
			if (value != null)
			{
				value.SetName(name);
				writer.GetEntries().Add(value.CreateEntry(node, name, source));
			}
		}
	}
}
internal abstract partial class FilterSets : IDescriptor
{
	public sealed partial class FilterRule : ValueRule, IFilterRule, IValueSource, IComparableValue
	{
		public static FilterRule FirstFilter = new FilterRule(StringResolver.Resolve(105267280));

		public static FilterRule SecondFilter = new FilterRule(StringResolver.Resolve(105267366));

		public static FilterRule ThirdFilter = new FilterRule(StringResolver.Resolve(105267371));

		public static FilterRule FourthFilter = new FilterRule(StringResolver.Resolve(105267385));

		public static FilterRule FifthFilter = new FilterRule(StringResolver.Resolve(105750300));
	}

	public sealed class FilterSet : OptionBase, IFilterGroup, IProjectable, IComparableValue
	{
		/// <summary>
		/// These are the keys this option reports through GetValueKeys. A value rule added under
		/// another key will not be among them.
		/// </summary>
		private static string[] valueKeys = new string[2]
		{
			StringResolver.Resolve(105272995),
			StringResolver.Resolve(105273783)
		};

		/// <summary>
		/// Callers must not pass null. The array is reused as IValueSource[] through covariance, so
		/// the runtime type stays IFilterRule[]. Any later write of a non-filter value into this
		/// same array throws ArrayTypeMismatchException.
		/// </summary>
		public FilterSet WithFilters(IFilterRule[] filters)
		{
			IValueSource[] values = filters;
			AddValues(values);
			return this;
		}

		/// <summary>
		/// Only positive limits are accepted; zero and negatives throw before anything is added.
		/// The value is stored under the same key as the second entry of valueKeys.
		/// </summary>
		public FilterSet WithLimit(int limit)
		{
			if (limit <= 0)
			{
				throw new ArgumentException(string.Format(StringResolver.Resolve(105272335), limit));
			}
			AddValues(new ValueRule(StringResolver.Resolve(105273783), new IntegerValue(limit)));
			return this;
		}

		internal override string[] GetValueKeys()
		{
			return valueKeys;
		}
	}
}
internal sealed class PermissionCatalog : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem
{
	public sealed class PermissionOption : OptionBase
	{
		/// <summary>
		/// The default here is false, unlike ClaimAction, so only options that pass true get the
		/// rule.
		/// </summary>
		private PermissionOption(string name, bool withRule = false) : base(name, new IValueSource[0])
		{
			if (withRule)
			{
				AddValues(new IValueSource[] { new ValueRule(StringResolver.Resolve(105271414), new ValueReference(StringResolver.Resolve(105271370))) });
			}
			Complete();
		}

		public static PermissionOption DefaultOption = new PermissionOption(StringResolver.Resolve(105271478), false);

		public static PermissionOption SecondOption = new PermissionOption(StringResolver.Resolve(105271429), false);

		/// <summary>
		/// This is the only permission option that carries the rule.
		/// </summary>
		public static PermissionOption WriteOption = new PermissionOption(StringResolver.Resolve(105271440), true);
	}
}
internal sealed partial class CountryCodes : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
	public sealed partial class CountryCode : OptionBase
	{
		public static CountryCode FirstCode = new CountryCode(StringResolver.Resolve(105271478));

		public static CountryCode SecondCode = new CountryCode(StringResolver.Resolve(105268338));

		public static CountryCode ThirdCode = new CountryCode(StringResolver.Resolve(105268291));

		public static CountryCode FourthCode = new CountryCode(StringResolver.Resolve(105268316));
	}
}
internal static class ScopeFactories
{
	internal static class ConnectionScopes
	{
		/// <summary>
		/// These helpers only forward to their providers. The caller owns the returned IDisposable
		/// and should dispose it, usually with a using block, to close the scope.
		/// </summary>
		public static IDisposable BeginScope(IScopeToken token, IScopeKey key)
		{
			return ScopeProvider.Create(token, key);
		}

		public static IDisposable BeginStreamScope(IResultSource source, Stream stream, IScopeToken token)
		{
			return StreamScopeProvider.Create(source, stream, token);
		}

		public static IDisposable BeginListStreamScope(List<IResultSource> sources, Stream stream, IScopeToken token)
		{
			return ListScopeProvider.Create(sources, stream, token);
		}

		public static IDisposable BeginByteScope(IResultSource source, IKeyProvider keyProvider, byte[] data)
		{
			return ByteScopeProvider.Create(source, keyProvider, data);
		}
	}

	internal static class TransactionScopes
	{
		public static IDisposable BeginPredicateScope(IScopeKey key, IResultSource source, PredicateCallback<bool, int> callback)
		{
			return PredicateScopeProvider.Create(key, source, callback);
		}

		/// <summary>
		/// The condition delegate is passed through as given, and the provider decides when it is
		/// evaluated.
		/// </summary>
		public static IDisposable BeginFuncScope(IScopeToken token, Func<bool> condition)
		{
			return ScopeFactory.Create(token, condition);
		}

		public static IDisposable BeginTimedScope(IScopeToken token)
		{
			return ScopeCreator.Create(token);
		}
	}

	internal static class ServiceScopes
	{
		public static IDisposable BeginServiceScope(object owner, IServiceProvider services)
		{
			return ServiceScopeProvider.Create(owner, services);
		}
	}
}
internal sealed partial class FieldFilters : IDescriptor, IBindable, IIdentified, IComparableValue
{
	public sealed partial class FieldFilter : OptionBase
	{
		private static string[] valueKeys = new string[3]
		{
			StringResolver.Resolve(105274183),
			StringResolver.Resolve(105274207),
			StringResolver.Resolve(105274290)
		};

		public static FieldFilter FirstFilter = new FieldFilter(StringResolver.Resolve(105274260));

		public static FieldFilter SecondFilter = new FieldFilter(StringResolver.Resolve(105274266));

		public static FieldFilter ThirdFilter = new FieldFilter(StringResolver.Resolve(105274347));

		public static FieldFilter FourthFilter = new FieldFilter(StringResolver.Resolve(105274361));

		public static FieldFilter FifthFilter = new FieldFilter(StringResolver.Resolve(105274313));

		public static FieldFilter LevelFilter = new FieldFilter(StringResolver.Resolve(105274329));

		public static FieldFilter SourceFilter = new FieldFilter(StringResolver.Resolve(105273897));

		public static FieldFilter TargetFilter = new FieldFilter(StringResolver.Resolve(105273915));

		public static FieldFilter ScopeFilter = new FieldFilter(StringResolver.Resolve(105273867));

		public static FieldFilter TenthFilter = new FieldFilter(StringResolver.Resolve(105273882));

		public static FieldFilter RegionFilter = new FieldFilter(StringResolver.Resolve(105273967));

		public static FieldFilter GroupFilter = new FieldFilter(StringResolver.Resolve(105273982));

		public static FieldFilter LabelFilter = new FieldFilter(StringResolver.Resolve(105273932));

		public static FieldFilter TagFilter = new FieldFilter(StringResolver.Resolve(105273948));

		public static FieldFilter PriorityFilter = new FieldFilter(StringResolver.Resolve(105274028));

		public static FieldFilter SizeFilter = new FieldFilter(StringResolver.Resolve(105274045));

		public static FieldFilter WeightFilter = new FieldFilter(StringResolver.Resolve(105273994));

		public static FieldFilter ColorFilter = new FieldFilter(StringResolver.Resolve(105274009));

		public static FieldFilter AgeFilter = new FieldFilter(StringResolver.Resolve(105274088));

		/// <summary>
		/// The rules array is reused as IValueSource[] through covariance. Writing a non-spec value
		/// into that same array later throws ArrayTypeMismatchException.
		/// </summary>
		public FieldFilter WithRules(IFieldFilterSpec[] rules)
		{
			IValueSource[] values = rules;
			AddValues(values);
			return this;
		}

		/// <summary>
		/// The three text setters write under the three keys of valueKeys, in the same order. Keep
		/// them aligned if a key changes.
		/// </summary>
		public FieldFilter WithPrimaryText(string text)
		{
			AddValues(new ValueRule(StringResolver.Resolve(105274183), new TextValue(text)));
			return this;
		}

		public FieldFilter WithSecondaryText(string text)
		{
			AddValues(new ValueRule(StringResolver.Resolve(105274207), new TextValue(text)));
			return this;
		}

		public FieldFilter WithTertiaryText(string text)
		{
			AddValues(new ValueRule(StringResolver.Resolve(105274290), new TextValue(text)));
			return this;
		}

		/// <summary>
		/// WithRules and the text setters change this instance and return it. Clone a shared static
		/// filter first, or every user of that static sees the added values.
		/// </summary>
		public FieldFilter CloneFilter()
		{
			return new FieldFilter(this);
		}

		internal override string[] GetValueKeys()
		{
			return valueKeys;
		}
	}
}
internal sealed class MessageCatalog
{
	internal static class MessageKeys
	{
		public static readonly ErrorDescriptor ErrorMessage = new ErrorDescriptor(StringResolver.Resolve(106727571));

		public static readonly ErrorDescriptor WarningMessage = new ErrorDescriptor(StringResolver.Resolve(106727671));

		public static readonly ErrorDescriptor ThirdMessage = new ErrorDescriptor(StringResolver.Resolve(106727627));
	}
}
internal static class StreamFactories
{
	internal static class StreamOpeners
	{
		/// <summary>
		/// This forwards both flags and the stream unchanged. The returned scope must be disposed
		/// by the caller.
		/// </summary>
		public static IDisposable OpenStream(bool firstFlag, bool secondFlag, Stream stream)
		{
			return BoolStreamScopeProvider.Create(firstFlag, secondFlag, stream);
		}
	}

	internal static class StreamCopiers
	{
		/// <summary>
		/// The returned IDisposable is owned by the caller.
		/// </summary>
		public static IDisposable CopyStream(IResultSource source, IScopeToken token)
		{
			return CopyScopeProvider.Create(source, token);
		}
	}
}
internal abstract partial class OrderOptions : IDescriptor
{
	public sealed partial class RowOrder : OrderBase, IOrderSpec, IValueSource, IComparableValue
	{
		public static RowOrder RowAscending = new RowOrder(StringResolver.Resolve(105273074));

		public static RowOrder RowDescending = new RowOrder(StringResolver.Resolve(105273038));
	}

	public sealed partial class ColumnOrder : ValueRule, IOrderSpec, IValueSource, IComparableValue
	{
		public static ColumnOrder ColumnAscending = new ColumnOrder(StringResolver.Resolve(105273021));

		public static ColumnOrder ColumnDescending = new ColumnOrder(StringResolver.Resolve(105272970));
	}

	public sealed partial class OrderBuilder : OptionBase, IOrderGroup, IProjectable, IComparableValue
	{
		/// <summary>
		/// GetValueKeys reports this order. WithLimit and WithOffset write under two of these keys,
		/// so reordering or removing entries must keep those setters in step.
		/// </summary>
		private static string[] valueKeys = new string[9]
		{
			StringResolver.Resolve(105272995),
			StringResolver.Resolve(105273610),
			StringResolver.Resolve(105273701),
			StringResolver.Resolve(105273725),
			StringResolver.Resolve(105273682),
			StringResolver.Resolve(105273783),
			StringResolver.Resolve(105273748),
			StringResolver.Resolve(105273051),
			StringResolver.Resolve(105272986)
		};

		public static OrderBuilder DefaultOrder = new OrderBuilder(StringResolver.Resolve(105470486));

		public static OrderBuilder UnorderedOrder = new OrderBuilder(StringResolver.Resolve(105273824));

		/// <summary>
		/// Complete is called on the new builder before it is stored, and its result is cast back
		/// to OrderBuilder. The ColumnOrder static it reads is initialized on first access.
		/// </summary>
		public static OrderBuilder AscendingByKey = (OrderBuilder)new OrderBuilder(StringResolver.Resolve(105273841), new IOrderSpec[1] { ColumnOrder.ColumnDescending }).Complete();

		public static OrderBuilder DescendingByKey = (OrderBuilder)new OrderBuilder(StringResolver.Resolve(105273804), new IOrderSpec[1] { ColumnOrder.ColumnAscending }).Complete();

		public static OrderBuilder BlankOrder = new OrderBuilder(StringResolver.Resolve(105273822));

		/// <summary>
		/// This mutates and returns this instance, so chained calls on a static preset change it
		/// for everyone. Use CloneOrder first.
		/// </summary>
		public OrderBuilder WithOrders(IOrderSpec[] orders)
		{
			IValueSource[] values = orders;
			AddValues(values);
			return this;
		}

		/// <summary>
		/// Only counts of 1 or more are accepted; 0 and negatives throw. The value goes under the
		/// fourth entry of valueKeys.
		/// </summary>
		public OrderBuilder WithLimit(int count)
		{
			if (count <= 0)
			{
				throw new ArgumentException(string.Format(StringResolver.Resolve(105272335), count));
			}
			AddValues(new ValueRule(StringResolver.Resolve(105273701), new IntegerValue(count)));
			return this;
		}

		/// <summary>
		/// The same rule as WithLimit applies: a count of 0 throws, so an offset of zero is never
		/// recorded here. The value goes under the seventh entry of valueKeys.
		/// </summary>
		public OrderBuilder WithOffset(int count)
		{
			if (count <= 0)
			{
				throw new ArgumentException(string.Format(StringResolver.Resolve(105272335), count));
			}
			AddValues(new ValueRule(StringResolver.Resolve(105273783), new IntegerValue(count)));
			return this;
		}

		public OrderBuilder CloneOrder()
		{
			return new OrderBuilder(this);
		}

		internal override string[] GetValueKeys()
		{
			return valueKeys;
		}
	}

	public sealed partial class NameOrder : ValueRule, IOrderSpec, IValueSource, IComparableValue
	{
		public static NameOrder NameAscending = new NameOrder(StringResolver.Resolve(105273165));

		public static NameOrder NameDescending = new NameOrder(StringResolver.Resolve(105273181));
	}

	public sealed partial class KeyOrder : ValueRule, IOrderSpec, IValueSource, IComparableValue
	{
		public static KeyOrder KeyAscending = new KeyOrder(StringResolver.Resolve(105273360));

		public static KeyOrder KeyDescending = new KeyOrder(StringResolver.Resolve(105750300));
	}

	public sealed partial class TimeOrder : ValueRule, IOrderSpec, IValueSource, IComparableValue
	{
		public static TimeOrder TimeAscending = new TimeOrder(StringResolver.Resolve(105273392));

		public static TimeOrder TimeDescending = new TimeOrder(StringResolver.Resolve(105273351));
	}

	public sealed partial class IdOrder : OrderBase, IOrderSpec, IValueSource, IComparableValue
	{
		public static IdOrder IdAscending = new IdOrder(StringResolver.Resolve(105273654));

		public static IdOrder IdDescending = new IdOrder(StringResolver.Resolve(105273659));
	}

	public sealed partial class LabelOrder : ValueRule, IOrderSpec, IValueSource, IComparableValue
	{
		public static LabelOrder LabelAscending = new LabelOrder(StringResolver.Resolve(105273360));

		public static LabelOrder LabelDescending = new LabelOrder(StringResolver.Resolve(105750300));
	}
}
internal static class EmbeddedResources
{
	internal static class ResourceLookup
	{
		private static readonly Dictionary<string, string> NameMap;

		private static Assembly ResourceAssembly;

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so a duplicated name here makes the type
		/// initializer fail. Every later use of ResourceLookup then throws
		/// TypeInitializationException.
		/// </summary>
		static ResourceLookup()
		{
			ResourceAssembly = Assembly.GetExecutingAssembly();
			NameMap = new Dictionary<string, string>();
			NameMap.Add(StringResolver.Resolve(105807574), StringResolver.Resolve(105799997));
			NameMap.Add(StringResolver.Resolve(105807756), StringResolver.Resolve(105800042));
			NameMap.Add(StringResolver.Resolve(105800109), StringResolver.Resolve(105800086));
			NameMap.Add(StringResolver.Resolve(105800141), StringResolver.Resolve(105799730));
			NameMap.Add(StringResolver.Resolve(105799788), StringResolver.Resolve(105799761));
			NameMap.Add(StringResolver.Resolve(105799822), StringResolver.Resolve(105799877));
			NameMap.Add(StringResolver.Resolve(105800510), StringResolver.Resolve(105800558));
			NameMap.Add(StringResolver.Resolve(105800615), StringResolver.Resolve(105800598));
			NameMap.Add(StringResolver.Resolve(105800655), StringResolver.Resolve(105800196));
			NameMap.Add(StringResolver.Resolve(105800305), StringResolver.Resolve(105800360));
			NameMap.Add(StringResolver.Resolve(105800423), StringResolver.Resolve(105800415));
			NameMap.Add(StringResolver.Resolve(105800982), StringResolver.Resolve(105801026));
			NameMap.Add(StringResolver.Resolve(105801144), StringResolver.Resolve(105801200));
			NameMap.Add(StringResolver.Resolve(105800750), StringResolver.Resolve(105800720));
			NameMap.Add(StringResolver.Resolve(105800780), StringResolver.Resolve(105800883));
			NameMap.Add(StringResolver.Resolve(105800948), StringResolver.Resolve(105800927));
			NameMap.Add(StringResolver.Resolve(105801483), StringResolver.Resolve(105801538));
			NameMap.Add(StringResolver.Resolve(105801659), StringResolver.Resolve(105801724));
			NameMap.Add(StringResolver.Resolve(105801259), StringResolver.Resolve(105801319));
			NameMap.Add(StringResolver.Resolve(105801311), StringResolver.Resolve(105801365));
			NameMap.Add(StringResolver.Resolve(105801422), StringResolver.Resolve(105801990));
			NameMap.Add(StringResolver.Resolve(105802109), StringResolver.Resolve(105802152));
			NameMap.Add(StringResolver.Resolve(105802208), StringResolver.Resolve(105802186));
			NameMap.Add(StringResolver.Resolve(105801734), StringResolver.Resolve(105801840));
			NameMap.Add(StringResolver.Resolve(105801902), StringResolver.Resolve(105801957));
			NameMap.Add(StringResolver.Resolve(105801937), StringResolver.Resolve(105802502));
			NameMap.Add(StringResolver.Resolve(105802610), StringResolver.Resolve(105802669));
			NameMap.Add(StringResolver.Resolve(105802650), StringResolver.Resolve(105802708));
			NameMap.Add(StringResolver.Resolve(105802240), StringResolver.Resolve(105802366));
			NameMap.Add(StringResolver.Resolve(105802410), StringResolver.Resolve(105802477));
			NameMap.Add(StringResolver.Resolve(105802456), StringResolver.Resolve(105803017));
			NameMap.Add(StringResolver.Resolve(105803075), StringResolver.Resolve(105803190));
			NameMap.Add(StringResolver.Resolve(105803234), StringResolver.Resolve(105803228));
			NameMap.Add(StringResolver.Resolve(105802775), StringResolver.Resolve(105802875));
			NameMap.Add(StringResolver.Resolve(105802928), StringResolver.Resolve(105802980));
			NameMap.Add(StringResolver.Resolve(105802961), StringResolver.Resolve(105803541));
			NameMap.Add(StringResolver.Resolve(105803596), StringResolver.Resolve(105803648));
			NameMap.Add(StringResolver.Resolve(105803775), StringResolver.Resolve(105803317));
			NameMap.Add(StringResolver.Resolve(105803363), StringResolver.Resolve(105803352));
			NameMap.Add(StringResolver.Resolve(105803412), StringResolver.Resolve(105803515));
			NameMap.Add(StringResolver.Resolve(105779505), StringResolver.Resolve(105779555));
			NameMap.Add(StringResolver.Resolve(105779544), StringResolver.Resolve(105779594));
			NameMap.Add(StringResolver.Resolve(105779654), StringResolver.Resolve(105779248));
			NameMap.Add(StringResolver.Resolve(105779308), StringResolver.Resolve(105779367));
			NameMap.Add(StringResolver.Resolve(105779428), StringResolver.Resolve(105779415));
			NameMap.Add(StringResolver.Resolve(105779981), StringResolver.Resolve(105780090));
			NameMap.Add(StringResolver.Resolve(105780144), StringResolver.Resolve(105780196));
			NameMap.Add(StringResolver.Resolve(105780178), StringResolver.Resolve(105779718));
			NameMap.Add(StringResolver.Resolve(105779836), StringResolver.Resolve(105779894));
			NameMap.Add(StringResolver.Resolve(105779948), StringResolver.Resolve(105779934));
			NameMap.Add(StringResolver.Resolve(105780502), StringResolver.Resolve(105780547));
			NameMap.Add(StringResolver.Resolve(105780612), StringResolver.Resolve(105780713));
			NameMap.Add(StringResolver.Resolve(105780261), StringResolver.Resolve(105780237));
			NameMap.Add(StringResolver.Resolve(105780345), StringResolver.Resolve(105780313));
			NameMap.Add(StringResolver.Resolve(105780373), StringResolver.Resolve(105780429));
			NameMap.Add(StringResolver.Resolve(105780996), StringResolver.Resolve(105781090));
			NameMap.Add(StringResolver.Resolve(105781087), StringResolver.Resolve(105781149));
			NameMap.Add(StringResolver.Resolve(105781202), StringResolver.Resolve(105780792));
			NameMap.Add(StringResolver.Resolve(105780853), StringResolver.Resolve(105780907));
			NameMap.Add(StringResolver.Resolve(105780968), StringResolver.Resolve(105780959));
			NameMap.Add(StringResolver.Resolve(105781520), StringResolver.Resolve(105781629));
			NameMap.Add(StringResolver.Resolve(105781673), StringResolver.Resolve(105781730));
			NameMap.Add(StringResolver.Resolve(105781284), StringResolver.Resolve(105781264));
		}

		/// <summary>
		/// Returns null rather than throwing when the name is absent. A null argument throws
		/// ArgumentNullException from TryGetValue.
		/// </summary>
		public static string GetMappedName(string narrowedCS)
		{
			if (NameMap.TryGetValue(narrowedCS, out var value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// This checks the mapped values, not the keys, and scans all entries. Pass a path as
		/// produced by GetMappedName.
		/// </summary>
		public static bool IsMappedResource(string upper_CMap_path)
		{
			return NameMap.ContainsValue(upper_CMap_path);
		}

		/// <summary>
		/// Only paths that appear as map values are opened; anything else, including null, yields
		/// null. The caller owns the returned stream.
		/// </summary>
		public static Stream OpenResource(string cMapPath)
		{
			if (!IsMappedResource(cMapPath))
			{
				return null;
			}
			// Only the part after the last '/' is kept, so "a/b/c" gives "c". With no '/',
			// LastIndexOf returns -1 and the whole string is kept.
			string text = cMapPath.Substring(cMapPath.LastIndexOf('/') + 1);
			string name = string.Format(StringResolver.Resolve(105781334), text);
			// The resource is read from the assembly that holds this type, captured once in the
			// static constructor.
			Stream result = ResourceReader.ReadResource(name, StringResolver.Resolve(105781410), ResourceAssembly);
			return result;
		}
	}
}
internal sealed class Diagnostics
{
	internal static class DiagnosticKeys
	{
		public static readonly ErrorDescriptor ConnectionError = new ErrorDescriptor(StringResolver.Resolve(106757570));

		public static readonly ErrorDescriptor TimeoutError = new ErrorDescriptor(StringResolver.Resolve(106728239));

		public static readonly ErrorDescriptor ParseError = new ErrorDescriptor(StringResolver.Resolve(106728204));

		public static readonly ErrorDescriptor ValidationError = new ErrorDescriptor(StringResolver.Resolve(106728288));
	}
}
internal sealed partial class ChartOptions : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
	public sealed partial class ChartStyle : OptionBase
	{
		public static ChartStyle SmallStyle = new ChartStyle(StringResolver.Resolve(105470933));

		public static ChartStyle MediumStyle = new ChartStyle(StringResolver.Resolve(105470970));

		public static ChartStyle LargeStyle = new ChartStyle(StringResolver.Resolve(105281517));

		public static ChartStyle XLargeStyle = new ChartStyle(StringResolver.Resolve(105281472));
	}
}
internal sealed partial class LayoutOptions : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
	public sealed partial class LayoutMode : OptionBase
	{
		public static LayoutMode FirstMode = new LayoutMode(StringResolver.Resolve(105271478));

		public static LayoutMode SecondMode = new LayoutMode(StringResolver.Resolve(105281832));

		public static LayoutMode ThirdMode = new LayoutMode(StringResolver.Resolve(105281796));

		public static LayoutMode FourthMode = new LayoutMode(StringResolver.Resolve(105281809));
	}
}
internal abstract partial class CursorStyles : IDescriptor
{
	public sealed partial class CursorStyle : OptionBase
	{
		public static CursorStyle ArrowCursor = new CursorStyle(StringResolver.Resolve(105272861));

		public static CursorStyle SecondCursor = new CursorStyle(StringResolver.Resolve(105272938));

		public static CursorStyle TextCursor = new CursorStyle(StringResolver.Resolve(105271478));

		public static CursorStyle WaitCursor = new CursorStyle(StringResolver.Resolve(105272901));

		public static CursorStyle CrosshairCursor = new CursorStyle(StringResolver.Resolve(105272913));
	}
}
internal abstract partial class TextSearchModes : IDescriptor
{
	public sealed partial class TextSearchMode : IDescriptor, ITextMatchSpec, IProjectable, IComparableValue
	{
		public sealed partial class TextSearchOption : OptionBase
		{
			public static TextSearchOption FirstOption = new TextSearchOption(StringResolver.Resolve(105267515));

			public static TextSearchOption SecondOption = new TextSearchOption(StringResolver.Resolve(105267473));

			public static TextSearchOption ThirdOption = new TextSearchOption(StringResolver.Resolve(105267567));

			public static TextSearchOption FourthOption = new TextSearchOption(StringResolver.Resolve(105267524));

			public static TextSearchOption NotEqualsOption = new TextSearchOption(StringResolver.Resolve(105267537));

			public static TextSearchOption SixthOption = new TextSearchOption(StringResolver.Resolve(105267628));

			public static TextSearchOption SeventhOption = new TextSearchOption(StringResolver.Resolve(105267647));

			public static TextSearchOption EighthOption = new TextSearchOption(StringResolver.Resolve(105267593));
		}
	}
}
internal sealed partial class ColumnOptions : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
	public sealed partial class ColumnBuilder : OptionBase, IColumnSpec, IProjectable, IComparableValue
	{
		/// <summary>
		/// WithWidth and WithMinWidth write under these two keys in this order.
		/// </summary>
		private static string[] valueKeys = new string[2]
		{
			StringResolver.Resolve(105281074),
			StringResolver.Resolve(105281047)
		};

		public static ColumnBuilder FirstColumn = new ColumnBuilder(StringResolver.Resolve(105281140));

		public static ColumnBuilder SecondColumn = new ColumnBuilder(StringResolver.Resolve(105281092));

		public static ColumnBuilder ThirdColumn = new ColumnBuilder(StringResolver.Resolve(105281104));

		/// <summary>
		/// The columns array is reused as IValueSource[] through covariance. Storing another kind
		/// of value into it later throws ArrayTypeMismatchException.
		/// </summary>
		public ColumnBuilder WithColumns(IColumnOption[] columns)
		{
			IValueSource[] values = columns;
			AddValues(values);
			return this;
		}

		/// <summary>
		/// The width is stored as given, with no range check here, unlike the positive-only limits
		/// in FilterSet and OrderBuilder.
		/// </summary>
		public ColumnBuilder WithWidth(int width)
		{
			AddValues(new ValueRule(StringResolver.Resolve(105281074), new IntegerValue(width)));
			return this;
		}

		public ColumnBuilder WithMinWidth(int width)
		{
			AddValues(new ValueRule(StringResolver.Resolve(105281047), new IntegerValue(width)));
			return this;
		}

		/// <summary>
		/// The With methods mutate and return this instance. Clone a shared static column before
		/// configuring it.
		/// </summary>
		public ColumnBuilder CloneColumn()
		{
			return new ColumnBuilder(this);
		}

		internal override string[] GetValueKeys()
		{
			return valueKeys;
		}
	}
}
