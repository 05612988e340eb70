/*
 * Plain error carrier that HttpClientHelper fills with a status code and message, and into which
 * it also parses server error bodies.
 */
namespace RightFaxDotNet
{
    public class ErrorResponse
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }
}
