/*
 * Script-visible read-only requiredFeatures, requiredExtensions and systemLanguage properties,
 * each a ConditionValue, under the binding names of SVG conditional processing attributes.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[Element]
[Dispatch]
[ComVisible(true)]
internal interface IConditionalProcessing
{
	[BindingName("requiredFeatures")]
	ConditionValue RequiredFeatures
	{
		get;
	}

	[BindingName("requiredExtensions")]
	ConditionValue RequiredExtensions
	{
		get;
	}

	[BindingName("systemLanguage")]
	ConditionValue SystemLanguage
	{
		get;
	}
}
