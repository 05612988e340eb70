/// <summary>
/// Dictionary node that enumerates as string-to-IDomNode pairs, with key and name lists and an
/// owner operand.
/// </summary>
internal interface IPdfDictionary:IDomCollection,IDomNode,IExtendedNode,System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string,IDomNode>>,System.Collections.IEnumerable{
IRange2 GetDictionary();
INameList GetKeys();
INameList GetNames();
IntegerOperand GetOwner();}
