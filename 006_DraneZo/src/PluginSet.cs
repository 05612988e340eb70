/*
 * CreatePlugins returns a new ten-element array holding one new instance of each plugin handler
 * type, built afresh on every call.
 */
using System;

[Serializable]
internal class PluginSet : Handler
{
	[Serializable]
	private sealed class PluginFactory
	{
		internal Handler[] CreatePlugins()
		{
			return new Handler[10]
			{
				new PluginHandler1(),
				new PluginHandler2(),
				new PluginHandler3(),
				new PluginHandler4(),
				new PluginHandler5(),
				new PluginHandler6(),
				new PluginHandler7(),
				new PluginHandler8(),
				new PluginHandler9(),
				new PluginHandler10()
			};
		}
	}
}
