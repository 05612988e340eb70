/*
 * Text node subtype that passes fixed arguments to its base and reports a constant opacity of 122.
 */
using Aspose.Diagram;

namespace Aspose.Diagram {
internal sealed class ChunkDescriptor : TextNodeBase {
    public ChunkDescriptor() : base(1, StringTable.GetString2(-231448067), 16517) {}

    protected override byte GetOpacity() {
        return 122;
    }
}
}
