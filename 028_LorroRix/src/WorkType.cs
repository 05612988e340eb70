/*
 * Holds WKCODE and WKDESC as settable strings, both null until assigned.
 */
namespace LorroRix
{
    public class WorkType
    {
        public string WKCODE { get; set; }
        public string WKDESC { get; set; }
    }
}
