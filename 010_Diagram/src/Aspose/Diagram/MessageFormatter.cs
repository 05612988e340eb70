/*
 * Record with base values 3 and 1 that formats its arguments into a fixed template string.
 */
namespace Aspose.Diagram
{
    internal sealed class MessageFormatter : RecordBase
    {
        public MessageFormatter() : base(3, 1) { }

        public override string FormatText(params string[] args) {
            return string.Format(StringTable.GetString2(-231457756), args);
        }
    }
}
