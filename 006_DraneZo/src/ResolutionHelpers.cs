/*
 * Extension helpers over syntax tree nodes. They resolve a node to a Value2 from a literal, a
 * named source, a module binding or expression evaluation, and they classify function-like and
 * const nodes. They collect the names bound by destructuring patterns and gather declaration items
 * into shared entry lists and key sets. They also build call targets from a module's scope and
 * bindings, and walk declarations to report private names not declared by an enclosing class body.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static class ResolutionHelpers
{
    /// <summary>
    /// Resolves the node returned by GetLogger, evaluating it only when IsReady is true. An
    /// unresolved result is reported and becomes Value2.Undefined.
    /// </summary>
    public static Value2 ResolveSymbol<T>(this T node, ExecutionContext context) where T : IEnvironment
    {
        AstNode target = node.GetLogger();
        return ResolveSymbolOrReport(target, context, node.IsReady());
    }

    /// <summary>
    /// Only a null from FindResolvedSymbol counts as unresolved. In that case a looked-up prefix
    /// plus the node kind is reported as an internal diagnostic.
    /// </summary>
    public static Value2 ResolveSymbolOrReport(this AstNode node, ExecutionContext context, bool evaluate)
    {
        var resolved = FindResolvedSymbol<AstNode>(node, context, evaluate);
        if (resolved != null)
            return NameFormatter2.Unwrap(resolved);

        var prefix = StringTable5.Lookup(-843814589);
        NodeKind2 kind = node.GetContext();
        var message = prefix + kind.ToString();
        Diagnostics2.ReportInternal(message);
        return Value2.Undefined;
    }

    /// <summary>
    /// Like ResolveSymbol, but with no unwrapping and no reporting, so a null result reaches the
    /// caller.
    /// </summary>
    internal static Value2 ResolveNode<T>(this T node, ExecutionContext context) where T : IEnvironment
    {
        AstNode target = node.GetLogger();
        return FindResolvedSymbol<AstNode>(target, context, node.IsReady());
    }

    /// <summary>
    /// Node shapes are checked in a fixed order: literal, then named source (only when not
    /// evaluating), then private name, then evaluation. For example, a named source with evaluate
    /// true falls through to EvaluateNode.
    /// </summary>
    internal static Value2 FindResolvedSymbol<T>(this T node, ExecutionContext context, bool evaluate) where T : AstNode
    {
        Value2 result = null;
        var literal = (object)node as IdentifierNode;
        if (literal != null)
        {
            // A null literal maps to Value2.Null. Every other literal becomes its string form via
            // ToLiteralString.
            if (literal.GetTokenType() != JsTokenType.NullLiteral)
                result = (Value2)ToLiteralString(literal);
            else
                result = Value2.Null;
        }
        else if (!evaluate && (object)node is ExpressionSource)
            result = (Value2)((ExpressionSource)(object)node).GetName();
        else if ((object)node is PrivateNameNode)
        {
            var privateName = (PrivateNameNode)(object)node;
            // If the module has no bindings, result stays null, and ResolveSymbolOrReport then
            // reports the node.
            if (context.GetModule().Bindings != null)
                result = context.GetModule().Bindings.GetEntries()[privateName];
        }
        else if (evaluate)
        {
            return EvaluateNode<T>(node, context);
        }
        else
            result = Value2.Undefined;

        return result;
    }

    private static Value2 EvaluateNode<T>(T node, ExecutionContext context) where T : AstNode
    {
        // Only these expression kinds are evaluated against the context's page. Any other kind,
        // such as a class expression, yields Value2.Undefined.
        if (node.GetContext() == NodeKind2.Identifier || node.GetContext() == NodeKind2.CallExpression || node.GetContext() == NodeKind2.BinaryExpression || node.GetContext() == NodeKind2.UpdateExpression || node.GetContext() == NodeKind2.AssignmentExpression || node.GetContext() == NodeKind2.UnaryExpression || node.GetContext() == NodeKind2.MemberExpression || node.GetContext() == NodeKind2.LogicalExpression || node.GetContext() == NodeKind2.ConditionalExpression || node.GetContext() == NodeKind2.ArrowFunctionExpression || node.GetContext() == NodeKind2.FunctionExpression || node.GetContext() == NodeKind2.YieldExpression || node.GetContext() == NodeKind2.TemplateLiteral)
        {
            PageContext2 page = context.Page;
            return Evaluator.For((AstNode)node).Evaluate(page);
        }
        return Value2.Undefined;
    }

    internal static bool IsFunctionLike<T>(this T node) where T : Expression4
    {
        var kind = node.GetContext();
        // Class expressions count as function-like here alongside function and arrow expressions.
        var result = (kind == NodeKind2.FunctionExpression || (kind == NodeKind2.ArrowFunctionExpression || kind == NodeKind2.ClassExpression));
        return result;
    }

    /// <summary>
    /// Any declaration that is not a VariableDeclaration counts as non-const.
    /// </summary>
    internal static bool IsConstBinding(this DeclarationNode3 declaration)
    {
        var variable = (object)declaration as VariableDeclaration;
        return variable != null ? variable.GetKind() == DeclarationKind.Const : false;
    }

    /// <summary>
    /// Only function-like nodes can pass. A node passes when either its IEnvironment2 view or its
    /// FunctionNode2 view has a non-null cache.
    /// </summary>
    internal static bool HasInitializer<T>(this T node) where T : Expression4
    {
        if (!IsFunctionLike<T>(node))
            return false;

        var environment = (object)node as IEnvironment2;
        if (environment != null && environment.GetCache() != null)
            return true;

        var function = (object)node as FunctionNode2;
        if (function != null && function.GetCache() != null)
            return true;

        return false;
    }

    /// <summary>
    /// The complement of HasInitializer among function-like nodes. Nodes that are not function-like
    /// return false from both.
    /// </summary>
    internal static bool IsPlainBinding<T>(this T node) where T : Expression4
    {
        if (!IsFunctionLike<T>(node))
            return false;
        return !HasInitializer<T>(node);
    }

    /// <summary>
    /// True only for a computed property or a tagged template. A non-computed property is false.
    /// </summary>
    internal static bool IsWritableTarget<T>(this T node) where T : AstNode
    {
        var property = (object)node as PropertyNode2;
        var template = (object)node as TemplateNode;
        if (property != null && property.IsComputed())
            return true;
        return template != null && template.IsTagged();
    }

    /// <summary>
    /// Doubles go through NameFormatter2.FormatNumber and strings are returned as they are. Other
    /// values use Convert.ToString, and a null from it becomes an empty string.
    /// </summary>
    internal static string ToLiteralString(IdentifierNode literal)
    {
        if (literal.GetValue() is double)
        {
            var number = (double)literal.GetValue();
            return NameFormatter2.FormatNumber(number);
        }
        var text = literal.GetValue() as string;
        if (text == null)
            text = System.Convert.ToString(literal.GetValue(), (IFormatProvider)null) ?? string.Empty;
        return text;
    }

    /// <summary>
    /// Appends the names bound by each declarator's id, in declarator order. The list is never
    /// cleared, so callers accumulate into it.
    /// </summary>
    internal static void CollectBoundNames(this VariableDeclaration declaration, List<AttributeName2> names)
    {
        var declarators = declaration.GetDeclarators();

        for (var i = 0; i < declarators.GetCount(); i++)
        {
            CollectNames(declarators[i].GetId(), names);
        }
    }

    internal static void CollectNames(this Expression4 node, List<AttributeName2> names)
    {
        // Null nodes, including holes in array patterns, and literal nodes add nothing.
        if (node == null || node.GetContext() == NodeKind2.Literal)
            return;

        var source = (object)node as ExpressionSource;
        if (source != null)
        {
            names.Add((AttributeName2)source.GetName());
            return;
        }
        var declaration = (object)node as VariableDeclaration;
        if (declaration != null)
        {
            CollectBoundNames(declaration, names);
            return;
        }
        // The loop peels WrapperExpression and ParenthesizedExpression layers until it reaches a
        // named source, an array pattern or a PatternWrapper. Any other node leaves the loop and
        // is tried as a BindingIdentifier.
        while (true)
        {
            var inner = (object)node as ExpressionSource;
            if (inner != null)
            {
                names.Add((AttributeName2)inner.GetName());
                return;
            }
            var wrapper = (object)node as WrapperExpression;
            if (wrapper != null)
            {
                node = wrapper.GetExpression();
            }
            else
            {
                var array = (object)node as ArrayPattern;
                if (array != null)
                {
                    var elements = array.GetElements();
                    // Each element recurses, so a nested pattern shaped like [a, [b]] adds a and
                    // then b.
                    for (var i = 0; i < elements.GetCount(); i++)
                        CollectNames(elements[i], names);
                    return;
                }
                if ((object)node is PatternWrapper)
                {
                    var items = ((PatternWrapper)(object)node).GetInner();
                    for (var i = 0; i < items.GetCount(); i++)
                    {
                        var item = items[i];
                        // A rest element contributes its child's names. Every other item is
                        // handled as a WrapperExpression.
                        if ((object)item is RestElement)
                            CollectNames(((RestElement)(object)item).GetChild(), names);
                        else
                            CollectNames((Expression4)(WrapperExpression)(object)item, names);
                    }
                    return;
                }
                if (!((object)node is ParenthesizedExpression))
                    break;
                node = ((ParenthesizedExpression)(object)node).GetExpression();
            }
        }
        var binding = (object)node as BindingIdentifier;
        if (binding != null)
        {
            // A binding with no cache, or whose cache has no name, adds nothing.
            var name = binding.GetCache() != null ? binding.GetCache().GetName() : null;
            if (name != null)
                names.Add((AttributeName2)name);
        }
    }

    /// <summary>
    /// Adds the node itself when it is a private identifier. For an accessor, method or property
    /// definition, it adds the key when that key is a private name. For a class body, it recurses
    /// into each member. Other nodes add nothing.
    /// </summary>
    internal static void CollectPrivateNames(this Expression4 node, HashSet<PrivateNameNode> names)
    {
        if (node.GetContext() == NodeKind2.PrivateIdentifier)
        {
            names.Add((PrivateNameNode)(object)node);
            return;
        }
        if (node.GetContext() == NodeKind2.AccessorProperty || node.GetContext() == NodeKind2.MethodDefinition || node.GetContext() == NodeKind2.PropertyDefinition)
        {
            AstNode key = ((MemberNode2)(object)node).GetLogger();
            var privateName = (object)key as PrivateNameNode;
            if (privateName != null)
            {
                names.Add(privateName);
                return;
            }
        }
        else if (node.GetContext() == NodeKind2.ClassBody)
        {
            var members = ((ClassBodyNode)(object)node).GetItems();
            for (var i = 0; i < members.GetCount(); i++)
                CollectPrivateNames(members[i], names);
        }
    }

    /// <summary>
    /// A named source defines its name in the scope, viewed as Writer2, with the value. An
    /// ExportedFunction goes through Emitter2.EmitExport. Other nodes are ignored.
    /// </summary>
    internal static void ApplyNamedExport(this Expression4 node, PageContext2 page, Value2 value, ValueBase2 scope)
    {
        var source = (object)node as ExpressionSource;
        if (source != null)
        {
            ((Writer2)(object)scope).Define((AttributeName2)source.GetName(), false, value);
            return;
        }
        var function = (object)node as ExportedFunction;
        if (function != null)
            Emitter2.EmitExport(page, function, value, scope, true);
    }

    /// <summary>
    /// Resolves and unwraps the node's symbol in the argument's context. It then builds an
    /// invocation over the module's scope and bindings, with the receiver as this, or a runtime
    /// default argument when the receiver is null.
    /// </summary>
    internal static ResolvedCallTarget CreateCallTarget<T>(this T node, ArgumentNode argument, ArgumentNode receiver) where T : IEnvironment
    {
        var context = argument.GetExecutionContext();
        var symbol = NameFormatter2.Unwrap(ResolveSymbol<T>(node, context));
        CallTarget target = context.GetConverter().GetDocumentBuilder();
        var module = context.GetModule();
        ValueBase2 scope = module.Scope;
        BindingTable bindings = module.Bindings;
        var thisArgument = receiver ?? target.GetRuntime().CreateDefaultArgument();
        var environment = (object)node.GetCache() as IEnvironment2;
        // A cache that is not an IEnvironment2 is reported as an error with a null message.
        if (environment == null)
            Diagnostics2.ReportError(context.GetConverter(), (string)null);
        var builder = new CallBuilder(environment);
        var invocation = target.GetRuntime().CreateInvocation(thisArgument, builder, builder.GetArguments(), scope, bindings);
        invocation.SetArgument(argument);
        return new ResolvedCallTarget(symbol, invocation);
    }

    /// <summary>
    /// The key for the source text and attribute pairs is added before the loop, so a declaration
    /// with no items still adds it. Named and namespace items pair a looked-up fixed name with
    /// their local name. Component bindings pair target and local, and items of any other type are
    /// skipped.
    /// </summary>
    internal static void CollectExportEntries(this DeclarationSource declaration, List<ExportEntry> entries, HashSet<ExportKey> keys)
    {
        var source = declaration.GetSource().GetText();
        var items = declaration.GetItems();
        var attributes = ToNamePairs(declaration.GetAttributes());
        keys.Add(new ExportKey(source, attributes));

        using (var enumerator = items.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var item = enumerator.Current;
                if ((object)item is NamedImport)
                {
                    var named = (NamedImport)(object)item;
                    entries.Add(new ExportEntry(new ExportKey(source, attributes), StringTable5.Lookup(-844755688), GetNodeText(named.GetLocal())));
                }
                else if ((object)item is ComponentBinding)
                {
                    var binding = (ComponentBinding)(object)item;
                    entries.Add(new ExportEntry(new ExportKey(source, attributes), GetNodeText(binding.Target()), GetNodeText(binding.GetLocal())));
                }
                else if ((object)item is NamespaceImport)
                {
                    var namespaceImport = (NamespaceImport)(object)item;
                    entries.Add(new ExportEntry(new ExportKey(source, attributes), StringTable5.Lookup(-844754321), GetNodeText(namespaceImport.GetLocal())));
                }
            }
        }
    }

    private static NamePair[] ToNamePairs(NodeList<ParameterNode> parameters)
    {
        // An empty list yields an empty array. Otherwise each parameter becomes a key-string and
        // value-text pair, in order.
        if (parameters.GetCount() == 0)
            return new NamePair[0];

        var pairs = new NamePair[parameters.GetCount()];
        for (var i = 0; i < parameters.GetCount(); i++)
        {
            var parameter = parameters[i];
            pairs[i] = new NamePair(parameter.GetKey().ToString(), parameter.GetValue().GetText());
        }
        return pairs;
    }

    /// <summary>
    /// Handles three statement shapes and ignores the rest. A BindingContext adds default entries
    /// with no key. An ExportDefault adds its source key and one entry. An
    /// ExportNamedDeclarationNode expands either its declaration or its specifiers.
    /// </summary>
    internal static void CollectDeclarations(this Statement statement, List<Entry2> entries, HashSet<ExportKey> keys)
    {
        if ((object)statement is BindingContext)
        {
            var binding = (BindingContext)(object)statement;
            AddDeclaratorEntries(true, binding.GetDeclarator(), entries, default(ExportKey?));
            return;
        }
        if ((object)statement is ExportDefault)
        {
            var exportDefault = (ExportDefault)(object)statement;
            keys.Add(new ExportKey(exportDefault.GetSource().GetText(), new NamePair[0]));
            // The first field is the declaration's text, or null when there is no declaration or
            // GetNodeText finds no text.
            entries.Add(new Entry2(exportDefault.GetDeclaration() != null ? GetNodeText(exportDefault.GetDeclaration()) : null, new ExportKey(exportDefault.GetSource().GetText(), new NamePair[0]), StringTable5.Lookup(-844755688), null));
            return;
        }
        if ((object)statement is ExportNamedDeclarationNode)
        {
            var named = (ExportNamedDeclarationNode)(object)statement;
            var specifiers = named.GetItems();
            // With no specifiers, the declaration's bound names are added and keyed by the scope
            // text when a scope exists.
            if (specifiers.GetCount() == 0)
            {
                ExportKey? key;
                if (named.GetScope() != null)
                    key = new ExportKey(named.GetScope() != null ? named.GetScope().GetText() : null, new NamePair[0]);
                else
                    key = default(ExportKey?);
                AddDeclaratorEntries(false, (Declarator)named.GetDeclaration(), entries, key);
            }
            else
            {
                for (var i = 0; i < specifiers.GetCount(); i++)
                {
                    var specifier = specifiers[i];
                    // With a scope, the local name goes in the third field beside the scope key.
                    // Without one, it goes in the fourth field and the key is null.
                    if (named.GetScope() != null)
                        entries.Add(new Entry2(GetNodeText(specifier.GetExported()), new ExportKey(named.GetScope().GetText(), new NamePair[0]), GetNodeText(specifier.GetLocal()), null));
                    else
                        entries.Add(new Entry2(GetNodeText(specifier.GetExported()), default(ExportKey?), null, GetNodeText(specifier.GetLocal())));
                }
            }
            // The scope key is added once after the entries, whichever branch ran.
            if (named.GetScope() != null)
                keys.Add(new ExportKey(named.GetScope().GetText(), new NamePair[0]));
        }
    }

    /// <summary>
    /// With isDefault, every name is exported under one looked-up fixed name; otherwise each name
    /// exports as itself. A default declarator with no names still adds one entry built from two
    /// looked-up strings, while a non-default one adds nothing.
    /// </summary>
    private static void AddDeclaratorEntries(bool isDefault, Declarator declarator, List<Entry2> entries, ExportKey? key)
    {
        var names = GetDeclaratorNames(declarator);
        if (names.Count == 0)
        {
            if (isDefault)
            {
                entries.Add(new Entry2(StringTable5.Lookup(-844754321), default(ExportKey?), null, StringTable5.Lookup(-843814542)));
                return;
            }
        }
        else
        {
            for (var i = 0; i < names.Count; i++)
            {
                var name = names[i];
                var exported = isDefault ? StringTable5.Lookup(-844754321) : name.Value;
                entries.Add(new Entry2(exported, key, null, (string)name));
            }
        }
    }

    /// <summary>
    /// Only identifier patterns, binding identifiers and variable declarations yield names. Any
    /// other declarator gives an empty list.
    /// </summary>
    private static List<AttributeName2> GetDeclaratorNames(Declarator declarator)
    {
        var names = new List<AttributeName2>();
        if ((object)declarator is IdentifierPattern)
        {
            var pattern = (IdentifierPattern)(object)declarator;
            var name = pattern.GetCache() != null ? pattern.GetCache().GetName() : null;
            if (name != null)
                names.Add((AttributeName2)name);
        }
        else if ((object)declarator is BindingIdentifier)
        {
            var binding = (BindingIdentifier)(object)declarator;
            var name = binding.GetCache() != null ? binding.GetCache().GetName() : null;
            if (name != null)
                names.Add((AttributeName2)name);
        }
        else if ((object)declarator is VariableDeclaration)
        {
            CollectBoundNames((VariableDeclaration)(object)declarator, names);
        }
        return names;
    }

    /// <summary>
    /// Prefers a named source's name, then a literal's text, and otherwise returns null.
    /// </summary>
    private static string GetNodeText(this AstNode node)
    {
        var text = (object)node is ExpressionSource ? ((ExpressionSource)(object)node).GetName() : null;
        if (text != null)
            return text;

        var literal = (object)node as IdentifierNode;
        if (literal != null)
            return literal.GetText();
        return null;
    }

    internal static Handler2 CreateResolvedBase(CallSite callSite)
    {
        return new ResolvedReference(callSite);
    }

    /// <summary>
    /// A fresh visitor starts from privateNames as the outermost declared set. When that set is
    /// null, any private name outside a class body is reported.
    /// </summary>
    internal static void RunPrivateNameVisitor(this DeclarationNode2 declaration, ConverterContext converter, HashSet<PrivateNameNode> privateNames)
    {
        var visitor = new PrivateNameVisitor(converter, privateNames);
        visitor.Visit(declaration);
    }

    /// <summary>
    /// Pairs a resolved symbol with its built invocation. Deconstruct lets callers split the pair
    /// into two variables.
    /// </summary>
    internal struct ResolvedCallTarget
    {
        private Value2 symbol;
        private Invocation2 target;

        public ResolvedCallTarget(Value2 symbol, Invocation2 target)
        {
            // Assigning default first fully initializes the struct, which the language needs
            // before its own setter methods can be called.
            this = default(ResolvedCallTarget);
            SetSymbol(symbol);
            SetTarget(target);
        }

        public Value2 GetSymbol() => symbol;

        private void SetSymbol(Value2 value) => symbol = value;

        public Invocation2 GetTarget() => target;

        private void SetTarget(Invocation2 value) => target = value;

        public void Deconstruct(out Value2 symbol, out Invocation2 target)
        {
            symbol = GetSymbol();
            target = GetTarget();
        }
    }

    private sealed class ResolvedReference : Handler2
    {
        public ResolvedReference(CallSite callSite)
        {
            Site = callSite;
        }
    }

    /// <summary>
    /// Reports each private name missing from the current declared set. That set is replaced while
    /// a class body is walked.
    /// </summary>
    private sealed class PrivateNameVisitor : IVisitor2
    {
        private readonly ConverterContext converter;
        private HashSet<PrivateNameNode> declaredNames;

        public PrivateNameVisitor(ConverterContext converter, HashSet<PrivateNameNode> declaredNames)
        {
            this.converter = converter;
            this.declaredNames = declaredNames;
        }

        protected internal override object VisitPrivateName(PrivateNameNode node)
        {
            // A null set means there is no enclosing class body and no outer set, so the name is
            // reported.
            if (declaredNames == null || !declaredNames.Contains(node))
                ReportUndeclared(converter, node);
            return node;
        }

        /// <summary>
        /// Swaps in this body's declared names, plus those of enclosing bodies, for the walk and restores the previous set
        /// afterwards. Lookups use NameComparer equality.
        /// </summary>
        protected internal override object VisitClassBody(ClassBodyNode body)
        {
            var outer = declaredNames;
            declaredNames = new HashSet<PrivateNameNode>((IEqualityComparer<PrivateNameNode>)NameComparer.Instance);
            ResolutionHelpers.CollectPrivateNames(body, declaredNames);
            if (outer != null)
                declaredNames.UnionWith(outer);
            // Restoring only after the base walk lets nested bodies see this body's names, while
            // keeping them out of sibling bodies.
            base.VisitClassBody(body);
            declaredNames = outer;
            return body;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportUndeclared(ConverterContext converter, PrivateNameNode node)
        {
            Diagnostics2.ReportError(converter, string.Format(StringTable5.Lookup(-843814779), (object)node.GetIdentifier()));
        }
    }
}
