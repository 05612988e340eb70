/// <summary>
/// Abstract base for rules that read one XML attribute and can be written back as text. Subclasses
/// supply the parsing, the serialization and a fresh instance for cloning. The base keeps an
/// enabled flag, which starts as true, and an opaque tag object.
/// </summary>
internal abstract class AttributeRule
{
	protected AttributeRule()
	{
	}

	public abstract bool ParseValues(string value);

	public abstract string Serialize();

	protected abstract AttributeRule CreateInstance();

	public bool IsEnabled()
	{
		AttributeRule rule = this;
		bool result = rule.enabled;
		return result;
	}

	public void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	public object GetTag()
	{
		AttributeRule rule = this;
		object result = rule.tag;
		return result;
	}

	public void SetTag(object value)
	{
		this.tag = value;
	}

	/// <summary>
	/// Returns null when the attribute is missing or its value is empty, so callers need only one
	/// check for both cases.
	/// </summary>
	internal static string ReadAttribute(System.Xml.XmlNode node, string name)
	{
		System.Xml.XmlNode xmlNode;
		string result;
		try
		{
			System.Xml.XmlAttribute xmlAttribute = node.Attributes[name];
			xmlNode = xmlAttribute;
			if (xmlNode == null || string.IsNullOrEmpty(xmlNode.Value))
			{
				return null;
			}
			result = xmlNode.Value;
		}
		catch (System.Exception)
		{
			throw;
		}
		return result;
	}

	public void LoadAttribute(System.Xml.XmlNode node, string name)
	{
		string text = AttributeRule.ReadAttribute(node, name);
		this.Serialize();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		if (this.ParseValues(text))
		{
			this.SetEnabled(false);
		}
	}

	/// <summary>
	/// Only the tag carries over; the new instance gets enabled from its field initializer, so it
	/// starts out true.
	/// </summary>
	public object Clone()
	{
		AttributeRule rule = this;
		AttributeRule copy = rule.CreateInstance();
		copy.SetTag(rule.GetTag());
		return copy;
	}

	private object tag;

	private bool enabled = true;
}
