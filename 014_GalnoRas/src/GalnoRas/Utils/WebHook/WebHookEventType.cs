namespace Galnoras.Utils.WebHook
{
#region WebHookEventType

    /// <summary>
    /// Defines the job events reported through web hooks.
    /// </summary>
    public enum WebHookEventType
    {
        /// <summary>
        /// Event codes 0x00 to 0x04 are explicit; renumbering changes what existing numeric codes
        /// mean.
        /// </summary>
        JobStarted                  = 0x00,
        JobProgress                 = 0x01,
		JobCompleted                = 0x02,
		JobFailed                   = 0x03,
		JobCompletedWithErrors      = 0x04
    }

#endregion
}
