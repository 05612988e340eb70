/*
 * Records two names, Scope and Target, together with the cursor passed to the ErrorBase2 base;
 * ToString prints them as OldName and NewName.
 */
namespace DraneZo
{
    internal sealed class ScopedReference : ErrorBase2
    {
        public string Scope;
        public string Target;

        public ScopedReference(IIndexCursor cursor, string scope, string target)
            : base(cursor)
        {
            Scope = scope;
            Target = target;
        }

        public override string ToString()
        {
            return "NameChange [OldName=" + Scope + ", NewName=" + Target + "]";
        }
    }
}
