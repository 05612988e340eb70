/*
 * Result of an operate task; the base worker sets only result, leaving source_path empty.
 */
using Newtonsoft.Json.Linq;

namespace Dorronix.Src.Protocol.Operate
{
    class KOutput
    {
        public string source_path = "";

        //0-failed
        //1-success
        public int result = 0;
    }
}
