internal sealed partial class QueueProcessor : ProcessorBase
{
}
