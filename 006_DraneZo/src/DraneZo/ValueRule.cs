/*
 * Pushes a NewRow scope in its first rule hook. In CanRestore it sets a flag on the scope buffer
 * before popping the scope, and both hooks return false.
 */
namespace DraneZo
{
    internal sealed class ValueRule : RuleBase2
    {
        public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope)
        {
            scope.PushScope(AccessLevel.NewRow);
            return false;
        }

        public override bool CanRestore(Element6 element, ScopeContext2 scope)
        {
            scope.GetBuffer().ehvq(true);
            scope.PopScope();
            return false;
        }
    }
}
