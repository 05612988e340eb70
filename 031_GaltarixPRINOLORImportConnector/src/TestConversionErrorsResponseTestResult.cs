using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector
{ 
	[GeneratedCodeAttribute("svcutil", "3.0.4506.2152"), 
	SerializableAttribute(), 
	XmlTypeAttribute(AnonymousType=true, 
	Namespace="http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments")]
	public enum TestConversionErrorsResponseTestResult
	{
		Success,
		Fail,
		NotEnoughMsgs,
	}
}
