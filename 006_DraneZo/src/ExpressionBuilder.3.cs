using System;
using System.Linq;

/// <summary>
/// Accumulates clauses in Buffer; BuildDescriptor frames them with fixed leading and trailing
/// clauses. Script reaches members by numeric id.
/// </summary>
internal sealed class ExpressionBuilder : FileHelperBase
{
	public string Buffer;
	
	public ExpressionBuilder()
	{
		ClearBuffer(this);
	}

	protected static void ClearBuffer(ExpressionBuilder builder)
	{
		builder.Buffer = string.Empty;
	}
	
	public void AppendName(string text)
	{
		Buffer = Converter3.Concat(Buffer, FormatClause(text, StringTable2.GetString2(2121004451)));
	}

	public void AppendValue(string text)
	{
		Buffer = Converter3.Concat(Buffer, FormatClause(text, StringTable2.GetString2(2121004499)));
	}
	
	public void AppendNull()
	{
		Buffer = Converter3.Concat(Buffer, FormatClause(StringTable2.GetString2(2121004051), StringTable2.GetString2(2121004039)));
	}
	
	public void AppendEmpty()
	{
		Buffer = Converter3.Concat(Buffer, FormatClause(StringTable2.GetString2(2121004218), StringTable2.GetString2(2121004205)));
	}
	
	/// <summary>
	/// The integer is placed between a fixed prefix and suffix, and the result is wrapped as a
	/// clause.
	/// </summary>
	public void AppendIndex(int angle)
	{
		Buffer = Converter3.Concat(Buffer, FormatClause(Converter3.Concat(Converter3.Concat(StringTable2.GetString2(2121004255), Converter3.ToStr(angle)), StringTable2.GetString2(2122278131)), StringTable2.GetString2(2121004850)));
	}
	
	public void AppendOffset(int angle)
	{
		Buffer = Converter3.Concat(Buffer, FormatClause(Converter3.Concat(Converter3.Concat(StringTable2.GetString2(2121004898), Converter3.ToStr(angle)), StringTable2.GetString2(2122278131)), StringTable2.GetString2(2121004885)));
	}
	
	/// <summary>
	/// The font name appears twice, and this text is appended without going through FormatClause.
	/// </summary>
	public void AppendQuoted(string fontName)
	{
		Buffer = Converter3.Concat(Buffer, Converter3.Concat(Converter3.Concat(Converter3.Concat(Converter3.Concat(StringTable2.GetString2(2121004933), fontName), StringTable2.GetString2(2121005024)), fontName), StringTable2.GetString2(2121038281)));
	}
	
	/// <summary>
	/// Layout is fixed text, f, fixed text, o, fixed text. Both arguments are inserted exactly as
	/// given.
	/// </summary>
	public string FormatClause(string f, string o)
	{
		string result = Converter3.Concat(Converter3.Concat(StringTable2.GetString2(2121005020), f), StringTable2.GetString2(2121004599));
		string value = Converter3.Concat(Converter3.Concat(result, o), StringTable2.GetString2(2121038281));
		return value;
	}
	
	/// <summary>
	/// Layout is a fixed opening, then middle, then two fixed clauses, then a fixed closing.
	/// </summary>
	public string WrapBody(string middle)
	{
		string result = Converter3.Concat(Converter3.Concat(Converter3.Concat(StringTable2.GetString2(2121004589), StringTable2.GetString2(2121004653)), StringTable2.GetString2(2121004672)), StringTable2.GetString2(2121001257));
		string text = Converter3.Concat(result, middle);
		string value = Converter3.Concat(text, FormatClause(StringTable2.GetString2(2122298746), StringTable2.GetString2(2122298707)));
		string result2 = Converter3.Concat(Converter3.Concat(value, FormatClause(StringTable2.GetString2(2122299210), StringTable2.GetString2(2122299298))), StringTable2.GetString2(2121001320));
		return result2;
	}
	
	/// <summary>
	/// Kinds 1 and 2 share one layout and kind 5 uses a longer one; Buffer always follows the first
	/// clause. Any other kind throws an argument exception.
	/// </summary>
	public string BuildDescriptor(ComparisonOptions options)
	{
		switch (options.Kind)
		{
		case 1:
		case 2:
		{
			// A reference comparison, so an equal but distinct options object gets the second
			// operator.
			string o = ((object)options == (object)ComparisonOptions.Strict) ? StringTable2.GetString2(2121001303) : StringTable2.GetString2(2121001362);
			return WrapBody(Converter3.Concat(Converter3.Concat(Converter3.Concat(Converter3.Concat(FormatClause(StringTable2.GetString2(2121001411), o), Buffer), FormatClause(StringTable2.GetString2(2121001018), StringTable2.GetString2(2121450786))), FormatClause(StringTable2.GetString2(2121000981), StringTable2.GetString2(2121000970))), FormatClause(StringTable2.GetString2(2121001143), StringTable2.GetString2(2121001107))));
		}
		case 5:
			return WrapBody(Converter3.Concat(Converter3.Concat(Converter3.Concat(Converter3.Concat(Converter3.Concat(Converter3.Concat(Converter3.Concat(FormatClause(StringTable2.GetString2(2122286712), StringTable2.GetString2(2122286673)), Buffer), FormatClause(StringTable2.GetString2(2122299539), StringTable2.GetString2(2122299533))), FormatClause(StringTable2.GetString2(2122299681), StringTable2.GetString2(2122299672))), FormatClause(StringTable2.GetString2(2122300816), StringTable2.GetString2(2122300809))), FormatClause(StringTable2.GetString2(2122298135), StringTable2.GetString2(2122298227))), FormatClause(StringTable2.GetString2(2122299878), StringTable2.GetString2(2122299840))), FormatClause(StringTable2.GetString2(2121001159), StringTable2.GetString2(2121450786))));
		default:
			throw ExceptionFactory2.Argument(Converter3.Concat(ObjectUnwrap.ToDisplayString(options), StringTable2.GetString2(2121804370)));
		}
	}
	
	public override object SetMember(string isFrom, int nAttr, object value, bool search)
	{
		switch (nAttr)
		{
		// Replaces every clause accumulated so far.
		case 675245308:
			Buffer = Converter3.ToStr(value);
			return value;
		}
		return base.SetMember(isFrom, nAttr, value, search);
	}
	
	public override object GetMember(string isFrom, int nAttr, bool bd, bool bv, bool errOut)
	{
		switch (nAttr)
		{
		case 37739199:
			// Returns method descriptors whose ids are the same ones InvokeMember dispatches on.
			return new MemberInfo2(this, StringTable2.GetString2(2121001737), 37739199);
		case 589990625:
			return new MemberInfo2(this, StringTable2.GetString2(2121032818), 589990625);
		case 867988380:
			return new MemberInfo2(this, StringTable2.GetString2(2121001811), 867988380);
		case 891567758:
			return new MemberInfo2(this, StringTable2.GetString2(2121001827), 891567758);
		case 1028220678:
			return new MemberInfo2(this, StringTable2.GetString2(2121001881), 1028220678);
		case 1327801767:
			return new MemberInfo2(this, StringTable2.GetString2(2121001795), 1327801767);
		case 1668441917:
			return new MemberInfo2(this, StringTable2.GetString2(2121001896), 1668441917);
		case 1864099074:
			return new MemberInfo2(this, StringTable2.GetString2(2121001751), 1864099074);
		case 1955600466:
			return new MemberInfo2(this, StringTable2.GetString2(2121001909), 1955600466);
		case 2026787564:
			return new MemberInfo2(this, StringTable2.GetString2(2121001764), 2026787564);
		case 675245308:
			return Buffer;
		}
		
		return base.GetMember(isFrom, nAttr, bd, bv, errOut);
	}

	/// <summary>
	/// Append methods return null to script; WrapBody, FormatClause and BuildDescriptor return
	/// strings and leave Buffer unchanged.
	/// </summary>
	public override object InvokeMember(string methodName, int nAttr, object[] argShObj)
	{
		switch (nAttr)
		{
		case 2026787564:
			return WrapBody(Converter3.ToStr(argShObj[0]));
		case 1864099074:
			return FormatClause(Converter3.ToStr(argShObj[0]), Converter3.ToStr(argShObj[1]));
		case 1668441917:
			AppendValue(Converter3.ToStr(argShObj[0]));
			break;
		case 1327801767:
			AppendEmpty();
			break;
		case 1955600466:
			AppendNull();
			break;
		case 891567758:
			AppendOffset(Converter3.ToInt(argShObj[0]));
			break;
		case 867988380:
			AppendIndex(Converter3.ToInt(argShObj[0]));
			break;
		case 37739199:
			AppendQuoted(Converter3.ToStr(argShObj[0]));
			break;
		case 1028220678:
			AppendName(Converter3.ToStr(argShObj[0]));
			break;
		case 589990625:
			return BuildDescriptor((ComparisonOptions)argShObj[0]);
		default:
			return base.InvokeMember(methodName, nAttr, argShObj);
		}
		return null;
	}

	public override void CollectPropertyNames(ArgumentList<string> psl)
	{
		// Only Buffer's name is listed; the method ids are not.
		psl.Add(StringTable2.GetString2(2121001869));
		base.CollectPropertyNames(psl);
	}
}
