/*
 * A registry component that registers an element's named children, and those of its ancestors, as
 * read-write entries. OnCreated walks from the element up through GetParent. Create answers
 * prefixed names by searching the element by name, then by tag, then a container's child names,
 * then the ancestors. Any other name goes to the base class.
 */
using System;
using System.Collections.Generic;

internal abstract class FieldCollector2 : RegistryComponent
{
	/// <summary>
	/// Nearer nodes are visited first, and the shared names dictionary stops an ancestor from
	/// registering a name already met closer in.
	/// </summary>
	protected virtual void CollectNames(ElementBase8 node, Dictionary<string, bool> names)
	{
		if (node == null)
		{
			return;
		}
		CollectFields(node, names);
		CollectNames(node.GetParent(), names);
	}
	
	protected virtual void CollectFields(ElementBase8 node, Dictionary<string, bool> names)
	{
		ElementBase8 attribute;
		foreach (var attribute_i in node.GetChildren().GetAll())
		{
			attribute = attribute_i;
			// A non-empty GetName4 is used unless the node's items already hold that key.
			// Otherwise the child's GetName is used.
			if (!string.IsNullOrEmpty(attribute.GetName4()))
			{
				if (!node.GetItems().ContainsKey(attribute.GetName4()) && !names.ContainsKey(attribute.GetName4()))
				{
					Set(attribute.GetName4(), AccessFlags.ReadWrite);
					names.Add(attribute.GetName4(), true);
				}
			}
			else
			{
				if (!names.ContainsKey(attribute.GetName()))
				{
					Set(attribute.GetName(), AccessFlags.ReadWrite);
					names.Add(attribute.GetName(), true);
				}
			}
		}
		if (node is ContainerNode2)
		{
			// These names are registered but not recorded in names.
			foreach (var additionalProperty_i in ((ContainerNode2)node).GetChildNames())
			{
				string additionalProperty = (additionalProperty_i);
				if (!names.ContainsKey(additionalProperty))
				{
					Set(additionalProperty, AccessFlags.ReadWrite);
				}
			}
		}
	}
	
	protected override void OnCreated(Operand obj)
	{
		ElementBase8 root = (ElementBase8)obj.GetValue();
		if (root == null)
		{
			return;
		}
		Dictionary<string, bool> names = new Dictionary<string, bool>();
		CollectNames(root, names);
	}
	
	/// <summary>
	/// Checks the node, then each parent in turn. Returns null once past the root.
	/// </summary>
	private ElementBase8 FindInAncestors(string name, ElementBase8 node)
	{
		if (node == null)
		{
			return null;
		}
		ElementBase8 attribute = node.FindByName(name);
		if (attribute != null)
		{
			return attribute;
		}
		return FindInAncestors(name, node.GetParent());
	}
	
	protected override Operand Create(string name, Operand obj, Operand[] parameters)
	{
		ElementBase8 node = (ElementBase8)obj.GetValue();
		if (name.StartsWith(StringDecoder2.GetString(1581203701)))
		{
			// The first four characters are removed to get the attribute name.
			string attributeName = name.Substring(4);
			ElementBase8 attribute = node.FindByName(attributeName);
			if (attribute == null)
			{
				attribute = node.FindByTag(attributeName);
			}
			if (attribute == null)
			{
				if (node is ContainerNode2)
				{
					foreach (var additionalProperty_i in ((ContainerNode2)node).GetChildNames())
					{
						string additionalProperty = (additionalProperty_i);
						if (attributeName.Equals(additionalProperty))
						{
							// A matching container child name gets a dynamic element, which is
							// parented to the node and added to its children. Later lookups then
							// find it by name.
							attribute = ElementFactory7.GetInstance().CreateElement(additionalProperty, Flag.Dynamic).ParentNode();
							attribute.SetParent((ContainerNode2)node);
							((ContainerNode2)node).GetChildren().AddItem(attribute);
						}
					}
				}
			}
			if (attribute == null)
			{
				attribute = FindInAncestors(attributeName, node.GetParent());
			}
			if (attribute != null)
			{
				return ConvertValue(attribute, attribute.GetType());
			}
		}
		// Names without the prefix, and prefixed names that stay unresolved, are handled by the
		// base class.
		return base.Create(name, obj, parameters);
	}
}
