/// <summary>
/// Declares eighteen CreateAction overloads, each returning an ActionResult. The first argument is
/// a TargetHandle or a SourceHandle. The second is one of seven kinds: ActionMode, ActionKind,
/// ActionTrigger, ActionBuilder, ActionScope, ActionContext or ActionPolicy. The last is a string
/// value or an IStreamStore2. Only SourceHandle overloads accept an IStreamStore2, and only with
/// mode, builder, scope or policy. Every other pairing takes a string. Overload resolution picks
/// the member from the static types of all three arguments.
/// </summary>
internal interface IActionFactory
{
    ActionResult CreateAction(TargetHandle target, ActionMode mode, string value);
    ActionResult CreateAction(SourceHandle source, ActionMode mode, string value);
    ActionResult CreateAction(SourceHandle source, ActionMode mode, IStreamStore2 store);
    ActionResult CreateAction(TargetHandle target, ActionKind kind, string value);
    ActionResult CreateAction(SourceHandle source, ActionKind kind, string value);
    ActionResult CreateAction(TargetHandle target, ActionTrigger trigger, string value);
    ActionResult CreateAction(SourceHandle source, ActionTrigger trigger, string value);
    ActionResult CreateAction(TargetHandle target, ActionBuilder builder, string value);
    ActionResult CreateAction(SourceHandle source, ActionBuilder builder, string value);
    ActionResult CreateAction(SourceHandle source, ActionBuilder builder, IStreamStore2 store);
    ActionResult CreateAction(TargetHandle target, ActionScope scope, string value);
    ActionResult CreateAction(SourceHandle source, ActionScope scope, string value);
    ActionResult CreateAction(SourceHandle source, ActionScope scope, IStreamStore2 store);
    ActionResult CreateAction(TargetHandle target, ActionContext context, string value);
    ActionResult CreateAction(SourceHandle source, ActionContext context, string value);
    ActionResult CreateAction(TargetHandle target, ActionPolicy policy, string value);
    ActionResult CreateAction(SourceHandle source, ActionPolicy policy, string value);
    ActionResult CreateAction(SourceHandle source, ActionPolicy policy, IStreamStore2 store);
}
