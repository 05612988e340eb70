namespace log4net.Filter
{
#region FilterDecision

    /// <summary>
	/// The return result from a filter's decision
	/// </summary>
	internal enum FilterDecision
	{
		/// <summary>
		/// The log event must be dropped immediately without consulting with
		/// the remaining filters, if any, in the chain.
		/// </summary>
		Deny = -1,

		/// <summary>
		/// This filter is neutral with respect to the log event. 
		/// </summary>
		/// <remarks>
		/// <para>
		/// The remaining filters, if any, should be consulted for a final decision.
		/// </para>
		/// </remarks>
		Neutral = 0,

		/// <summary>
		/// The log event must be logged immediately without consulting with
		/// the remaining filters, if any, in the chain.
		/// </summary>
		Accept = 1
	}

#endregion
}
