namespace PeldeLin
{
    /// <summary>One library (database) on the server, as listed by cIM2Databases.GetDatabases.</summary>
    public class cIM2Database
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
