// Stand-in for the fax server web API's data classes (Fax.WebApi), which are not served:
// only the members 054_RightFaxDotNet uses, as plain JSON-serialisable properties.
using System.Collections.Generic;

namespace Fax.WebApi
{
    public class Document
    {
        public string Id { get; set; }
        public string UniqueId { get; set; }
        public string Comments { get; set; }
        public string DidDnis { get; set; }
        public string Destination { get; set; }
        public int PageCount { get; set; }
        public List<Tag> Tags { get; set; }
    }

    public class Tag
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
