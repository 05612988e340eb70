/// <summary>
/// Builds a vis from the class node's name, base list and one further node part, then on Emit
/// evaluates it against the current scope and binds the result under its target name, unless the
/// context's efcv check makes it return the value at once.
/// </summary>
internal sealed class ControlRenderer:WrapperBase<ClassDeclarationNode> {
private readonly vis declaration;
public ControlRenderer(ClassDeclarationNode node):base(node) {
declaration=new vis(node.Name() != null ? node.Name().blsm() : null,node.BaseList(),node.__n5c7ca20e9adcaed8444200b3());
}
protected override GraphicsState6 Emit(EvaluationContext2 evaluationContext) {
DataValueBase scope=evaluationContext.efcm.fiub().fhll;
ScriptValue2 value=declaration.EmitMethod(evaluationContext,scope);
// When efcv is true, the value goes back with the context's efcp result kind and nothing is bound
// into the scope.
if(evaluationContext.efcv()) {
return new GraphicsState6(evaluationContext.efcp,value,(PropertyBagBase)AppConfig);
}
string name=declaration.TargetName;
if(name != null) {
scope.Bind((CachedString)name,value);
}
return new GraphicsState6(default(ResultKind2),NullValue3.fady,(PropertyBagBase)AppConfig);
}
}
