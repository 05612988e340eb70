/// <summary>
/// Класс для компиляции выражения (операторов).
/// </summary>
internal abstract class StatementConverter
{
	#region Поля.

	/// <summary>
	/// The syntax node being translated. It is fixed at construction and read by Translate,
	/// GetScope and the subclass TranslateCore.
	/// </summary>
	internal readonly AstNode Statement;
	/// <summary>
	/// Set after the first Translate call has run OnInitialize, so initialization happens once per
	/// converter instance, not once per translation.
	/// </summary>
	private bool initialized;

	#endregion

	#region Конструкторы.

	/// <summary>
	/// Инициализирует новый объект класса StatementConverter.
	/// </summary>
	/// <param name="expression">Инструкция, которую нужно скомпилировать.</param>
	protected StatementConverter(AstNode expression)
	{
		Statement = expression;
	}

	#endregion

	#region Методы.

	/// <summary>
	/// Компилирует выражение.
	/// </summary>
	/// <param name="visitor">Контекст выполнения операций компиляции.</param>
	/// <returns>Описание компиляции.</returns>
	public EncodedResult Translate(EvalContext2 visitor)
	{
		// отладочная информация
		if (Statement.GetNodeType() != NodeKind3.BlockStatement)
		{
			// Block statements skip this recording. Every other node kind records its position and
			// itself before anything else runs, including the interruption check below.
			visitor.RecordPosition(Statement);
			visitor.RecordStatement(Statement);
		}

		// OnInitialize runs before the interruption check, so an interrupted first call still
		// initializes. The flag is set only after the hook returns, so a hook that throws leaves
		// it false and runs again on the next call.
		if (!initialized)
		{
			OnInitialize(visitor);
			initialized = true;
		}

		// When an interruption is requested, a non-transparent statement is not translated. It
		// yields a Normal result carrying Undefined and the statement itself.
		if (visitor.Interruption != null &&
			visitor.Interruption.IsRequested() &&
			!IsTransparent())
		{
			return new EncodedResult(
				EncodingKind.Normal,
				ScriptValue.Undefined,
				Statement);
		}
		// Reached only after recording, one-time initialization and the interruption check.
		return TranslateCore(visitor);
	}

	/// <summary>
	/// Defaults to false. A subclass returning true still reaches TranslateCore while an
	/// interruption is requested.
	/// </summary>
	internal virtual bool IsTransparent()
	{
		return false;
	}
	/// <summary>
	/// Возвращает расположение компилируемой инструкции.
	/// </summary>
	/// <returns>Расположение инструкции.</returns>
	public ErrorContext GetScope()
	{
		// Read from the statement node on each call; nothing is cached here.
		return Statement.Location;
	}

	/// <summary>
	/// Выполняет дополнительные инициализации при первом обращении к <see cref="Translate"/>.
	/// </summary>
	/// <param name="visitor">Контекст выполнения операций компиляции.</param>
	protected virtual void OnInitialize(EvalContext2 visitor)
	{
	}

	/// <summary>
	/// Maps a node's kind to its converter by casting the node to the matching node type. A node
	/// whose runtime type disagrees with its kind makes the cast throw InvalidCastException. ForIn
	/// and ForOf statements share one converter type.
	/// </summary>
	protected internal static StatementConverter Create(AstNode node)
	{
		switch (node.GetNodeType())
		{
			case NodeKind3.BlockStatement:
				return new ElementLayoutProcessor((BlockStatementNode)node);

			case NodeKind3.BreakStatement:
				return new EncodingHandler((EncodingOptions)node);

			case NodeKind3.ContinueStatement:
				return new ErrorResultFactory((ContinueStatementNode)node);

			case NodeKind3.DoWhileStatement:
				return new DoWhileStatementConverter((DoWhileStatementNode)node);

			case NodeKind3.EmptyStatement:
				return new EmptyStatementConverter((EmptyStatementNode)node);

			case NodeKind3.ExpressionStatement:
				return new ExpressionStatementConverter((ExpressionStatementNode)node);

			case NodeKind3.ForStatement:
				return new ForStatementConverter((ForStatementNode)node);

			case NodeKind3.ForInStatement:
				return new XPathStepBinding((ForInStatementNode)node);

			case NodeKind3.IfStatement:
				return new IfStatementConverter((IfStatementNode)node);

			case NodeKind3.LabeledStatement:
				return new LabeledStatementConverter((LabeledStatementNode)node);

			case NodeKind3.ReturnStatement:
				return new ReturnStatementConverter((ReturnStatementNode)node);

			case NodeKind3.SwitchStatement:
				return new SwitchStatementConverter((SwitchStatementNode)node);

			case NodeKind3.FunctionDeclaration:
				return new FunctionDeclarationConverter((FunctionDeclarationNode)node);

			case NodeKind3.DebuggerStatement:
				return new DebuggerStatementConverter((DebuggerStatementNode)node);

			case NodeKind3.VariableDeclaration:
				return new VariableDeclarationConverter((ArrayNode)node);

			case NodeKind3.ForOfStatement:
				return new XPathStepBinding((ForOfStatementNode)node);

			case NodeKind3.ThrowStatement:
				return new ThrowStatementConverter((ThrowStatementNode)node);

			case NodeKind3.TryStatement:
				return new TryStatementConverter((TryStatementNode)node);

			case NodeKind3.WhileStatement:
				return new WhileStatementConverter((WhileStatementNode)node);

			case NodeKind3.WithStatement:
				return new WithStatementConverter((WithStatementNode)node);

			case NodeKind3.ClassDeclaration:
				return new ClassDeclarationConverter((ElementWrapper)node);

			case NodeKind3.ExportNamedDeclaration:
				return new ExportNamedDeclarationConverter((ExportNamedDeclarationNode)node);

			case NodeKind3.ExportAllDeclaration:
				return new ExportAllDeclarationConverter((ExportAllDeclarationNode)node);

			case NodeKind3.ExportDefaultDeclaration:
				return new ExportDefaultDeclarationConverter((ExportDefaultDeclarationNode)node);

			case NodeKind3.ImportDeclaration:
				return new ImportDeclarationConverter((ImportDeclarationNode)node);

			default:
				// An unknown kind is passed to ErrorReporter.Report with the kind formatted into
				// the message. If that call returns, the result is null.
				ErrorReporter.Report(
					StringTable2.GetString2(2122290902),
					string.Format(
						StringTable2.GetString2(2121093274),
						node.GetNodeType()));
				return null;
		}
	}

	protected abstract EncodedResult TranslateCore(EvalContext2 context);

	/// <summary>
	/// Gives a shortcut for a return statement whose argument is a literal, yielding a Return
	/// result that holds the literal's value. Any other statement, a non-literal argument, or a
	/// literal for which ConstantFactory gives no value returns null.
	/// </summary>
	internal static EncodedResult CreateForLabel(StatementNode expression)
	{
		if (expression is ReturnStatementNode returnStatement &&
			returnStatement.GetArgument() is LiteralToken literal)
		{
			ScriptValue x = ConstantFactory.CreateValue(literal);
			if (x != null)
				return new EncodedResult(EncodingKind.Return, x, returnStatement);
		}

		return null;
	}

	#endregion
}
