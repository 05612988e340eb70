/*
 * Carries one error's name, detail, category and source as mutable strings. The constructors fill
 * different subsets and leave the rest at their initial values. GetDescription turns a value into
 * the text of its DescriptionAttribute, and Create uses that text as the detail of a new record.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
internal class ErrorRecord
{
    private string name;
    private string detail;
    /// <summary>
    /// Field initializers run before any constructor body, so only the four-argument constructor
    /// replaces this default and the one for source.
    /// </summary>
    private string category = saa.eoxh().eoxe();
    private string source = StringTable2.ezih(936643015);
    internal ErrorRecord(string name, string detail)
    {
        this.name = name;
        this.detail = detail;
    }
    internal ErrorRecord(string source, string name, string detail, string category)
    {
        this.source = source;
        this.name = name;
        this.detail = detail;
        this.category = category;
    }
    internal ErrorRecord(string name)
    {
        this.name = name;
    }
    internal ErrorRecord(string name, INamed named)
    {
        this.name = name;

        // A null named leaves detail null.
        if (named != null)
        {
            detail = named.GetName();
        }
    }
    public virtual string GetCategory()
    {
        return category;
    }
    public virtual void SetCategory(string value)
    {
        category = value;
    }
    public string GetName()
    {
        return name;
    }
    public void SetName(string value)
    {
        name = value;
    }
    public virtual string GetSource()
    {
        return source;
    }
    public virtual void SetSource(string value)
    {
        source = value;
    }
    public string GetDetail()
    {
        return detail;
    }
    public void SetDetail(string value)
    {
        detail = value;
    }
	internal static string GetDescription<T> (T value)
	{
		// The value's ToString must name a field of its own type, as an enum member's does, for
		// this lookup to find the attributes.
		FieldInfo fileInfo = value.GetType ().GetField (value.ToString ());
		DescriptionAttribute[] arrayDescriptions = (DescriptionAttribute[])fileInfo.GetCustomAttributes (typeof(DescriptionAttribute),
			false);
		var desc = arrayDescriptions.Length > 0 ? arrayDescriptions[0].Description : value.ToString ();
		// A description equal to this table string maps to null, so a record built from that value
		// has no detail.
		return desc == StringTable2.ezih(936696122) ? null : desc;
	}

	internal static ErrorRecord Create<T> (string name, T value)
	{
		return new ErrorRecord (name, GetDescription<T> (value));
	}

    
}
