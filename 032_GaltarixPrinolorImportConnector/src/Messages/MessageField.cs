/*
 * Holds one name/value pair of a message field, with a parameterless constructor for serializers.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    public class MessageField
    {
        public string Name;
        public string Value;
        public MessageField()
        {
        }
        public MessageField(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
