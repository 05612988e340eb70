/*
 * Represents formula error values as a fixed set of shared singleton nodes, one nested subclass
 * per error kind, and each node serves as both a parse-tree token and a calculation result.
 * Callers get an instance from a static field, from GetInstance (by stored byte code,
 * ErrorCellValueType or error text), or from the sequence lookups. Equality is by reference. The
 * seven classic kinds have their own byte codes and can be parsed from text. The eight later kinds
 * all report the #VALUE! byte code and are never produced from a byte or from text. In binary form
 * an error is a fixed two-byte token, counted by ToSize and written by ToBinary.
 */
using System;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel {

	internal abstract class FormulaNodeError : FormulaCalcNodeAbstract, IFormulaTreeNode, IFormulaToken {
		/// <summary>
		/// Number of classic kinds. They hold sequences 0 to 6, which is exactly the range
		/// GetClassicBySequence accepts.
		/// </summary>
		internal const int ClassicCount = 7;
		/// <summary>
		/// Total number of kinds, with sequences running without gaps from 0 to 14. Adding a kind
		/// means adding a constant here, a shared instance and a case in GetBySequence.
		/// </summary>
		internal const int SequenceCount = 15;
		
		/// <summary>
		/// Sequence numbers give each kind a dense index that does not depend on its stored byte
		/// code. The classic kinds come first, so a sequence below ClassicCount always names a kind
		/// with its own byte code.
		/// </summary>
		internal const int SequenceDiv = 0;
		internal const int SequenceNA = 1;
		internal const int SequenceName = 2;
		internal const int SequenceNull = 3;
		internal const int SequenceNum = 4;
		internal const int SequenceRef = 5;
		internal const int SequenceVal = 6;
		internal const int SequenceSpill = 7;
		internal const int SequenceCalc = 8;
		internal const int SequenceGetData = 9;
		internal const int SequenceConnect = 10;
		internal const int SequenceBlocked = 11;
		internal const int SequenceUnknown = 12;
		internal const int SequenceField = 13;
        internal const int SequencePython = 14;

        /// <summary>
        /// Byte codes of the seven classic kinds. GetInstance(byte), GetErrorString and the
        /// subclasses must agree on these values, and every later kind reuses ValValue.
        /// </summary>
        internal const byte DivValue = 7;
		internal const byte NumValue = 36;
		internal const byte RefValue = 23;
		/// <summary>
		/// NullValue is zero, so a zero byte decodes to the #NULL! instance rather than to null.
		/// </summary>
		internal const byte NullValue = 0;
		internal const byte NameValue = 29;
		internal const byte ValValue = 15;
		internal const byte NAValue = 42;

		/// <summary>
		/// One shared object per kind. EqualsValue compares references, so a second instance of a
		/// kind would not equal this one.
		/// </summary>
		internal static readonly FormulaNodeError DivInstance = new FormulaNodeErrorDiv();
		internal static readonly FormulaNodeError NAInstance = new FormulaNodeErrorNA();
		internal static readonly FormulaNodeError NameInstance = new FormulaNodeErrorName();
		internal static readonly FormulaNodeError NullInstance = new FormulaNodeErrorNull();
		internal static readonly FormulaNodeError NumInstance = new FormulaNodeErrorNum();
		internal static readonly FormulaNodeError RefInstance = new FormulaNodeErrorRef();
		internal static readonly FormulaNodeError ValueInstance = new FormulaNodeErrorValue();
		internal static readonly FormulaNodeError SpillInstance = new FormulaNodeErrorSpill();
		internal static readonly FormulaNodeError CalcInstance = new FormulaNodeErrorCalc();
		internal static readonly FormulaNodeError GetDataInstance = new FormulaNodeErrorGetData();
		internal static readonly FormulaNodeError ConnectInstance = new FormulaNodeErrorConnect();
		internal static readonly FormulaNodeError BlockedInstance = new FormulaNodeErrorBlocked();
		internal static readonly FormulaNodeError UnknownInstance = new FormulaNodeErrorUnknown();
		internal static readonly FormulaNodeError FieldInstance = new FormulaNodeErrorField();
        internal static readonly FormulaNodeError PythonInstance = new FormulaNodeErrorPython();

        /// <summary>
        /// Each subclass supplies its display text, stored byte code, sequence and a numeric
        /// ErrorType node. These must stay consistent with the lookup methods below.
        /// </summary>
        public abstract string ErrorString { get; }
		public abstract byte ErrorValue { get; }
		public abstract int Sequence { get; }
		public abstract FormulaCalcNodeDouble ErrorType { get; }


		/// <summary>
		/// Decodes a stored byte code. Only the seven classic codes are recognised and any other
		/// byte returns null. A later kind written out as ValValue therefore comes back as
		/// ValueInstance.
		/// </summary>
		internal static FormulaNodeError GetInstance(byte value) {
			switch (value) {
				case DivValue:	return DivInstance;
				case NAValue:	return NAInstance;
				case NameValue:	return NameInstance;
				case NullValue: return NullInstance;
				case NumValue:	return NumInstance;
				case RefValue:	return RefInstance;
				case ValValue:	return ValueInstance;
				default: return null;
			};
		}
		
		/// <summary>
		/// Same mapping as GetBySequence, limited to the classic kinds. Negative sequences and
		/// sequences of 7 or more return null.
		/// </summary>
		internal static FormulaNodeError GetClassicBySequence(int sequence) {
			switch (sequence) {
				case SequenceDiv:	return DivInstance;
				case SequenceNA:	return NAInstance;
				case SequenceName: return NameInstance;
				case SequenceNull: return NullInstance;
				case SequenceNum: return NumInstance;
				case SequenceRef: return RefInstance;
				case SequenceVal: return ValueInstance;
				default: return null;
			}
		}
		/// <summary>
		/// Inverse of the Sequence property for all fifteen kinds. For example, 12 returns
		/// UnknownInstance, and anything outside 0 to 14 returns null.
		/// </summary>
		internal static FormulaNodeError GetBySequence(int sequence) {
			switch (sequence) {
				case SequenceDiv:	return DivInstance;
				case SequenceNA:	return NAInstance;
				case SequenceName: return NameInstance;
				case SequenceNull: return NullInstance;
				case SequenceNum: return NumInstance;
				case SequenceRef: return RefInstance;
				case SequenceVal: return ValueInstance;
				case SequenceSpill: return SpillInstance;
				case SequenceCalc: return CalcInstance;
				case SequenceGetData: return GetDataInstance;
				case SequenceConnect: return ConnectInstance;
				case SequenceBlocked: return BlockedInstance;
				case SequenceField: return FieldInstance;
                case SequencePython: return PythonInstance;
                case SequenceUnknown: return UnknownInstance;
				default: return null;
			}
		}
		/// <summary>
		/// Only five ErrorCellValueType members are mapped, and Busy becomes the blocked kind.
		/// Every other value, including the classic ones, falls through to UnknownInstance rather
		/// than null.
		/// </summary>
		internal static FormulaNodeError GetInstance(ErrorCellValueType rt) {
			switch (rt) {
				case ErrorCellValueType.Spill: return SpillInstance;
				case ErrorCellValueType.Calc: return CalcInstance;
				case ErrorCellValueType.Connect: return ConnectInstance;
				case ErrorCellValueType.Busy: return BlockedInstance;
				case ErrorCellValueType.Field: return FieldInstance;
				default: return UnknownInstance;
			}
		}

		/// <summary>
		/// Recognises the seven classic error texts in str from index for size characters, with
		/// letters matched case-insensitively. It dispatches on length first, so each candidate
		/// needs only a few character compares. Nothing here checks bounds, so the caller must keep
		/// the range inside the array. Later kinds' texts return null.
		/// </summary>
		internal static FormulaNodeError GetInstance(char[] str, int index, int size) {
			switch (size) {
				case 4:
					// OR-ing with 32 turns an ASCII capital into its lower-case letter, so 'N' and
					// 'n' both match, while '#', '/', '!', '?' and '0' are compared exactly.
					// Example: "#n/A" gives NAInstance.
					if (str[index] == '#' && str[2 + index] == '/' && (str[1 + index] | 32) == 'n' && (str[3 + index] | 32) == 'a') {
						return NAInstance;
					}
					return null;
				case 5:
					if (str[index] != '#' || str[size - 1 + index] != '!') {
						return null;
					}
					// #NUM! and #REF! share length 5, so the second character decides which
					// letters to test.
					switch (str[1 + index] | 32) {
						case 'n':
							if ((str[2 + index] | 32) == 'u' && (str[3 + index] | 32) == 'm') {
								return NumInstance;
							}
							return null;
						case 'r':
							if ((str[2 + index] | 32) == 'e' && (str[3 + index] | 32) == 'f') {
								return RefInstance;
							}
							return null;
						default:
							return null;
					}
				case 6:
					if (str[0 + index] != '#') {
						return null;
					}
					// #NAME? and #NULL! share length 6, and their last character tells them apart.
					if (str[5 + index] == '?') {
						if ((str[1 + index] | 32) == 'n' && (str[2 + index] | 32) == 'a' && (str[3 + index] | 32) == 'm' && (str[4 + index] | 32) == 'e') {
							return NameInstance;
						}
						return null;
					}
					if (str[5 + index] != '!' || (str[1 + index] | 32) != 'n' || (str[2 + index] | 32) != 'u' || (str[3 + index] | 32) != 'l' || (str[4 + index] | 32) != 'l') {
						return null;
					}
					return NullInstance;
				case 7:
					if (str[0 + index] != '#' || str[6 + index] != '!') {
						return null;
					}
					// #DIV/0! and #VALUE! share length 7, and a '0' in the sixth position can only
					// belong to the division error. For "#SPILL!" that position holds 'L', the
					// #VALUE! test fails and the result is null.
					if (str[5 + index] == '0') {
						if (str[4 + index] == '/' && (str[1 + index] | 32) == 'd' && (str[2 + index] | 32) == 'i' && (str[3 + index] | 32) == 'v') {
							return DivInstance;
						}
						return null;
					}
					if ((str[1 + index] | 32) == 'v' && (str[2 + index] | 32) == 'a' && (str[3 + index] | 32) == 'l' && (str[4 + index] | 32) == 'u' && (str[5 + index] | 32) == 'e') {
						return ValueInstance;
					}
					return null;
				// Empty text, and every length other than 4 to 7, never matches.
				case 0:
					return null;
				default:
					return null;
			}
		}
		/// <summary>
		/// Same recognition as the char[] overload, applied to a whole string. str must not be
		/// null, since its Length is read first.
		/// </summary>
		internal static FormulaNodeError GetInstance(string str) {
			switch (str.Length) {
				case 4:
					if (str[0] == '#' && str[2] == '/' && (str[1] | 32) == 'n' && (str[3] | 32) == 'a') {
						return NAInstance;
					}
					return null;
				case 5:
					if (str[0] != '#' || str[str.Length - 1] != '!') {
						return null;
					}
					switch (str[1] | 32) {
						case 'n':
							if ((str[2] | 32) == 'u' && (str[3] | 32) == 'm') {
								return NumInstance;
							}
							return null;
						case 'r':
							if ((str[2] | 32) == 'e' && (str[3] | 32) == 'f') {
								return RefInstance;
							}
							return null;
						default:
							return null;
					}
				case 6:
					if (str[0] != '#') {
						return null;
					}
					if (str[5] == '?') {
						if ((str[1] | 32) == 'n' && (str[2] | 32) == 'a' && (str[3] | 32) == 'm' && (str[4] | 32) == 'e') {
							return NameInstance;
						}
						return null;
					}
					if (str[5] != '!' || (str[1] | 32) != 'n' || (str[2] | 32) != 'u' || (str[3] | 32) != 'l' || (str[4] | 32) != 'l') {
						return null;
					}
					return NullInstance;
				case 7:
					if (str[0] != '#' || str[6] != '!') {
						return null;
					}
					if (str[5] == '0') {
						if (str[4] == '/' && (str[1] | 32) == 'd' && (str[2] | 32) == 'i' && (str[3] | 32) == 'v') {
							return DivInstance;
						}
						return null;
					}
					if ((str[1] | 32) == 'v' && (str[2] | 32) == 'a' && (str[3] | 32) == 'l' && (str[4] | 32) == 'u' && (str[5] | 32) == 'e') {
						return ValueInstance;
					}
					return null;
				case 0:
					return null;
				default:
					return null;
			}
		}
		/// <summary>
		/// Returns the text for a classic byte code without going through an instance, and null for
		/// any other byte. These texts must match each subclass's ErrorString.
		/// </summary>
		internal static string GetErrorString(byte value) {
			switch (value) {
				case DivValue:	return "#DIV/0!";
				case NAValue:	return "#N/A";
				case NameValue:	return "#NAME?";
				case NullValue: return "#NULL!";
				case NumValue:	return "#NUM!";
				case RefValue:	return "#REF!";
				case ValValue:	return "#VALUE!";
				default: return null;
			};
		}
		public override string ToString () {
			return ErrorString;
		}
		/// <summary>
		/// Token byte for an error operand. ToBinary writes the same literal, so the two must
		/// change together.
		/// </summary>
		public override byte TokenId {
			get { return 28; }
		}
		/// <summary>
		/// Errors behave as values, except the #REF! subclass, which overrides this to Reference.
		/// </summary>
		public override RefMode RetMode {
			get { return RefMode.Value; }
		}
		public override FormulaNodeType NodeType {
			get { return FormulaNodeType.Error; }
		}
		public override bool IsErrorNode {
			get { return true; }
		}
		/// <summary>
		/// Returns the stored byte code as the node's value, so the later kinds expose the #VALUE!
		/// code here too.
		/// </summary>
		public override object NodeValue {
			get { return PalConvertUtil.ToByte(ErrorValue); }
		}
		/// <summary>
		/// Custom functions receive the error as its display text, not as a node.
		/// </summary>
		public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo) {
			return ErrorString;
		}
		public override IFormulaTreeNode ToFormulaTreeNode (FormulaBaseRelInfo relInfo) {
			return this;
		}
		
		/// <summary>
		/// An error has no numeric or boolean form, so callers get null and must handle it.
		/// </summary>
		public override FormulaCalcNodeDouble ToDoubleValue (FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type) {
			return null;
		}
		public override FormulaNodeBoolean ToBooleanValue (FormulaCalcRelInfo relInfo) {
			return null;
		}
		/// <summary>
		/// Two error nodes are equal only when they are the same shared object, so #N/A never
		/// equals #DIV/0!.
		/// </summary>
		public override bool EqualsValue (IFormulaCalcNode another) {
			return another == this;
		}
		public override void ToString (System.Text.StringBuilder sb, FormulaBuildRelInfo relInfo) {
			// When build info is present, the text is passed through relInfo.ErrorToString;
			// otherwise the plain ErrorString is appended.
			sb.Append( relInfo==null? ErrorString : relInfo.ErrorToString(ErrorString));
		}
		public override string ToString (FormulaBuildRelInfo relInfo) {
		   return relInfo == null ? ErrorString : relInfo.ErrorToString(ErrorString);
		}
		/// <summary>
		/// Any two error nodes tie at 0 whatever their kinds. Against any other node the result is
		/// 4 minus that node's NodeType value, so the sign depends on where that type sits relative
		/// to 4. A null argument throws when IsErrorNode is read, and an argument that is not an
		/// IFormulaCalcNode throws on the cast.
		/// </summary>
		public override int CompareTo(object another) {
			if (another==this) {
				return 0;
			}
			IFormulaCalcNode anotherC = (IFormulaCalcNode) another;
			if (anotherC.IsErrorNode) {
				return 0;
			}
			return 4 - (int) anotherC.NodeType;
		}
		public bool IsOperatorTwo {
			get {
				return false;
			}
		}
		/// <summary>
		/// An error operand is a finished leaf: closed, not binary and without children.
		/// </summary>
		public bool IsClosed {
			get { return true; }
		}
		
		public bool IsBinary {
			get { return false; }
		}
		public IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo) {
			return this;
		}
		/// <summary>
		/// Reports a parse error through relInfo and rejects the child, so relInfo must not be null
		/// here.
		/// </summary>
		public bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo) {
			relInfo.OnFormulaError("ERROR operand should not have child.");
			return false;
		}		
		/// <summary>
		/// Only parser visitors are handed this node. Any other visitor gets the node back
		/// unchanged, and as a leaf it has no children to walk.
		/// </summary>
		public IFormulaTreeNode Process(FormulaTreeNodeHandler visitor) {
			switch (visitor.HandlerType) {
				case FormulaTreeVisitorType.Parser: {
					return visitor.Process(this);
				}
				default: return this;
			}
		}
		public void ProcessChildren(FormulaTreeNodeHandler visitor) {
		}
		
		public IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo) {
			return this;
		}
		/// <summary>
		/// Counts two bytes, the token byte and the error code, which is exactly what ToBinary
		/// writes. ToBinary does not check Buffer's length, so the space counted here must already
		/// be available.
		/// </summary>
		public virtual IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
			buffer.DataSize += 2;
			return this;
		}
		public virtual IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer) {
			// The second byte is ErrorValue, so every later kind is written with the #VALUE! code.
			buffer.Buffer[buffer.DataSize++] = 28;
			buffer.Buffer[buffer.DataSize++] = ErrorValue;
			return this;
		}

		
		public virtual int AttrSpaceValue {
			get { return 0; }
		}
		/// <summary>
		/// A zero spacing keeps the shared instance. Otherwise a new wrapper node records the kind
		/// by its Sequence together with the spacing value.
		/// </summary>
		public virtual IFormulaTreeNode CombineAttrSpace(int attrSpaceValue) {
			if (attrSpaceValue == 0) {
				return this;
			}
			return new FormulaTreeNodeErrorWithSpaces(Sequence, attrSpaceValue);
		}
		public virtual IFormulaTreeNode RemoveAttrSpace() {
			return this;
		}
		/// <summary>
		/// Both overloads append the plain ErrorString and ignore any parse info.
		/// </summary>
		public virtual void ToString(char[] cs, FormulaParseRelInfo relInfo, System.Text.StringBuilder res) {
			res.Append(ErrorString);
		}
		public virtual void ToString(System.Text.StringBuilder res) {
			res.Append(ErrorString);
		}
		
		/// <summary>
		/// Each classic kind returns a shared string constant from ToStringValue and creates a new
		/// ErrorType node on every read.
		/// </summary>
		class FormulaNodeErrorDiv : FormulaNodeError {
			public override string ErrorString {
				get { return "#DIV/0!"; }
			}
			public override byte ErrorValue {
				get { return DivValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(2); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_DIV;
			}
			public override int Sequence {
				get { return SequenceDiv; }
			}
		}
		class FormulaNodeErrorNA : FormulaNodeError {
			public override string ErrorString {
				get { return "#N/A"; }
			}
			public override byte ErrorValue {
				get { return NAValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(7); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_NA;
			}
			public override int Sequence {
				get { return SequenceNA; }
			}
		}
		class FormulaNodeErrorName : FormulaNodeError {
			public override string ErrorString {
				get { return "#NAME?"; }
			}
			public override byte ErrorValue {
				get { return NameValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(5); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_NAME;
			}
			public override int Sequence {
				get { return SequenceName; }
			}
		}
		class FormulaNodeErrorNull : FormulaNodeError {
			public override string ErrorString {
				get { return "#NULL!"; }
			}
			public override byte ErrorValue {
				get { return NullValue; }
			}
			/// <summary>
			/// #NULL! returns the shared VALUENODE_ONE node instead of creating a new one.
			/// </summary>
			public override FormulaCalcNodeDouble ErrorType {
				get { return FormulaCalcNodeDouble.VALUENODE_ONE; }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_NULL;
			}
			public override int Sequence {
				get { return SequenceNull; }
			}
		}
		class FormulaNodeErrorNum : FormulaNodeError {
			public override string ErrorString {
				get { return "#NUM!"; }
			}
			public override byte ErrorValue {
				get { return NumValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(6); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_NUMBER;
			}
			public override int Sequence {
				get { return SequenceNum; }
			}
		}
		class FormulaNodeErrorRef : FormulaNodeError {
			public override RefMode RetMode {
				get { return RefMode.Reference; }
			}
			public override string ErrorString {
				get { return "#REF!"; }
			}
			public override byte ErrorValue {
				get { return RefValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(4); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_REF;
			}
			public override int Sequence {
				get { return SequenceRef; }
			}
		}
		class FormulaNodeErrorValue : FormulaNodeError {
			public override string ErrorString {
				get { return "#VALUE!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(3); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return FormulaCalcNodeString.VALUENODE_VALUE;
			}
			public override int Sequence {
				get { return SequenceVal; }
			}
		}
		/// <summary>
		/// From here to the end, every kind reuses ValValue as its byte code and builds a new
		/// string node from its text on each ToStringValue call. Only text, Sequence and ErrorType
		/// tell these kinds apart.
		/// </summary>
		class FormulaNodeErrorSpill : FormulaNodeError {
			public override string ErrorString {
				get { return "#SPILL!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(9); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#SPILL!");
			}
			public override int Sequence {
				get { return SequenceSpill; }
			}
		}
		class FormulaNodeErrorCalc : FormulaNodeError {
			public override string ErrorString {
				get { return "#CALC!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(14); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#CALC!");
			}
			public override int Sequence {
				get { return SequenceCalc; }
			}
		}
		class FormulaNodeErrorGetData : FormulaNodeError {
			public override string ErrorString {
				get { return "#GETTING_DATA"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(8); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#GETTING_DATA");
			}
			public override int Sequence {
				get { return SequenceGetData; }
			}
		}
		class FormulaNodeErrorConnect : FormulaNodeError {
			public override string ErrorString {
				get { return "#CONNECT!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(10); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#CONNECT!");
			}
			public override int Sequence {
				get { return SequenceConnect; }
			}
		}
		class FormulaNodeErrorBlocked : FormulaNodeError {
			public override string ErrorString {
				get { return "#BLOCKED!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(11); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#BLOCKED!");
			}
			public override int Sequence {
				get { return SequenceBlocked; }
			}
		}
		class FormulaNodeErrorUnknown : FormulaNodeError {
			public override string ErrorString {
				get { return "#UNKNOWN!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(12); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#UNKNOWN!");
			}
			public override int Sequence {
				get { return SequenceUnknown; }
			}
		}
		class FormulaNodeErrorField : FormulaNodeError {
			public override string ErrorString {
				get { return "#FIELD!"; }
			}
			public override byte ErrorValue {
				get { return ValValue; }
			}
			public override FormulaCalcNodeDouble ErrorType {
				get { return new FormulaCalcNodeDouble(13); }
			}
			public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo) {
				return new FormulaCalcNodeString("#FIELD!");
			}
			public override int Sequence {
				get { return SequenceField; }
			}
		}
        /// <summary>
        /// Holds the last sequence, 14, which is the one SequenceCount counts last. Like the other
        /// later kinds, its byte code is still ValValue.
        /// </summary>
        class FormulaNodeErrorPython : FormulaNodeError
        {
            public override string ErrorString
            {
                get { return "#PYTHON!"; }
            }
            public override byte ErrorValue
            {
                get { return ValValue; }
            }
            public override FormulaCalcNodeDouble ErrorType
            {
                get { return new FormulaCalcNodeDouble(19); }
            }
            public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
            {
                return new FormulaCalcNodeString("#PYTHON!");
            }
            public override int Sequence
            {
                get { return SequencePython; }
            }
        }
    }
}
