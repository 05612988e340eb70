/// <summary>
/// Finds the member that a one-parameter lambda reads directly from its parameter, such as p =&gt;
/// p.Name. One Convert wrapper is allowed, as in p =&gt; (object)p.Count.
/// </summary>
internal static class ExpressionMemberHelper
{
    private static TMemberInfo GetMember<TMemberInfo>(System.Linq.Expressions.LambdaExpression lambda) where TMemberInfo : System.Reflection.MemberInfo { if (lambda.Parameters.Count != 1) { return default(TMemberInfo); }

        System.Linq.Expressions.Expression body = lambda.Body;
        System.Linq.Expressions.UnaryExpression unary = body as System.Linq.Expressions.UnaryExpression;
        if (unary != null) {
            if (unary.NodeType != System.Linq.Expressions.ExpressionType.Convert) {
                return default(TMemberInfo);
            }
            body = unary.Operand;
        }
        System.Linq.Expressions.MemberExpression member = body as System.Linq.Expressions.MemberExpression; if (member != null) {
            // Chained access such as p => p.Address.City gives null here, because the member's
            // target is another member access, not the parameter. Other shapes, and members that
            // are not a TMemberInfo, also give null.
            if (member.Expression != lambda.Parameters[0]) {
                return default(TMemberInfo);
            }

            return member.Member as TMemberInfo;
        }
        return default(TMemberInfo); }
}
