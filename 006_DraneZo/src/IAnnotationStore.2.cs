/*
 * COM-visible contract with paired get and set methods for an annotation collection and an action
 * collection.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IAnnotationStore
{
	AnnotationCollection GetAnnotations();

	void SetAnnotations(AnnotationCollection annotations);

	ActionCollection GetActions();

	void SetActions(ActionCollection actions);
}
