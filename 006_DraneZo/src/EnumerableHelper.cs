internal sealed partial class EnumerableHelper
{
}
