/*
 * Generic container for response data with integer status and error codes, both zero by default.
 */
using System.ComponentModel;

namespace RightFaxDotNet
{
    public class Response<T>
    {
        public T ResponseData { get; set; }

        [DefaultValue(0)]
        public int StatusCode { get; set; }

        [DefaultValue(0)]
        public int ErrorCode { get; set; }
    }
}
