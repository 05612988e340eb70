/*
 * Exposes a PDF document's form to a scripting engine through a host and a set of binders, each
 * matching a member name against StringTable entries inside Evaluate. FormScriptHost holds the
 * document and, optionally, a ScriptContext. It formats the context's value as a number or
 * percentage, sums or multiplies the values of named fields, and finds, creates or deletes fields.
 * FieldScriptObject works on a Field target: it formats numbers and dates, reads and writes
 * values, and sets font size, alignment, read-only state, visibility flags and color.
 * ActionScriptObject reads and writes the context's value through fnio and fnip. The two
 * ObjectHandler bindings publish one shared ColorValues or IndexedValues instance under a
 * StringTable name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
	public sealed partial class JavascriptAction : PdfAction {

		private sealed partial class FormScriptHost : ScriptHostBase {

			/// <summary>
			/// Only the document is stored, so action stays null. The members that read
			/// this.action.fniq() need the second constructor.
			/// </summary>
			public FormScriptHost(Document document) {
				this.document = document;
			}

			/// <summary>
			/// Runs the document constructor first, then keeps the context that the number and
			/// percent members read from and that the action member returns.
			/// </summary>
			public FormScriptHost(Document document, JavascriptAction.ScriptContext action)
				: this(document) {
				this.action = action;
			}

			/// <summary>
			/// Declares the names this host answers: two through denv with RegistrationKind 1, the
			/// other eight through denu.
			/// </summary>
			public override void DeclareMembers() {
				denu(StringTable.zlf(-880989465));
				denu(StringTable.zlf(-880989452));
				denv(StringTable.zlf(-880989499), (RegistrationKind)1);
				denu(StringTable.zlf(-880989486));
				denu(StringTable.zlf(-880989532));
				denu(StringTable.zlf(-880989553));
				denv(StringTable.zlf(-880880655), (RegistrationKind)1);
				denu(StringTable.zlf(-880990059));
				denu(StringTable.zlf(-880989829));
				denu(StringTable.zlf(-880989888));
			}

			/// <summary>
			/// A result that is not a Field, and any exception thrown by the Form indexer, both
			/// give null, so callers need only a null check.
			/// </summary>
			private Field FindField(string name) {
				Field field = null;
				try {
					field = this.document.Form[name] as Field;
				} catch (Exception) {
				}
				return field;
			}

			/// <summary>
			/// Branches are tested in order and the first match returns. A name that matches no
			/// branch, and the delete branch, end in dhov(). Arguments are read by fixed index, so
			/// a script must pass at least as many as a branch indexes.
			/// </summary>
			protected override ScriptValue Evaluate(string name, ScriptValue target, ScriptValue[] args) {
				Field field = null;
				string fieldName;
				if (name == StringTable.zlf(-880990059)) {
					// Number formatting of the context's value: args[0] is the decimal count,
					// args[4] the symbol text and args[5] the text that decides its placement.
					int decimals = args[0].ckzx();
					args[1].ckzx();
					args[2].ckzx();
					string symbol = args[4].ToString();
					string prepend = args[5].ToString();
					string value = this.action.fniq().Value;
					if (value == null || value.Length == 0)
						value = StringTable.zlf(-881136790);
					// A comma is turned into a point so values such as "3,5" parse under the
					// invariant culture. When a point is present, commas are grouping and are
					// dropped.
					value = value.IndexOf('.') >= 0 ? value.Replace(",", string.Empty) : value.Replace(',', '.');
					string result = Math.Round(Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat), decimals).ToString(CultureInfo.InvariantCulture.NumberFormat);
					// The symbol goes in front only when prepend equals one StringTable entry; any
					// other text appends it.
					if (symbol != string.Empty) {
						if (prepend == StringTable.zlf(-881192506))
							result = symbol + result;
						else
							result += symbol;
					}
					return dhpa(result);
				}
				else if (name == StringTable.zlf(-880989829)) {
					// Percent formatting: every comma becomes a point, the value is multiplied by
					// 100 and rounded to decimals places. Example: "0,125" with decimals 1 gives
					// 0.125, then 12.5.
					int decimals = args[0].ckzx();
					args[1].ckzx();
					string value = this.action.fniq().Value;
					if (value == null || value.Length == 0)
						value = StringTable.zlf(-881136790);
					value = value.Replace(',', '.');
					double number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
					number *= 100d;
					// The format string is built from two StringTable pieces around the decimal
					// count.
					string format = StringTable.zlf(-880989803) + decimals + StringTable.zlf(-880989586);
					return dhpa(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
				}
				else if (name == StringTable.zlf(-880989553)) {
					// This member returns an empty string whatever arguments it gets.
					return dhpa(string.Empty);
				}
				else if (name == StringTable.zlf(-880989532)) {
					// args[0] picks the operation. args[1] supplies both the count, through ckzx,
					// and each field name, through aywg(dhpc(index)).
					string operation = args[0].ToString();
					int count = args[1].ckzx();
					double total = 0d;
					// The product starts at 1 so the first factor is kept. Every other operation
					// starts at 0, so an unknown operation with found values returns 0.
					if (operation == StringTable.zlf(-880989324))
						total = 1;
					bool noValues = true;
					int index;
					for (index = 0; index < count; index++) {
						// Names that FindField cannot resolve, and fields whose fnib text is null,
						// are skipped and leave noValues set.
						fieldName = args[1].aywg(dhpc(index)).ToString();
						field = this.FindField(fieldName);
						if (field != null) {
							string fieldValue = JavascriptAction.fnib(field);
							if (fieldValue != null) {
								fieldValue = fieldValue.Replace(',', '.');
								noValues = false;
								double number;
								// A decimal point and a leading sign are allowed, with no
								// grouping. An unparsable value still clears noValues but is
								// skipped in the total.
								if (double.TryParse(fieldValue, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number)) {
									if (operation == StringTable.zlf(-880989362))
										total += number;
									else if (operation == StringTable.zlf(-880989324))
										total *= number;
								}
							}
						}
					}
					// When no listed field gave text, the result is dhpb(null) rather than a zero
					// total. Example: fields holding "2" and "3,5" under the product operation
					// give 1 × 2 × 3.5 = 7.
					if (noValues)
						return dhpb(null);
					return dhpc(total);
				}
				else if (name == StringTable.zlf(-880989452)) {
					// The found field is wrapped with its runtime type, so the matching binder
					// handles later calls on it.
					fieldName = args[0].ToString();
					field = this.FindField(fieldName);
					if (field == null)
						return dhpb(null);
					return dhoz(field, field.GetType());
				}
				else if (name == StringTable.zlf(-880989465)) {
					// args[2] is a zero-based page index. Up to four coordinates are copied from
					// args[3], and any not supplied stay 0.
					string partialName = args[0].ToString();
					string fieldType = args[1].ToString();
					int pageIndex = args[2].ckzx();
					double[] coordinates = new double[4];
					var position = 0;
					for (int i = 0; i < args[3].adnk() && position < coordinates.Length; i++)
						coordinates[position++] = args[3].aywg(dhpc(i)).adnk();
					// Out-of-range pages return before anything is created. Pages and Form.Add are
					// both given pageIndex + 1, so index 0 addresses Pages[1].
					if (pageIndex < 0 || pageIndex >= this.document.Pages.Count)
						return dhov();
					Page page = this.document.Pages[pageIndex + 1];
					Rectangle rect = new Rectangle(coordinates[0], coordinates[1], coordinates[2], coordinates[3]);
					// A type text that matches none of the six entries leaves field null, so
					// nothing is added and dhov() is returned.
					if (fieldType == StringTable.zlf(-881072173))
						field = new TextBoxField(page, rect);
					else if (fieldType == StringTable.zlf(-880902829))
						field = new ButtonField(page, rect);
					else if (fieldType == StringTable.zlf(-881064059))
						field = new ComboBoxField(page, rect);
					else if (fieldType == StringTable.zlf(-880989352))
						field = new ListBoxField(page, rect);
					else if (fieldType == StringTable.zlf(-881064013))
						field = new RadioButtonField(page, rect);
					else if (fieldType == StringTable.zlf(-880989354))
						field = new SignatureField(page, rect);
					if (field != null) {
						// The partial name is set before the field is added to the form.
						field.PartialName = partialName;
						this.document.Form.Add(field, pageIndex + 1);
						return dhoz(field, field.GetType());
					}
					return dhov();
				}
				else if (name == StringTable.zlf(-880989549)) {
					return dhpc(this.document.Pages.Count);
				}
				else if (name == StringTable.zlf(-880989340)) {
					// With the document-only constructor there is no action, so the result is
					// dhpb(null).
					if (this.action == null)
						return dhpb(null);
					return dhoz(this.action, this.action.GetType());
				}
				else if (name == StringTable.zlf(-880989486)) {
					fieldName = args[0].ToString();
					// The field is deleted only when fpqd finds it; a missing name changes
					// nothing.
					Field existing = this.document.Form.fpqd(fieldName);
					if (existing != null) {
						this.document.Form.Delete(existing);
					}
				}
				return dhov();
			}
		}

		private sealed partial class IndexedValuesProxy : InvokeBinderBase {

			/// <summary>
			/// Caches the type that ScriptType reports for every instance.
			/// </summary>
			static IndexedValuesProxy() {
				valuesType = typeof(JavascriptAction.IndexedValues);
			}

			public IndexedValuesProxy() {
			}

			/// <summary>
			/// Registers four names, all with RegistrationKind 1.
			/// </summary>
			public override void RegisterNames() {
				crpy(StringTable.zlf(-881309441), (RegistrationKind)1);
				crpy(StringTable.zlf(-881175297), (RegistrationKind)1);
				crpy(StringTable.zlf(-880990155), (RegistrationKind)1);
				crpy(StringTable.zlf(-880990205), (RegistrationKind)1);
			}

			public override Type ScriptType {
				get {
					return valuesType;
				}
			}

			/// <summary>
			/// Four StringTable names map to the fixed numbers 3, 2, 1 and 4. Any other name gives
			/// 0 rather than dhov().
			/// </summary>
			protected override ScriptValue Evaluate(string name, ScriptValue target, ScriptValue[] args) {
				if (name == StringTable.zlf(-880990178))
					return (dhpc(3d));
				if (name == StringTable.zlf(-880989983))
					return (dhpc(2d));
				if (name == StringTable.zlf(-880989968))
					return (dhpc(1d));
				if (name == StringTable.zlf(-880990014))
					return (dhpc(4d));
				return dhpc(0d);
			}
		}

		internal partial class FieldScriptObject : InvokeBinderBase {

			/// <summary>
			/// Caches typeof(Field) for ScriptType. The text box binder below inherits this class
			/// and keeps its own type.
			/// </summary>
			static FieldScriptObject() {
				fieldType = typeof(Field);
			}

			public FieldScriptObject() {
			}

			/// <summary>
			/// Registers names with kinds 3, 2 and 1, plus four names through crpx. The four crpx
			/// names are the same entries Evaluate uses for number, percent and date formatting and
			/// for the child list.
			/// </summary>
			public override void RegisterNames() {
				crpy(StringTable.zlf(-881143530), (RegistrationKind)3);
				crpy(StringTable.zlf(-880990028), (RegistrationKind)3);
				crpy(StringTable.zlf(-880990075), (RegistrationKind)2);
				crpy(StringTable.zlf(-881074458), (RegistrationKind)2);
				crpy(StringTable.zlf(-881163199), (RegistrationKind)2);
				crpx(StringTable.zlf(-880990059));
				crpx(StringTable.zlf(-880989829));
				crpx(StringTable.zlf(-880989888));
				crpx(StringTable.zlf(-880989866));
				crpy(StringTable.zlf(-880881459), (RegistrationKind)1);
				crpy(StringTable.zlf(-880989913), (RegistrationKind)3);
			}

			public override Type ScriptType {
				get {
					return fieldType;
				}
			}

			protected override ScriptValue Evaluate(string name, ScriptValue target, ScriptValue[] args) {
				// The target must wrap a Field; the cast throws InvalidCastException otherwise.
				Field field = (Field)target.zoz();
				if (name == StringTable.zlf(-880989897)) {
					// A value is returned only when fncf() has the key and its dymi() is non-null.
					// Otherwise the call falls through to dhov().
					if (field.fncf().bmfv(StringTable.zlf(-880973520)) && field.fncf()[StringTable.zlf(-880973520)].dymi() != null)
						return dhpa(field.fncf()[StringTable.zlf(-880973520)].dymi().dajo());
				}
				else if (name == StringTable.zlf(-880989866)) {
					// The array is sized from field.Count and filled in enumeration order, each
					// child wrapped with its own runtime type.
					ScriptValue[] children = new ScriptValue[field.Count];
					int index = 0;
					foreach (Field child in field) {
						children[index++] = dhoz(child, child.GetType());
					}
					return dhpf(children);
				}
				else if (name == StringTable.zlf(-880990059)) {
					// Unlike the host version, an empty value gives an empty string, and the
					// number is rounded only by the built format string. args[1] equal to 0 turns
					// on digit grouping.
					int decimals = args[0].ckzx();
					int separatorStyle = args[1].ckzx();
					args[2].ckzx();
					string symbol = args[4].ToString();
					string prepend = args[5].ToString();
					string value = JavascriptAction.fnib(field);
					if (value == null || value.Length == 0)
						return dhpa(string.Empty);
					value = value.IndexOf('.') >= 0 ? value.Replace(",", string.Empty) : value.Replace(',', '.');
					double number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
					string format = StringTable.zlf(-880989803) + decimals + StringTable.zlf(-881139957);
					string text = string.Format(CultureInfo.InvariantCulture.NumberFormat, format, number);
					// The loop walks right to left and puts the separator text S before a digit
					// whose distance to the point is a positive multiple of 3. It skips the first
					// character and any digit right after a minus sign. Example: "-1234567.89"
					// becomes "-1S234S567.89", and "-123.45" stays "-123.45".
					if (separatorStyle == 0) {
						int pointIndex = text.IndexOf('.');
						if (pointIndex == -1)
							pointIndex = text.Length;
						string grouped = string.Empty;
						for (int position = text.Length - 1; position >= 0; position--) {
							grouped = text[position] + grouped;
							int distance = pointIndex - position;
							if (distance % 3 == 0 && distance > 0 && position > 0 && text[position - 1] != '-')
								grouped = StringTable.zlf(-881146463) + grouped;
						}
						text = grouped;
					}
					if (symbol != string.Empty) {
						if (prepend == StringTable.zlf(-881192506))
							text = symbol + text;
						else
							text += symbol;
					}
					return dhpa(text);
				}
				else if (name == StringTable.zlf(-880989829)) {
					double number = 0;
					int decimals = args[0].ckzx();
					args[1].ckzx();
					// The percent member here works as in the host, but reads the field's own text
					// through fnib.
					string value = JavascriptAction.fnib(field);
					if (value == null || value.Length == 0)
						value = StringTable.zlf(-881136790);
					value = value.Replace(',', '.');
					number = Convert.ToDouble(value, CultureInfo.InvariantCulture.NumberFormat);
					number *= 100d;
					string format = StringTable.zlf(-880989803) + decimals + StringTable.zlf(-880989586);
					return dhpa(string.Format(CultureInfo.InvariantCulture, format, Math.Round(number, decimals)));
				}
				else if (name == StringTable.zlf(-880989888)) {
					string pattern = args[0].ToString();
					string text = JavascriptAction.fnib(field);
					// A missing or unmatched date text yields an empty string. The
					// first two groups are the day and month parts in input order.
					Regex dateRegex = new Regex(StringTable.zlf(-880989575));
					var dateMatch = dateRegex.Match(text ?? string.Empty);
					if (!dateMatch.Success)
						return dhpa(string.Empty);
					// An int.Parse failure cannot happen here only if the regex groups hold
					// digits. The day, month and year texts are taken in match order.
					string firstText = dateMatch.Groups[1].Value;
					string secondText = dateMatch.Groups[2].Value;
					string yearText = dateMatch.Groups[3].Value;
					int first = int.Parse(firstText);
					int second = int.Parse(secondText);
					int year = int.Parse(yearText);
					// Two-digit years pivot at 80: 79 becomes 2079, 80 becomes 1980. A four-digit
					// year is kept as it is.
					if (year < 80)
						year += 2000;
					else if (year < 100)
						year += 1900;
					// Parts are keyed by four StringTable names: the first and second numbers, the
					// year modulo 100, and the full year. Example: year 79 becomes 2079, stored as
					// 79 and 2079.
					Dictionary<string, string> parts = new Dictionary<string, string>();
					parts[StringTable.zlf(-881160245)] = string.Format(StringTable.zlf(-880989603), first);
					parts[StringTable.zlf(-880828857)] = string.Format(StringTable.zlf(-880989603), second);
					parts[StringTable.zlf(-880989656)] = string.Format(StringTable.zlf(-880989603), year % 100);
					parts[StringTable.zlf(-880989661)] = string.Format(StringTable.zlf(-880989636), year);
					// The pattern is split into three parts and two separators. A part missing
					// from the dictionary adds nothing, while separators are always copied. A
					// failed match has empty groups, so the result is "".
					Regex patternRegex = new Regex(StringTable.zlf(-880989685));
					var patternMatch = patternRegex.Match(pattern);
					string firstPart = patternMatch.Groups[1].Value;
					string firstSeparator = patternMatch.Groups[2].Value;
					string secondPart = patternMatch.Groups[3].Value;
					string secondSeparator = patternMatch.Groups[4].Value;
					string thirdPart = patternMatch.Groups[5].Value;
					text = string.Empty;
					if (parts.ContainsKey(firstPart))
						text += parts[firstPart];
					text += firstSeparator;
					if (parts.ContainsKey(secondPart))
						text += parts[secondPart];
					text += secondSeparator;
					if (parts.ContainsKey(thirdPart))
						text += parts[thirdPart];
					return dhpa(text);
				}
				else if (name == StringTable.zlf(-880989996)) {
					return dhpa(JavascriptAction.fnib(field));
				}
				else if (name == StringTable.zlf(-880990044)) {
					// When zsi() of the argument equals one StringTable entry, the value is
					// cleared to an empty string. Any other argument is stored as its text.
					if (args[0].zsi() == StringTable.zlf(-880844929))
						field.Value = string.Empty;
					else
						field.Value = args[0].ToString();
				}
				else if (name == StringTable.zlf(-880989924)) {
					return dhpc(field.DefaultAppearance.FontSize);
				}
				else if (name == StringTable.zlf(-880989727)) {
					// fncp() runs only after the new size is stored on the default appearance.
					field.DefaultAppearance.FontSize = args[0].adnk();
					field.fncp();
				}
				else if (name == StringTable.zlf(-880989710)) {
					// An alignment text that matches none of the three entries leaves the
					// alignment unchanged.
					string alignment = args[0].ToString();
					if (alignment == StringTable.zlf(-881148248))
						field.HorizontalAlignment = HorizontalAlignment.Center;
					else if (alignment == StringTable.zlf(-881163071))
						field.HorizontalAlignment = HorizontalAlignment.Left;
					else if (alignment == StringTable.zlf(-881155284))
						field.HorizontalAlignment = HorizontalAlignment.Right;
				}
				else if (name == StringTable.zlf(-880989754)) {
					field.ReadOnly = args[0].adni();
				}
				else if (name == StringTable.zlf(-880989781)) {
					// Code 1 removes Hidden and NoView and sets Print, so it makes a hidden field
					// visible again. Code 4 only clears Print.
					switch ((int)args[0].adnk()) {
						   // Codes 2 and 3 only add Hidden or NoView. A code outside 1 to 4
						   // changes no flags.
						   case 2:
							field.Flags |= AnnotationFlags.Hidden;
							break;
						   case 4:
							field.Flags &= ~AnnotationFlags.Print;
							break;
						   case 3:
							field.Flags |= AnnotationFlags.NoView;
							break;
						   case 1:
							field.Flags &= ~(AnnotationFlags.Hidden | AnnotationFlags.NoView);
							field.Flags |= AnnotationFlags.Print;
							break;
					}
				}
				else if (name == StringTable.zlf(-880989763)) {
					return dhpc(0d);
				}
				else if (name == StringTable.zlf(-880989823)) {
					// The number is narrowed through long to int without overflow checks, so
					// 4294901760 (0xFFFF0000) becomes -65536, which splits into A 255, R 255, G 0,
					// B 0. An alpha of 0, as in the Transparent constant below, also sets Hidden.
					System.Drawing.Color argb = System.Drawing.Color.FromArgb(unchecked((int)(long)args[0].adnk()));
					if (argb.A == 0)
						field.Flags |= AnnotationFlags.Hidden;
					field.Color = Color.FromArgb(argb.A, argb.R, argb.G, argb.B);
				}
				return dhov();
			}
		}


		internal sealed partial class ActionScriptObject : InvokeBinderBase {

			static ActionScriptObject() {
				actionType = typeof(JavascriptAction.ScriptContext);
			}

			public ActionScriptObject() {
			}

			public override Type ScriptType {
				get {
					return actionType;
				}
			}

			public override void RegisterNames() {
				crpy(StringTable.zlf(-881143530), (RegistrationKind)3);
			}

			protected override ScriptValue Evaluate(string name, ScriptValue target, ScriptValue[] args) {
				// The target must wrap a ScriptContext. The two names checked are the same entries
				// FieldScriptObject uses to read and write a field's value.
				JavascriptAction.ScriptContext context = (JavascriptAction.ScriptContext)target.zoz();
				if (name == StringTable.zlf(-880989996)) {
					return dhpa(context.fnio());
				}
				if (name == StringTable.zlf(-880990044)) {
					context.fnip(args[0].ToString());
				}
				return dhov();
			}
		}

		private sealed partial class ColorValuesBinding : ObjectHandler {

			/// <summary>
			/// One ColorValues instance, built by the static constructor, is shared by every
			/// binding and handed to ObjectHandler under a StringTable name.
			/// </summary>
			static ColorValuesBinding() {
				colorValue = new JavascriptAction.ColorValues();
			}

			public ColorValuesBinding()
				: base(StringTable.zlf(-881142210), (object)colorValue) {
			}
		}

		private sealed partial class IndexedValuesBinding : ObjectHandler {

			/// <summary>
			/// Publishes the shared IndexedValues under the same entry that FieldScriptObject
			/// registers with kind 2.
			/// </summary>
			static IndexedValuesBinding() {
				indexValues = new JavascriptAction.IndexedValues();
			}

			public IndexedValuesBinding()
				: base(StringTable.zlf(-881163199), (object)indexValues) {
			}
		}

		internal sealed partial class ColorScriptObject : InvokeBinderBase {

			static ColorScriptObject() {
				colorType = typeof(JavascriptAction.ColorValues);
			}

			public override Type ScriptType {
				get {
					return colorType;
				}
			}

			public override void RegisterNames() {
				crpy(StringTable.zlf(-881148293), (RegistrationKind)1);
				crpy(StringTable.zlf(-881148650), (RegistrationKind)1);
			}

			/// <summary>
			/// Returns the ARGB ints of Transparent and Red. Transparent has alpha 0, so assigning
			/// it through the field color member also sets Hidden.
			/// </summary>
			protected override ScriptValue Evaluate(string name, ScriptValue target, ScriptValue[] args) {
				if (name == StringTable.zlf(-880990127))
					return dhpc(System.Drawing.Color.Transparent.ToArgb());
				if (name == StringTable.zlf(-880990169))
					return dhpc(System.Drawing.Color.Red.ToArgb());
				return dhov();
			}
		}

		private sealed partial class TextBoxFieldScriptObject : FieldScriptObject {

			/// <summary>
			/// Inherits all registration and Evaluate behaviour from FieldScriptObject. It differs
			/// only in reporting TextBoxField as ScriptType and Field as BaseType.
			/// </summary>
			static TextBoxFieldScriptObject() {
				textBoxType = typeof(TextBoxField);
				baseFieldType = typeof(Field);
			}

			public TextBoxFieldScriptObject()
			{
				
			}

			public override Type ScriptType {
				get {
					return textBoxType;
				}
			}

			protected override Type BaseType {
				get {
					return baseFieldType;
				}
			}
		}
	}
}
