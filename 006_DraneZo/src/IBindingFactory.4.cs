/// <summary>
/// Declares twelve CreateBinding overloads that all return ActionResult. For each of the four
/// action kinds (ActionBuilder, SourceKindB, ActionMode, ActionScope), there are three overloads.
/// An isi source is taken only with a name. An fba source is taken either with a name or with an
/// IStreamStore2 in place of the name.
/// </summary>
internal interface IBindingFactory
{
    ActionResult CreateBinding(isi source, ActionBuilder action, string name);

    ActionResult CreateBinding(fba source, ActionBuilder action, string name);

    ActionResult CreateBinding(fba source, ActionBuilder action, IStreamStore2 store);

    ActionResult CreateBinding(isi source, SourceKindB action, string name);

    ActionResult CreateBinding(fba source, SourceKindB action, string name);

    ActionResult CreateBinding(fba source, SourceKindB action, IStreamStore2 store);

    ActionResult CreateBinding(isi source, ActionMode action, string name);

    ActionResult CreateBinding(fba source, ActionMode action, string name);

    ActionResult CreateBinding(fba source, ActionMode action, IStreamStore2 store);

    ActionResult CreateBinding(isi source, ActionScope action, string name);

    ActionResult CreateBinding(fba source, ActionScope action, string name);

    ActionResult CreateBinding(fba source, ActionScope action, IStreamStore2 store);
}
