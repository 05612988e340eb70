/*
 * Holds one element's name, target, optional description and an ordered list of ElementAttribute
 * children, and writes itself to a ContentWriter as a visitor. Visit opens an element carrying the
 * name, the target's name and any description. Each child then writes itself as an empty element
 * inside it, and the element is closed.
 */
using System;
using System.Collections.Generic;
internal sealed class StructureElement:IVisitor7
{
	private string name;
	private ElementTarget target;
	/// <summary>
	/// Initialized inline, so the list exists from construction and AddChild never meets null.
	/// </summary>
	private System.Collections.Generic.List<StructureElement.ElementAttribute> children = new System.Collections.Generic.List<StructureElement.ElementAttribute>();
	private string description;
	public StructureElement(string name, ElementTarget target)
	{
		this.name = name;
		this.target = target;
	}
	public void AddChild(StructureElement.ElementAttribute attribute)
	{
		children.Add(attribute);
	}
	/// <summary>
	/// Returns the attribute it creates so the caller keeps a handle on it; the attribute still
	/// goes to the end of the list.
	/// </summary>
	public StructureElement.ElementAttribute AddChild(Type type, string value)
	{
		StructureElement.ElementAttribute attribute = new StructureElement.ElementAttribute(type, value);
		AddChild(attribute);
		return attribute;
	}
	public void SetName(string value)
	{
		name = value;
	}
	public string GetName()
	{
		return name;
	}
	public void SetTarget(ElementTarget value)
	{
		target = value;
	}
	public ElementTarget GetTarget()
	{
		return target;
	}
	/// <summary>
	/// Returns the live list rather than a copy, so changes made through it show up in the next
	/// Visit.
	/// </summary>
	public System.Collections.Generic.List<StructureElement.ElementAttribute> GetChildren()
	{
		return children;
	}
	public void SetDescription(string value)
	{
		description = value;
	}
	public string GetDescription()
	{
		return description;
	}
	public void Visit(ContentWriter writer)
	{
		TagBuilder tag = new TagBuilder();
		tag.AddAttribute(string.Empty, StringTable3.GetString(561398146), StringTable3.GetString(561398146), StringTable3.GetString(560456923), GetName());
		tag.AddAttribute(string.Empty, StringTable3.GetString(561691406), StringTable3.GetString(561691406), StringTable3.GetString(560456923), GetTarget().GetName());
		// A null description omits the attribute entirely, while an empty string still writes it.
		if (GetDescription() != null)
		{
			tag.AddAttribute(string.Empty, StringTable3.GetString(561051163), StringTable3.GetString(561051163), StringTable3.GetString(560456923), GetDescription());
		}
		string elementName = StringTable3.GetString(561142916);
		writer.WriteStartElement(string.Empty, elementName, elementName, tag);
		IValueSlot<StructureElement.ElementAttribute> slot = new ElementList<StructureElement.ElementAttribute>(children);
		// Children are written in list order, between the start and end tags of this element.
		while (slot.HasValue())
		{
			StructureElement.ElementAttribute attribute = slot.GetValue();
			attribute.Visit(writer);
		}
		writer.WriteEndElement(string.Empty, elementName, elementName);
	}
	internal sealed class ElementAttribute:IVisitor7
	{
		private Type attributeType;
		private string attributeValue;
		public ElementAttribute(Type type, string value)
		{
			attributeType = type;
			attributeValue = value;
		}
		public Type GetAttributeType()
		{
			return attributeType;
		}
		public string GetAttributeValue()
		{
			return attributeValue;
		}
		/// <summary>
		/// Writes the type's full name and the value as attributes of an element with no content; a
		/// null attribute type throws NullReferenceException at FullName.
		/// </summary>
		public void Visit(ContentWriter writer)
		{
			TagBuilder tag = new TagBuilder();
			tag.AddAttribute(string.Empty, StringTable3.GetString(561400254), StringTable3.GetString(561400254), StringTable3.GetString(560456923), GetAttributeType().FullName);
			tag.AddAttribute(string.Empty, StringTable3.GetString(561398146), StringTable3.GetString(561398146), StringTable3.GetString(560456923), GetAttributeValue());
			string elementName = StringTable3.GetString(560454290);
			writer.WriteStartElement(string.Empty, elementName, elementName, tag);
			writer.WriteEndElement(string.Empty, elementName, elementName);
		}
	}
}
