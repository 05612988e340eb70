/*
 * Script-visible DOM interface exposing three read-only condition values; JsName maps each
 * property to its lower camel case script name.
 */
using DraneZo;
using System.Runtime.InteropServices;


#pragma warning disable 1591

[ComVisible(true), DomInterface, Bindable, ComInterfaceKind(VersionLevel.Level3)]
internal interface IConditionalProcessing
{
	[JsName("requiredFeatures")]
	ConditionValue RequiredFeatures
	{
		get;
	}
	[JsName("requiredExtensions")]
	ConditionValue RequiredExtensions
	{
		get;
	}
	[JsName("systemLanguage")]
	ConditionValue SystemLanguage
	{
		get;
	}
}

#pragma warning restore 1591
