using System.Collections.Generic;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents container for LowCodeAPI results.
	/// </summary>
	public class ResultContainer
	{
		/// <summary>
		/// Constructor is internal. For now, API user has no reason to instantiate result container.
		/// </summary>
		internal ResultContainer()
		{
			// Starts empty and is never null. Plugins append results in the order they produce
			// them.
			ResultCollection = new List<IOperationResult>();
		}

		/// <summary>
		/// Collection of operation results.
		/// </summary>
		public List<IOperationResult> ResultCollection { get; }
	}
}
