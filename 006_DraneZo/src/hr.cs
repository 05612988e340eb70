/*
 * Supplies several unrelated pieces of a document-processing program: a node type that links to
 * neighbours and takes visitors, a splitter that turns text into code points, a mutable record of
 * API request details, two resolvers that map style keywords and values, and a rule that scans a
 * document for elements with missing content. The two resolvers each fill a static keyword
 * registry once, in their static constructor, and return it from GetKeywords. The rule's
 * GetChildren gathers one EncodingSource per finding and returns them as a list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Node in a doubly linked chain that also carries a name and an owning FontStyleState. Its setters
/// only store references, so keeping next and previous consistent on both neighbours is up to the
/// caller.
/// </summary>
internal sealed class VisitableNode : INamedNode, ILinkedNode
{
	private string name;

	/// <summary>
	/// Set only through SetOwner, never in the constructor, so it stays null until a caller assigns
	/// it.
	/// </summary>
	private FontStyleState owner;

	private ILinkedNode next;

	private ILinkedNode previous;

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public FontStyleState GetOwner()
	{
		return owner;
	}

	public void SetOwner(FontStyleState value)
	{
		owner = value;
	}

	public ILinkedNode GetNext()
	{
		return next;
	}

	public void SetNext(ILinkedNode value)
	{
		next = value;
	}

	public ILinkedNode GetPrevious()
	{
		return previous;
	}

	public void SetPrevious(ILinkedNode value)
	{
		previous = value;
	}

	/// <summary>
	/// Returns a decoded prefix followed by the name; with no name set, only the prefix shows.
	/// </summary>
	public override string ToString()
	{
		return StringDecoder2.GetString(1580950820) + GetName();
	}

	/// <summary>
	/// Double dispatch: the visitor receives this node through its VisitAutoLink overload.
	/// </summary>
	public void Accept(IVisitor8 visitor)
	{
		visitor.VisitAutoLink(this);
	}
}

/// <summary>
/// Splits a string into one code point per text element and reports which elements could not be
/// read as valid UTF-16.
/// </summary>
internal static class TextElementCodec
{
	/// <summary>
	/// Convenience overload that runs the full version and discards the list of invalid positions.
	/// </summary>
	public static bool TryGetCodePoints(string text, out uint[] codePoints)
	{
		int[] invalidIndexes;
		return TryGetCodePoints(text, out codePoints, out invalidIndexes);
	}

	/// <summary>
	/// Indexes in invalidIndexes count text elements, not chars. For "a😀b" the elements are "a",
	/// the pair and "b", so codePoints is [0x61, 0x1F600, 0x62] and the result is true. An empty
	/// string yields two empty arrays and true.
	/// </summary>
	public static bool TryGetCodePoints(string text, out uint[] codePoints, out int[] invalidIndexes)
	{
		string element;
		List<uint> points = new List<uint>();
		List<int> invalid = new List<int>();
		int index;

		// The framework enumerator groups surrogate pairs and combining sequences, so each element
		// here is one user-perceived character.
		TextElementEnumerator enumerator = StringInfo.GetTextElementEnumerator(text);
		index = 0;
		while (enumerator.MoveNext())
		{
			element = enumerator.Current.ToString();
			// A one-char element is taken as its own code point; a lone surrogate is one char too,
			// so it is added but recorded invalid.
			if (element.Length == 1)
			{
				if (char.IsSurrogate(element[0]))
				{
					invalid.Add(index);
				}
				points.Add(element[0]);
			}
			else
			{
				// Any longer element is read as a surrogate pair from its first two chars only; a
				// base letter plus combining marks is taken as its base letter.
				uint codePoint = element[0];
				if (char.IsSurrogate(element[0]) && !TryCombineSurrogates(element[0], element[1], out codePoint))
				{
					invalid.Add(index);
				}
				points.Add(codePoint);
			}
			// Advances once per element, whether or not it was valid, so the recorded positions
			// match the element order.
			index++;
		}
		codePoints = points.ToArray();
		invalidIndexes = invalid.ToArray();
		// Invalid elements still contribute a value to codePoints, so that array always has one
		// entry per element; the return value alone signals failure.
		return invalid.Count == 0;
	}

	/// <summary>
	/// Combines a UTF-16 pair with the standard formula, before checking either unit.
	/// </summary>
	private static bool TryCombineSurrogates(uint high, uint low, out uint codePoint)
	{
		// For 0xD83D and 0xDE00: 65536 + (55357 − 55296) × 1024 = 128000, then adding 56832 −
		// 56320 = 512 gives 128512, which is 0x1F600. When a unit lies outside its range the sum
		// is still written to codePoint, but false is returned.
		int highPart = 65536 + ((int)high - 55296) * 1024;
		codePoint = (uint)highPart + (low - 56320u);
		// Validity is judged by each unit lying in its surrogate range.
		return char.IsHighSurrogate((char)high) && char.IsLowSurrogate((char)low);
	}
}

/// <summary>
/// Mutable bag of request, customer, response and billing details. Nullable fields hold values that
/// may be unknown; no property checks or derives another. For example, ProcessedDuration is stored
/// as given and is not computed from the two dates.
/// </summary>
internal sealed class ApiRequestRecord
{
	private string requestId;

	private string requestTraceId;

	private long? identityUserId;

	private string identityUserFriendlyId;

	private string clientId;

	private long? customerId;

	private string customerIp;

	private string customerEmail;

	private bool? customerPaidPlan;

	private DateTime? customerRegistrationDate;

	private long? customerSubscription;

	private DateTime? subscriptionSignUpDate;

	private string httpMethod;

	private string request;

	private string requestApiVersion;

	private string requestBody;

	private string requestBodyError;

	private string responseBody;

	private string parameters;

	private string methodName;

	private string product;

	private string sdk;

	/// <summary>
	/// Both lists start null; whoever fills the record must assign them before use.
	/// </summary>
	private List<RequestInputData> inputData;

	private List<RequestOutputData> outputData;

	private long processedVolume;

	private DateTime requestStartDate;

	private DateTime requestEndDate;

	private int processedDuration;

	private string stackTrace;

	private bool responseSuccessful;

	private string responseErrorCode;

	private long responseHttpCode;

	private string description;

	private string billingVersion;

	private bool billingSuccessfull;

	private string billingResponse;

	public string RequestId
	{
		get { return requestId; }
		set { requestId = value; }
	}

	public string RequestTraceId
	{
		get { return requestTraceId; }
		set { requestTraceId = value; }
	}

	public long? IdentityUserId
	{
		get { return identityUserId; }
		set { identityUserId = value; }
	}

	public string IdentityUserFriendlyId
	{
		get { return identityUserFriendlyId; }
		set { identityUserFriendlyId = value; }
	}

	public string ClientId
	{
		get { return clientId; }
		set { clientId = value; }
	}

	public long? CustomerId
	{
		get { return customerId; }
		set { customerId = value; }
	}

	public string CustomerIp
	{
		get { return customerIp; }
		set { customerIp = value; }
	}

	public string CustomerEmail
	{
		get { return customerEmail; }
		set { customerEmail = value; }
	}

	public bool? CustomerPaidPlan
	{
		get { return customerPaidPlan; }
		set { customerPaidPlan = value; }
	}

	public DateTime? CustomerRegistrationDate
	{
		get { return customerRegistrationDate; }
		set { customerRegistrationDate = value; }
	}

	public long? CustomerSubscription
	{
		get { return customerSubscription; }
		set { customerSubscription = value; }
	}

	public DateTime? SubscriptionSignUpDate
	{
		get { return subscriptionSignUpDate; }
		set { subscriptionSignUpDate = value; }
	}

	public string HttpMethod
	{
		get { return httpMethod; }
		set { httpMethod = value; }
	}

	public string Request
	{
		get { return request; }
		set { request = value; }
	}

	public string RequestApiVersion
	{
		get { return requestApiVersion; }
		set { requestApiVersion = value; }
	}

	public string RequestBody
	{
		get { return requestBody; }
		set { requestBody = value; }
	}

	public string RequestBodyError
	{
		get { return requestBodyError; }
		set { requestBodyError = value; }
	}

	public string ResponseBody
	{
		get { return responseBody; }
		set { responseBody = value; }
	}

	public string Parameters
	{
		get { return parameters; }
		set { parameters = value; }
	}

	public string MethodName
	{
		get { return methodName; }
		set { methodName = value; }
	}

	public string Product
	{
		get { return product; }
		set { product = value; }
	}

	public string Sdk
	{
		get { return sdk; }
		set { sdk = value; }
	}

	public List<RequestInputData> InputData
	{
		get { return inputData; }
		set { inputData = value; }
	}

	public List<RequestOutputData> OutputData
	{
		get { return outputData; }
		set { outputData = value; }
	}

	public long ProcessedVolume
	{
		get { return processedVolume; }
		set { processedVolume = value; }
	}

	public DateTime RequestStartDate
	{
		get { return requestStartDate; }
		set { requestStartDate = value; }
	}

	public DateTime RequestEndDate
	{
		get { return requestEndDate; }
		set { requestEndDate = value; }
	}

	public int ProcessedDuration
	{
		get { return processedDuration; }
		set { processedDuration = value; }
	}

	public string StackTrace
	{
		get { return stackTrace; }
		set { stackTrace = value; }
	}

	public bool ResponseSuccessful
	{
		get { return responseSuccessful; }
		set { responseSuccessful = value; }
	}

	public string ResponseErrorCode
	{
		get { return responseErrorCode; }
		set { responseErrorCode = value; }
	}

	public long ResponseHttpCode
	{
		get { return responseHttpCode; }
		set { responseHttpCode = value; }
	}

	public string Description
	{
		get { return description; }
		set { description = value; }
	}

	public string BillingVersion
	{
		get { return billingVersion; }
		set { billingVersion = value; }
	}

	public bool BillingSuccessfull
	{
		get { return billingSuccessfull; }
		set { billingSuccessfull = value; }
	}

	public string BillingResponse
	{
		get { return billingResponse; }
		set { billingResponse = value; }
	}
}

/// <summary>
/// Inherited style property whose initial value is the first registered keyword. ComputeValue turns
/// a raw measurement into either a keyword or a parsed color.
/// </summary>
internal sealed class ActionTypeResolver : CssValueReader
{
	/// <summary>
	/// Built once in the static constructor and shared by every instance; GetKeywords returns this
	/// same registry.
	/// </summary>
	private static Registry2<CssValue3> keywords;

	static ActionTypeResolver()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.ActionTypeKeyword1);
		keywords.Add(StringDecoder2.GetString(1580409266), ValueCatalog.Palette.ActionTypeKeyword2);
		keywords.Add(StringDecoder2.GetString(1580440014), ValueCatalog.Palette.ActionTypeKeyword3);
		keywords.Add(StringDecoder2.GetString(1580671637), ValueCatalog.Palette.ActionTypeKeyword4);
		keywords.Add(StringDecoder2.GetString(1580584386), ValueCatalog.Palette.ActionTypeKeyword5);
		keywords.Add(StringDecoder2.GetString(1580408897), ValueCatalog.Palette.ActionTypeKeyword6);
		keywords.Add(StringDecoder2.GetString(1580408941), ValueCatalog.Palette.ActionTypeKeyword7);
		keywords.Add(StringDecoder2.GetString(1580408930), ValueCatalog.Palette.ActionTypeKeyword8);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580381484);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ActionType;
	}

	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.ActionTypeKeyword1;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		// The type code read here decides the branch. Any code other than 35 or 36 ends in an
		// exception.
		short valueType = measurement.GetInt16();
		if (valueType == 35)
		{
			CssValue3 keyword = GetKeywords().Find(measurement.GetLabel());
			if (keyword == null)
			{
				// A label that is not among the eight registered keywords is rejected rather than
				// falling back to the initial value.
				throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
			}
			return keyword;
		}
		if (valueType == 36)
		{
			return ColorParser.Parse(measurement.GetLabel());
		}
		// Reads the type code again to build the error for an unsupported value kind.
		throw PropertyHandlerBase.CreateShort(measurement.GetInt16());
	}
}

/// <summary>
/// Inherited percentage property. Its initial value, PercentageKeyword4, is also the fallback for
/// percentages out of range.
/// </summary>
internal sealed class PercentageResolver : ResolverBase4
{
	private static Registry2<CssValue3> keywords;

	static PercentageResolver()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580410196), ValueCatalog.Palette.PercentageKeyword1);
		keywords.Add(StringDecoder2.GetString(1580456210), ValueCatalog.Palette.PercentageKeyword2);
		keywords.Add(StringDecoder2.GetString(1580456225), ValueCatalog.Palette.PercentageKeyword3);
		keywords.Add(StringDecoder2.GetString(1580679283), ValueCatalog.Palette.PercentageKeyword4);
		keywords.Add(StringDecoder2.GetString(1580456250), ValueCatalog.Palette.PercentageKeyword5);
		keywords.Add(StringDecoder2.GetString(1580456399), ValueCatalog.Palette.PercentageKeyword6);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580657470);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Percentage;
	}

	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.PercentageKeyword4;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		// The base resolution runs first; this override only checks its result afterwards.
		CssValue3 resolved = base.ResolveValue(element, engine, boundary, declaration, value, index);
		// Either length class is held through the shared NotSupportedWriter type, so one
		// GetFloatValue call serves both.
		NotSupportedWriter length = null;
		if (resolved is CssLength cssLength)
		{
			length = cssLength;
		}
		// Checked after CssLength, so if a value matched both types, this later assignment would
		// win.
		if (resolved is CssLength3 cssLength3)
		{
			length = cssLength3;
		}
		if (length != null)
		{
			float percentage = length.GetFloatValue(1);
			// Accepts 0 to 100 inclusive. A resolved 150 or −5 becomes PercentageKeyword4, while
			// 50 passes through unchanged. Values that are not lengths skip this check entirely.
			if (percentage < 0f || percentage > 100f)
			{
				return ValueCatalog.Palette.PercentageKeyword4;
			}
		}
		return resolved;
	}
}

internal sealed class EmptyElementRule : ProviderBase3, IRule
{
	/// <summary>
	/// The second base argument is the same string later used as the child selector in GetChildren.
	/// </summary>
	public EmptyElementRule() : base(StringDecoder2.GetString(1580488856), StringDecoder2.GetString(1580488850))
	{
		SetTitle(StringDecoder2.GetString(1580488893));
		SetTags(new string[] { StringDecoder2.GetString(1580669134), });
	}

	/// <summary>
	/// Runs two independent passes over the document and adds one EncodingSource, with a message
	/// key and a wrapped element, for each finding.
	/// </summary>
	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> results = new List<EncodingSource>();
		// Every matched node is cast with as, so the later steps work on DomElement values.
		IEnumerable<DomElement> elements = document.QuerySelectorAll(StringDecoder2.GetString(1580489487)).Select<Node4, DomElement>(node => node as DomElement);
		if (elements.Any())
		{
			// First pass: each matched element whose checked attribute is missing or empty is
			// reported once.
			foreach (ContentWrapper2 wrapper in elements.Where(element => string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580490266)))).Select(element => new ContentWrapper2(element)))
			{
				results.Add(new EncodingSource((ProviderBase3)this, StringDecoder2.GetString(1580489496), wrapper));
			}
		}
		foreach (DomElement container in document.QuerySelectorAll(StringDecoder2.GetString(1580489532)).Select<Node4, DomElement>(node => node as DomElement))
		{
			// Second pass: only the first matching child of each container is inspected.
			Element6 child = container.QuerySelector2(StringDecoder2.GetString(1580488850));
			ContentWrapper2 containerWrapper = new ContentWrapper2(container);
			// A container without that child is reported at once, with the same message key used
			// for an empty child below.
			if (child == null)
			{
				results.Add(new EncodingSource((ProviderBase3)this, StringDecoder2.GetString(1580489523), containerWrapper));
			}
			else if (string.IsNullOrEmpty(child.TextContent))
			{
				// QuerySelector2 returns Element6, so the child is recast to DomElement for the
				// two collectors.
				DomElement childElement = (DomElement)(object)child;
				IList<IFormatOptions> collected = new HtmlElementCollector().CheckElement(childElement, IsEnabled());
				// An empty-text child is reported only when either collector finds something in
				// it. Both receive IsEnabled(), so the rule's enabled state feeds their checks.
				if (new ContentLinkSource().CheckElement(childElement, IsEnabled()).Any() || collected.Any())
				{
					results.Add(new EncodingSource((ProviderBase3)this, StringDecoder2.GetString(1580489523), containerWrapper));
				}
			}
		}
		return results;
	}
}
