/*
 * Pairs a confirmation's processing outcome (yes, no, unknown or not found) with an error message.
 */
namespace RightFaxDotNet
{
    public class ConfirmResult
    {
        public enum CONF_PROCESSED
        {
            CONF_PROC_YES,
            CONF_PROC_NO,
            CONF_PROC_UNKNOWN,
            CONF_PROC_NOTFOUND,
        };

        public CONF_PROCESSED eprocessed;
        public string ErrorString;
    };
}
