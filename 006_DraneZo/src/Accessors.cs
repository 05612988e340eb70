/*
 * A set of static, inlined one-line helpers that read values from elements, attributes, documents,
 * lookup keys and nodes, or forward to static Element6 attribute operations. Only a few members do
 * more than forward a call. HasAttribute first turns a string into a name through the owning
 * document's session configuration. The phase predicates compare the document locator against
 * fixed values. SetDisplayMode picks an event binding registry for a mode. The class holds no
 * fields, so callers share no state through it.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class Accessors
{
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static QualifiedName GetContext(Element6 element) => element.GetQualifiedName();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static QualifiedName GetNode(DomAttribute attribute) => attribute.GetOwnerNode();
	/// <summary>
	/// Same result as GetKind(GetContext(element)): the data of the element's qualified name.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static ComponentKey GetContextValue(Element6 element) => element.GetQualifiedName().Data();
	/// <summary>
	/// Reads the data of the key's scope, not data held on the key itself.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static ComponentKey GetValue(LookupKey2 key) => key.GetScope().Data();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static ComponentKey GetKind(QualifiedName qualifiedName) => qualifiedName.Data();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static IResourceHandle GetState(Element6 element) => element.State;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Flags2 GetFlags(DomDocument document) => document.Flags;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static ItemSet5 GetCollection(Element6 element) => element.GetAttributeList();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void SetAttribute(Element6 element, NullableText name, string value)
		=> Element6.SetAttributeByName(element, name, value);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void SetAttributeNode(Element6 element, NullableText name, NullableText value)
		=> Element6.SetAttributeValue(element, name, value);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string GetAttribute(Element6 element, NullableText name)
		=> Element6.GetAttributeValue(element, name);
	/// <summary>
	/// Despite its name, this removes the named entry through Element6.RemoveAttributeEntry rather
	/// than reading it.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void LoadAttributeNode(Element6 element, NullableText name)
		=> Element6.RemoveAttributeEntry(element, name);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasAttribute(Element6 element, string name)
	{
		// The string is resolved through the owner document's session configuration, so the
		// existence check depends on what Lookup returns for that string.
		NullableText scalar = element.OwnerDocument.Session.GetConfiguration().Lookup(name);
		return Accessors.HasAttributeNode(element, scalar);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasAttributeNode(Element6 element, NullableText name)
		=> Element6.AttributeExists(element, name);
	/// <summary>
	/// The nullable force is passed through unchanged, so null, true and false each reach
	/// ToggleAttributeInternal as given.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool ApplyAttribute(Element6 element, NullableText name, bool? force)
		=> Element6.ToggleAttributeInternal(element, name, force);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static NullableText[] GetChildren(ItemList8 list) => list.Items;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static DocumentSession2 GetDocument(Element6 element) => element.OwnerDocument.Session;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static DocumentSession2 GetOwnerDocument(DomDocument document) => document.Session;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static HtmlCollection GetElement(Element6 element, NullableText tagName) => element.CreateTagNameCollection(tagName);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static HtmlCollection GetOwnerElement(DomDocument document, NullableText tagName) => document.GetElementsByTagName(tagName);
	/// <summary>
	/// The four named modes reuse shared static registries. For example, NameList.SecondScope sets
	/// SecondScopeRegistry, and the checks stop at the first match.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void SetDisplayMode(EventTarget target, NameList mode) {
		if (NameList.Default == mode) {
			target.SetRegistry(EventBindingRegistry.DefaultRegistry);
			return;
		}
		if (NameList.FirstScope == mode) {
			target.SetRegistry(EventBindingRegistry.FirstScopeRegistry);
			return;
		}
		if (NameList.SecondScope == mode) {
			target.SetRegistry(EventBindingRegistry.SecondScopeRegistry);
			return;
		}
		if (NameList.ThirdScope == mode) {
			target.SetRegistry(EventBindingRegistry.ThirdScopeRegistry);
			return;
		}
		// Any mode that matched none of the four checks gets a fresh registry built from that mode
		// on every call.
		target.SetRegistry(new EventBindingRegistry(mode));
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static DocumentLocator GetPhase(DomDocument document) => document.GetLocator();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void SetPhase(DomDocument document, DocumentLocator locator) => document.SetLocator(locator);
	/// <summary>
	/// Each phase predicate reads the locator again through GetPhase, so a SetPhase between two
	/// calls changes their results.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsActive(DomDocument document) => Accessors.GetPhase(document) == DocumentLocator.Active;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsPending(DomDocument document) => Accessors.GetPhase(document) == DocumentLocator.Pending;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsIdle(DomDocument document) => Accessors.GetPhase(document) == DocumentLocator.Idle;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static DomDocument GetCore(Node4 node) => node.OwnerDocument;
	/// <summary>
	/// Both conditions must hold: Component3 of the qualified name's data equals MarkerKey1, and
	/// the owner document's flags equal Flags2.Enabled. The flags test uses == rather than a bit
	/// test. The &amp;&amp; means the flags are read only when the marker matches.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsDefaultEnabled(Element6 element) => element.GetQualifiedName().Data().Component3.Equals(Config2.MarkerKeys.MarkerKey1) && (element.OwnerDocument.Flags == Flags2.Enabled);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Node4.NodeMutationEvents GetFlagSet(Element6 element) => element.UserData;
	/// <summary>
	/// HasFlag, SetFlag and ClearFlag all act on the element's UserData, passing the integer flag
	/// through unchanged.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasFlag(Element6 element, int flag)
		=> element.UserData.HasFlag(flag);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void SetFlag(Element6 element, int flag)
		=> element.UserData.SetFlag(flag);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void ClearFlag(Element6 element, int flag)
		=> element.UserData.ClearFlag(flag);
}
