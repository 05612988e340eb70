/*
 * Exposes a List of IDataSource outputs plus an AddOutput method taking one.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IOutputHost
	{
		System.Collections.Generic.List<DraneZo.Plugins.IDataSource> Outputs
		{
			get;
		}

		void AddOutput(DraneZo.Plugins.IDataSource output);
	}
}
