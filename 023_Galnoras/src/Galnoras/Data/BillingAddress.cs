/*
 * Plain data holder for one billing address tied to a user through UserId. Every member is a
 * public read-write property with no validation, so any string may be null or empty.
 */
namespace Galnoras.Data
{
    public class BillingAddress
    {
        public decimal Id { get; set; }
        public long UserId { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
