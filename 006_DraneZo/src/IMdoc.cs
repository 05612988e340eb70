/*
 * Holds several independent pieces of a rendering and document-processing program, sharing no
 * state with one another. Operand is the base for script values: it supplies default truthiness,
 * numeric conversion and text, plus a static equality routine that chooses how to compare by the
 * operands' kind. NonceChallenge stamps each outgoing web request with a timestamp-and-GUID token,
 * then requires the response to echo that token and carry a signature over the body plus the token
 * text. CurveInterpolator reads its function source once, tokenizes it on first use and runs
 * inputs through a stack-based parser. The rest are an XML argument reader, a reflection-based
 * JSON writer, rule classes and a buffer whose collections depend on its constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

[Serializable]
internal abstract class Operand : IComparable<Operand>
{
	/// <summary>
	/// Set and read only through SetOwner/GetOwner and the descriptor accessors; nothing in this
	/// class assigns them itself.
	/// </summary>
	private Scope2 owner;
	private Descriptor descriptor;
	public abstract object GetValue();
	public abstract void SetValue(object value);
	public abstract string GetLabel();
	public abstract string GetKind();

	/// <summary>
	/// Shared zero-length array, so callers that need an empty operand list do not have to allocate
	/// one.
	/// </summary>
	public static Operand[] EmptyArray = new Operand[0];

	internal Descriptor GetDescriptor()
	{
		return descriptor;
	}

	internal void SetDescriptor(Descriptor value)
	{
		descriptor = value;
	}

	/// <summary>
	/// The base version resolves to the EmptyValue singleton; subclasses override it to produce a
	/// real value.
	/// </summary>
	internal virtual Operand Resolve(IRenderContext3 context)
	{
		return EmptyValue.Instance;
	}

	public virtual bool IsTruthy()
	{
		return true;
	}

	public virtual double AsDouble()
	{
		return 0;
	}

	/// <summary>
	/// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
	/// </summary>
	public virtual int AsInt()
	{
		return (int)AsDouble();
	}

	public virtual object GetValueObject()
	{
		return GetValue();
	}

	public virtual string ToText()
	{
		return ToString();
	}

	/// <summary>
	/// Uses the value's text when there is a value, and falls back to the label only when GetValue
	/// returns null.
	/// </summary>
	public override string ToString()
	{
		var getValue = GetValue();
		if (getValue != null)
		{
			return getValue.ToString();
		}
		return GetLabel().ToString();
	}

	/// <summary>
	/// Hashes by value so operands holding equal values hash alike; with a null value it falls back
	/// to the default hash.
	/// </summary>
	public override int GetHashCode()
	{
		if (GetValue() == null)
		{
			return base.GetHashCode();
		}
		return GetValue().GetHashCode();
	}

	public Scope2 GetOwner()
	{
		return owner;
	}

	public void SetOwner(Scope2 value)
	{
		owner = value;
	}

	public virtual Operand Combine(Operand value1)
	{
		return null;
	}

	/// <summary>
	/// Operands of different kinds are always unequal. Once kinds match, an EmptyValue or
	/// NullSource on the left counts as equal. After that the kind picks the test: numeric via
	/// AsDouble, text via ToString, or truthiness via IsTruthy. Any other kind uses reference
	/// equality, because Operand declares no == operator.
	/// </summary>
	internal static Operand EvaluateEquality(IRenderContext3 scopeChain, Operand leftOperand, Operand rightOperand)
	{
		if (leftOperand.GetKind() != rightOperand.GetKind())
		{
			return scopeChain.GetStyleSheet().CreateFalse();
		}
		if (leftOperand is EmptyValue)
		{
			return scopeChain.GetStyleSheet().CreateTrue();
		}
		if (leftOperand is NullSource)
		{
			return scopeChain.GetStyleSheet().CreateTrue();
		}
		if (leftOperand.GetKind() == StringDecoder2.GetString(1580383480))
		{
			// If either side is the very object stored under this entry of the text content, the
			// result is false even when both AsDouble values match.
			if (ReferenceEquals(leftOperand, scopeChain.GetTextContent()[StringDecoder2.GetString(1580384108)]) || ReferenceEquals(rightOperand, scopeChain.GetTextContent()[StringDecoder2.GetString(1580384108)]))
			{
				return scopeChain.GetStyleSheet().CreateFalse();
			}
			if (leftOperand.AsDouble() == rightOperand.AsDouble())
			{
				return scopeChain.GetStyleSheet().CreateTrue();
			}
			return scopeChain.GetStyleSheet().CreateFalse();
		}
		if (leftOperand.GetKind() == StringDecoder2.GetString(1581229740))
		{
			return scopeChain.GetStyleSheet().CreateBoolean(leftOperand.ToString() == rightOperand.ToString());
		}
		if (leftOperand.GetKind() == StringDecoder2.GetString(1580226420))
		{
			return scopeChain.GetStyleSheet().CreateBoolean(leftOperand.IsTruthy() == rightOperand.IsTruthy());
		}
		if (leftOperand == rightOperand)
		{
			return scopeChain.GetStyleSheet().CreateTrue();
		}
		return scopeChain.GetStyleSheet().CreateFalse();
	}

	/// <summary>
	/// Orders operands by their ToString text; a null argument throws NullReferenceException.
	/// </summary>
	public int CompareTo(Operand obj)
	{
		return ToString().CompareTo(obj.ToString());
	}
}

internal sealed class ExpressionRouter : IRenderSource
{
	public StrokeStyle5 Evaluate(RenderContext6 context)
	{
		// Looks up the store item through the context's own cache, then evaluates that item with
		// the same context.
		return context.GetCache().GetStoreItem(context).Evaluate(context);
	}

	public IRenderSource Clone()
	{
		return new ExpressionRouter();
	}
}

internal sealed class XmlArgumentReader
{
	private object[] arguments;
	private string name;

	internal object[] GetArguments()
	{
		return arguments;
	}

	internal void SetArguments(object[] value)
	{
		arguments = value;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	/// <summary>
	/// Children are read before attributes, so the argument order follows the child-node order.
	/// </summary>
	internal static XmlArgumentReader FromXml(System.Xml.XmlNode element)
	{
		XmlArgumentReader attribute = new XmlArgumentReader();
		ReadChildren(element, attribute);
		ReadAttributes(element, attribute);
		return attribute;
	}

	/// <summary>
	/// Each child name is tested on its own and without regard to case; unrecognized children are
	/// skipped. The argument array is replaced even when no child matches, leaving it empty.
	/// </summary>
	private static void ReadChildren(System.Xml.XmlNode element, XmlArgumentReader jsLiteralConstant)
	{
		List<object> arrayList = new List<object>();
		foreach (System.Xml.XmlNode item in element.ChildNodes)
		{
			if (item.LocalName.Equals("reserved", StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(ElementOptions.FromXml(item));
			}
			if (item.LocalName.Equals("f", StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(NodeAttributes.FromXmlNode(item));
			}
			if (item.LocalName.Equals("denom", StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(XmlSettingReader.FromNode(item));
			}
			if (item.LocalName.Equals("Coefficients", StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(AttributeValueReader.Read(item));
			}
			if (item.LocalName.Equals("CalcPolynomials", StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(XmlNameValue.FromXml(item));
			}
		}
		jsLiteralConstant.SetArguments(arrayList.ToArray());
	}

	/// <summary>
	/// When more than one attribute matches, the last one read sets the name.
	/// </summary>
	private static void ReadAttributes(System.Xml.XmlNode element, XmlArgumentReader jsLiteralConstant)
	{
		foreach (System.Xml.XmlAttribute attribute in element.Attributes)
		{
			if (attribute.LocalName.Equals("ns", StringComparison.OrdinalIgnoreCase))
			{
				jsLiteralConstant.SetName(attribute.Value);
			}
		}
	}
}

internal sealed class JsonFormatter
{
	public static readonly char endl = ',';

	public static string Serialize(Object obj)
	{
		// A null input produces an empty string, not the JSON literal null.
		if (obj == null) return string.Empty;

		Type type = obj.GetType();
		// Any generic enumerable type is written as a JSON array of its items.
		if (type.IsGenericType && obj is IEnumerable)
		{
			StringBuilder sb = new StringBuilder("[");
			foreach (var item in (IEnumerable)obj)
			{
				sb.Append(GetFormattedJson(item));
				sb.Append(endl);
			}
			// Drops the trailing separator. For example, items 1 and 2 give "[1,2," and then
			// "[1,2]". An empty collection leaves "[" as the last character, so it yields "[]".
			if (sb[sb.Length - 1] == endl) sb.Remove(sb.Length - 1, 1);
			sb.Append("]");
			return sb.ToString();
		}

		StringBuilder propertiesString = new StringBuilder("{");
		{
			// Writes every public property read through reflection; property names are written
			// without escaping.
			PropertyInfo[] properties = type.GetProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				PropertyInfo property = properties[i];
				object value = property.GetValue(obj, null);
				propertiesString.AppendFormat("\"{0}\":{1}", property.Name, GetFormattedJson(value));

				if (i < properties.Length - 1) propertiesString.Append(endl);
			}
			propertiesString.Append("}");
			return propertiesString.ToString();
		}
	}

	private static string GetFormattedJson(object value)
	{
		if (value == null) return "null";

		if (value is string)
		{
			return $"\"{EscapeJsonString(value.ToString())}\"";
		}
		if (value is bool)
		{
			// Turns "True"/"False" into the JSON literals true and false.
			return value.ToString().ToLower();
		}
		// Numbers use ToString with the invariant culture.
		if (value is int || value is long || value is float || value is double)
		{
			return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
		}
		if (value is DateTime time)
		{
			// T and Z are written as literal characters, and the value is not converted to UTC
			// first.
			return $"\"{time.ToString("yyyy-MM-ddTHH:mm:ssZ")}\"";
		}

		// Every other type, including numeric types not listed above, is serialized recursively as
		// an object or array.
		return Serialize(value);
	}

	private static string EscapeJsonString(string value)
	{
		if (value.Length == 0) return string.Empty;

		StringBuilder sb = new StringBuilder(value.Length);
		foreach (char c in value)
		{
			// Quotes and backslashes are escaped; control characters are written as \u escapes.
			if (c < ' ')
			{
				sb.Append("\\u").Append(((int)c).ToString("x4"));
				continue;
			}
			if (c == '\"' || c == '\\')
				sb.Append('\\');
			sb.Append(c);
		}
		return sb.ToString();
	}
}

internal sealed class NonceChallenge : IWebHelper
{
	private string token;
	private Guid uuid;
	private DateTime timestamp;

	public string Resolve(string response)
	{
		return response;
	}

	/// <summary>
	/// Each call creates a fresh token and overwrites the stored GUID and timestamp, so
	/// ReadResponse can only validate the response to the most recent request.
	/// </summary>
	public void WriteRequest(WebRequest request, Stream requestStream)
	{
		token = CreateToken();
		request.Headers.Add("X-Aspose-Client", token);
	}

	public void ReadResponse(HttpWebResponse response, Stream responseStream)
	{
		// The caller must pass a MemoryStream; any other stream type throws InvalidCastException.
		Validate(response, ((MemoryStream)responseStream).ToArray());
	}

	private string CreateToken()
	{
		uuid = Guid.NewGuid();
		timestamp = DateTime.Now;
		// The token is a minute-precision timestamp, a comma, then the GUID in its default
		// hyphenated form.
		return timestamp.ToString("yyyyMMddHHmm") + "," + uuid.ToString();
	}

	/// <summary>
	/// Checks in order that the echoed header matches the sent token exactly, that its parsed time
	/// and GUID match the stored ones, and that a body exists. Finally it verifies the hash header
	/// as a signature over the body followed by the token text. Every failure throws the same 401
	/// exception.
	/// </summary>
	private void Validate(HttpWebResponse response, byte[] bodyContent)
	{
		string serverToken = response.GetResponseHeader("X-Aspose-Client");
		if (string.IsNullOrEmpty(serverToken) || !serverToken.Equals(token, StringComparison.Ordinal))
		{
			throw new ErrorCodeException2(401, "Validation failed");
		}
		DateTime serverTime;
		Guid serverUUID;
		if (!ParseToken(serverToken, out serverTime, out serverUUID) || serverTime.ToString("yyyyMMddHHmm") != timestamp.ToString("yyyyMMddHHmm") || serverUUID != uuid)
		{
			throw new ErrorCodeException2(401, "Validation failed");
		}
		if (bodyContent == null)
		{
			throw new ErrorCodeException2(401, "Validation failed");
		}
		byte[] hashContent = CreateHashContent();
		byte[] signedContent = ArrayCopy(bodyContent, hashContent);
		string serverHashString;
		serverHashString = response.GetResponseHeader("X-Aspose-Hash");
		if (string.IsNullOrEmpty(serverHashString) || !SignatureVerifier2.VerifySignature(serverHashString, signedContent))
		{
			throw new ErrorCodeException2(401, "Validation failed");
		}
	}

	/// <summary>
	/// The first comma-separated piece that parses with the minute format sets the date. Later
	/// pieces are tried as a GUID, and parse errors are swallowed. Returns true only when both a
	/// date and a GUID were found.
	/// </summary>
	private bool ParseToken(string token, out DateTime retval, out Guid uuid)
	{
		retval = default(DateTime);
		uuid = default(Guid);
		if (string.IsNullOrEmpty(token))
		{
			return false;
		}
		foreach (string stepToken in token.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			if (retval == default(DateTime) && DateTime.TryParseExact(stepToken, new string[] { "yyyyMMddHHmm" }, (System.IFormatProvider)System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out retval))
			{
				continue;
			}
			if (uuid == default(Guid))
			{
				try
				{
					uuid = new Guid(stepToken);
				}
				catch
				{
				}
			}
		}
		if (retval != default(DateTime))
		{
			return uuid != default(Guid);
		}
		return false;
	}

	/// <summary>
	/// Returns a new array holding dest followed by src; callers must use the return value.
	/// </summary>
	private byte[] ArrayCopy(byte[] dest, byte[] src)
	{
		int destinationIndex = dest.Length;
		System.Array.Resize<byte>(ref dest, dest.Length + src.Length);
		System.Array.Copy((System.Array)src, 0, (System.Array)dest, destinationIndex, src.Length);
		return dest;
	}

	/// <summary>
	/// Rebuilds the token text without its comma, as UTF-8 bytes, for appending to the body before
	/// signature checking.
	/// </summary>
	private byte[] CreateHashContent()
	{
		byte[] retval = new byte[0];
		byte[] date = System.Text.Encoding.UTF8.GetBytes(timestamp.ToString("yyyyMMddHHmm"));
		retval = ArrayCopy(retval, date);
		byte[] guidBytes = System.Text.Encoding.UTF8.GetBytes(uuid.ToString());
		retval = ArrayCopy(retval, guidBytes);
		return retval;
	}
}

internal sealed class ComparisonRules : RuleBase2
{
	public override bool Check(Element6 element, ScopeContext2 context)
	{
		// Writes a fixed message to the environment and always reports the check as failed.
		context.GetEnvironment().WriteText(context, StringDecoder2.GetString(1580264877));
		return false;
	}

	public override CheckResult ClassifyPair(ScopeContext2 left, ScopeContext2 right)
	{
		return CheckResult.Skip;
	}

	public override CheckResult ClassifyTarget(ScopeContext2 target)
	{
		return CheckResult.Skip;
	}

	public override NodeFlags GetFlags()
	{
		return NodeFlags.Comparison;
	}

	/// <summary>
	/// Both flag checks look only at the right scope: they skip when its resolver has the
	/// Suppressed flag and continue otherwise.
	/// </summary>
	public override CheckResult ClassifyLeftFlag(ScopeContext2 left, ScopeContext2 right)
	{
		if ((right.GetResolver().GetFlags() & NodeFlags.Suppressed) == NodeFlags.Suppressed)
		{
			return CheckResult.Skip;
		}
		return CheckResult.Continue;
	}

	public override CheckResult ClassifyRightFlag(ScopeContext2 left, ScopeContext2 right)
	{
		if ((right.GetResolver().GetFlags() & NodeFlags.Suppressed) == NodeFlags.Suppressed)
		{
			return CheckResult.Skip;
		}
		return CheckResult.Continue;
	}
}

internal sealed class TrailingWhitespaceRule2 : BoolExpression<ScopeContext2>
{
	public override bool Evaluate222(ScopeContext2 node)
	{
		// Either flag set answers true immediately.
		if (node.GetFlagL() || node.GetFlagT())
		{
			return true;
		}
		ScopeContext2 parent = node;
		// Walks back to the earliest preceding scope that shares this node's next scope.
		while (parent.GetPreviousScope() != null && node.GetNextScope() == parent.GetPreviousScope().GetNextScope())
		{
			parent = parent.GetPreviousScope();
		}
		int index;
		char ch;
		// Start plus end offset marks where that scope's text stops; everything after it in the
		// buffer is examined.
		int start = parent.GetStartOffset() + parent.GetEndOffset();
		String str = parent.GetEnvironment().GetBuffer().ToString(start, parent.GetEnvironment().GetBuffer().Length - start);
		for (index = 0; index < str.Length; index++)
		{
			ch = str[index];
			// Only spaces, CR and LF count as trailing whitespace, so a tab returns false. An
			// empty remainder returns true.
			if (ch != ' ' && ch != '\r' && ch != '\n')
			{
				return false;
			}
		}
		return true;
	}
}

internal sealed class CurveInterpolator : BoundedParameterBase
{
	private IEventSink5[] tokens;
	private string source = string.Empty;

	public CurveInterpolator(IChannelState state) : base(state)
	{
		LoadSource();
	}

	private void LoadSource()
	{
		// The whole stream is read once, at construction.
		using (IStreamSession session = GetAbma().OpenSession())
		{
			long length = session.GetReadStream().Length;
			byte[] data = new byte[length];
			session.GetReadStream().Read(data, 0, (int)length);
			// Rewinds after reading so the stream can be read again from the start.
			session.GetReadStream().Seek(0L, SeekOrigin.Begin);
			source = PdfUtility.BytesToLatin1String(data);
		}
	}

	public override FunctionSplitKind GetDescriptor()
	{
		return FunctionSplitKind.PostScript;
	}

	public override double[] Evaluate(double[] input)
	{
		if (input == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581140180));
		}
		// Tokenizes lazily on first evaluation and caches the tokens for later calls.
		if (tokens == null)
		{
			tokens = ExpressionParser2.Tokenize(source);
		}
		int index;
		StackValue[] results;
		double[] output;
		OperandStack stack = new OperandStack();
		// Inputs are pushed in order, so the last input ends up on top of the stack.
		foreach (double value in input)
		{
			stack.Push((StackValue)value);
		}
		results = ExpressionParser2.Parse(tokens, stack);
		// The output length follows the number of results, not the number of inputs. A result that
		// is neither double nor int leaves 0 in its slot.
		output = new double[results.Length];
		for (index = 0; index < results.Length; index++)
		{
			if (results[index].IsDouble())
			{
				output[index] = ClampToUpper((double)results[index], index);
			}
			else if (results[index].IsInt())
			{
				output[index] = ClampToUpper((int)results[index], index);
			}
		}
		return output;
	}

	public override double Evaluate(double input)
	{
		if (tokens == null)
		{
			tokens = ExpressionParser2.Tokenize(source);
		}
		OperandStack stack = new OperandStack();
		stack.Push((StackValue)input);
		StackValue[] results = ExpressionParser2.Parse(tokens, stack);
		// A single-input evaluation must produce exactly one result.
		if (results.Length != 1)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581140201));
		}
		double output;
		if (results[0].IsDouble())
		{
			output = ClampToUpper((double)results[0], 0);
		}
		else if (results[0].IsInt())
		{
			output = ClampToUpper((int)results[0], 0);
		}
		else
		{
			throw new NotSupportedException(StringDecoder2.GetString(1581140103));
		}
		return output;
	}
}

internal sealed class IndexedBuffer : BufferBase2
{
	public IndexedBuffer(TileDescriptor @in, int size) : base((ChunkWriter)@in, size)
	{
		InitCollections();
	}

	public IndexedBuffer(TileDescriptor @in, string encoderName) : base((ChunkWriter)@in, encoderName)
	{
		InitCollections();
	}

	public IndexedBuffer(TileDescriptor @in, string encoderName, int size) : base((ChunkWriter)@in, encoderName, size)
	{
		// A size of 0 falls back to default-capacity collections; any other size presizes both.
		if (size == 0)
		{
			InitCollections();
			return;
		}
		RecoveredStreamsStack = new List<BlockBase>(size);
		BytesQueue = new Dictionary<int, BlockBase>(size);
	}

	private void InitCollections()
	{
		RecoveredStreamsStack = new List<BlockBase>();
		BytesQueue = new Dictionary<int, BlockBase>();
	}
}
