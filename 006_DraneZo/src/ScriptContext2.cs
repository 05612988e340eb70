/// <summary>
/// Hosts a script engine. Source text passes through a chain of CharScanner, ScriptTokenizer,
/// Tokenizer6 and ExpressionParser to become a program tree. Execute then sets the engine's strict
/// flag, timeout and permission set before it runs the tree and returns the engine's result. Parse
/// and run failures are wrapped in ScriptException, and in strict mode the engine's stack lines and
/// source location are appended. Handlers are multicast delegates updated without locks, and the
/// With methods return the same instance so settings can be chained.
/// </summary>
[System.Serializable]
internal sealed class ScriptContext2
{
	[System.Diagnostics.DebuggerStepThrough]
	private ScriptContext2(ElementFilter filter)
	{
		this.engine = new Engine(filter);
		this.permissions = new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None);
		this.SetTimeout(400);
		this.engine.__n3d10cfcd31aeb7b96c559e3f();
		this.SetEntries(new System.Collections.Generic.List<PageKey>());
	}

	private IRenderContext3 GetRenderContext()
	{
		ScriptContext2 context = this;
		IRenderContext3 result = context.engine.__n3d10cfcd31aeb7b96c559e3f();
		return result;
	}

	/// <summary>
	/// Null or empty source returns null without parsing. Otherwise any parser message throws
	/// ScopeException, even when a tree was produced, and the message text joins all parser
	/// messages with newlines.
	/// </summary>
	internal static VisitableNode6 ParseSource(string source, bool showSourceLines)
	{
		VisitableNode6 program = null;
		if (!string.IsNullOrEmpty(source))
		{
			ExpressionParser created = new ExpressionParser(new Tokenizer6(new ScriptTokenizer(new CharScanner(source))));
			created.SetShowSourceLines(showSourceLines);
			ExpressionParser parser = created;
			program = parser.ParseProgram().gwtq;
			if (parser.GetMessages() != null && parser.GetMessages().Count > 0)
			{
				throw new ScopeException(string.Join(System.Environment.NewLine, parser.GetMessages().ToArray()));
			}
		}
		return program;
	}

	public Operand ConvertValue(object source, System.Type type)
	{
		RegistryComponent component = this.GetRenderContext().ResolveService(type);
		object value = source;
		return component.GetInstance(value);
	}

	/// <summary>
	/// Returns true only when a non-null tree comes back, so empty source gives false with error
	/// left null. Any exception gives false with error set to its message.
	/// </summary>
	public static bool TryParse(string source, out string error)
	{
		bool result;
		try
		{
			error = null;
			bool flag = ScriptContext2.ParseSource(source, false) != null;
			result = flag;
		}
		catch (System.Exception x)
		{
			error = x.Message;
			bool flag = false;
			result = flag;
		}
		return result;
	}

	public Operand LoadFromReader(System.IO.TextReader reader)
	{
		return this.LoadFromText(reader.ReadToEnd());
	}

	/// <summary>
	/// Null text throws ArgumentException, and empty text returns null without running anything.
	/// The strict flag is passed on as the parser's showSourceLines setting, and parse failures are
	/// rethrown as ScriptException with the cause as inner exception.
	/// </summary>
	public Operand LoadFromText(string text)
	{
		VisitableNode6 program = null;
		if (text == null)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580835742), StringDecoder2.GetString(1580835747));
		}
		try
		{
			program = ScriptContext2.ParseSource(text, this.IsStrict());
		}
		catch (System.Exception x)
		{
			throw new ScriptException(StringDecoder2.GetString(1580835764), x);
		}
		if (program == null)
		{
			return null;
		}
		return this.Execute(program);
	}

	private Operand Execute(VisitableNode6 program)
	{
		if (program == null)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580835742), StringDecoder2.GetString(1580656938));
		}
		// The engine is reconfigured on every run, so changes made through WithStrict, WithTimeout
		// or the permission methods take effect on the next call.
		this.engine.bkgx(this.IsStrict());
		this.engine.bkgz(this.GetTimeout());
		this.engine.bkhb(this.permissions);
		this.engine.__nf9e747dbdd5c489f3dcdbdb1(null);
		// RaiseMessage is attached only in strict mode, so message and error handlers receive
		// engine events only when strict is on.
		if (this.IsStrict())
		{
			this.engine.bkgr(new System.EventHandler<TraversalEventArgs>(this.RaiseMessage));
		}
		try
		{
			try
			{
				this.engine.__n56c561691aeb901fd37c99a2(program);
			}
			catch (System.Security.SecurityException)
			{
				throw;
			}
			catch (ErrorInfoException ex)
			{
				string text = ex.Message;
				// When the error info is a ValueBinding2, the text of its value replaces the
				// exception message.
				if (ex.GetErrorInfo() is ValueBinding2)
				{
					string text2 = ex.GetErrorInfo().GetValue().ToString();
					text = text2;
				}
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				string value = string.Empty;
				if (this.IsStrict())
				{
					// Draining the stack puts the most recently pushed line first. The header line
					// is added only when at least one line was drained.
					while (this.engine.bkgt().Count > 0)
					{
						stringBuilder.AppendLine(this.engine.bkgt().Pop());
					}
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Insert(0, System.Environment.NewLine + StringDecoder2.GetString(1580835449) + System.Environment.NewLine);
					}
				}
				if (this.engine.bkgv().byrj() != null)
				{
					string text3 = System.Environment.NewLine + this.engine.bkgv().byrj().ToString() + System.Environment.NewLine + this.engine.bkgv().byrj().ekzb();
					value = text3;
				}
				string message = text;
				string arg = value;
				System.Text.StringBuilder stringBuilder2 = stringBuilder;
				string arg2;
				if (stringBuilder == null)
				{
					arg2 = null;
				}
				else
				{
					arg2 = stringBuilder2.ToString();
				}
				// The message is built as base text, then location text, then stack text; for
				// example, message "x" with no location and no stack gives just "x".
				string text4 = message + arg + arg2;
				throw new ScriptException(text4, ex);
			}
			catch (System.Exception error)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				string value = string.Empty;
				if (this.IsStrict())
				{
					while (this.engine.bkgt().Count > 0)
					{
						stringBuilder.AppendLine(this.engine.bkgt().Pop());
					}
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Insert(0, System.Environment.NewLine + StringDecoder2.GetString(1580835449) + System.Environment.NewLine);
					}
				}
				// Unlike the branch above, this one also checks that bkgv() itself is non-null
				// before reading the location.
				if (this.engine.bkgv() != null && this.engine.bkgv().byrj() != null)
				{
					value = System.Environment.NewLine + this.engine.bkgv().byrj().ToString() + System.Environment.NewLine + this.engine.bkgv().byrj().ekzb();
				}
				string message2 = error.Message;
				string arg3 = value;
				System.Text.StringBuilder stringBuilder3 = stringBuilder;
				string arg4;
				if (stringBuilder == null)
				{
					arg4 = null;
				}
				else
				{
					arg4 = stringBuilder3.ToString();
				}
				string text5 = message2 + arg3 + arg4;
				throw new ScriptException(text5, error);
			}
		}
		finally
		{
			// Detaching in finally keeps the handler from staying attached after a failed run.
			this.engine.bkgs(new System.EventHandler<TraversalEventArgs>(this.RaiseMessage));
		}
		// Reached only when execution did not throw; the result is read from the engine after the
		// run.
		return this.engine.__n519ffedfc2637b01f4fcee41();
	}

	/// <summary>
	/// Compare-and-swap loop: it builds the combined delegate from a snapshot and retries if
	/// another thread replaced the field in the meantime, so concurrent adds and removes lose no
	/// handlers.
	/// </summary>
	internal void AddMessageHandler(System.EventHandler<TraversalEventArgs> handler)
	{
		System.EventHandler<TraversalEventArgs> eventHandler = this.messageHandler;
		System.EventHandler<TraversalEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			System.EventHandler<TraversalEventArgs> value = (System.EventHandler<TraversalEventArgs>)System.Delegate.Combine(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<TraversalEventArgs>>(ref this.messageHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal void RemoveMessageHandler(System.EventHandler<TraversalEventArgs> handler)
	{
		System.EventHandler<TraversalEventArgs> eventHandler = this.messageHandler;
		System.EventHandler<TraversalEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			System.EventHandler<TraversalEventArgs> value = (System.EventHandler<TraversalEventArgs>)System.Delegate.Remove(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<TraversalEventArgs>>(ref this.messageHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal void AddErrorHandler(System.EventHandler<TraversalEventArgs> handler)
	{
		System.EventHandler<TraversalEventArgs> eventHandler = this.errorHandler;
		System.EventHandler<TraversalEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			System.EventHandler<TraversalEventArgs> value = (System.EventHandler<TraversalEventArgs>)System.Delegate.Combine(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<TraversalEventArgs>>(ref this.errorHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal void RemoveErrorHandler(System.EventHandler<TraversalEventArgs> handler)
	{
		System.EventHandler<TraversalEventArgs> eventHandler = this.errorHandler;
		System.EventHandler<TraversalEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			System.EventHandler<TraversalEventArgs> value = (System.EventHandler<TraversalEventArgs>)System.Delegate.Remove(eventHandler2, handler);
			eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<TraversalEventArgs>>(ref this.errorHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	internal System.Collections.Generic.List<PageKey> GetEntries()
	{
		ScriptContext2 context = this;
		System.Collections.Generic.List<PageKey> result = context.entries;
		return result;
	}

	private void SetEntries(System.Collections.Generic.List<PageKey> value)
	{
		this.entries = value;
	}

	public bool IsStrict()
	{
		ScriptContext2 context = this;
		bool result = context.strict;
		return result;
	}

	private void SetStrict(bool value)
	{
		this.strict = value;
	}

	public int GetTimeout()
	{
		ScriptContext2 context = this;
		int result = context.timeout;
		return result;
	}

	private void SetTimeout(int value)
	{
		this.timeout = value;
	}

	public System.Collections.Generic.List<string> GetPaths()
	{
		ScriptContext2 context = this;
		System.Collections.Generic.List<string> result = context.paths;
		return result;
	}

	public void SetPaths(System.Collections.Generic.List<string> value)
	{
		this.paths = value;
	}

	public ScriptContext2 WithStrict(bool value)
	{
		this.SetStrict(value);
		return this;
	}

	public ScriptContext2 WithTimeout(int value)
	{
		this.SetTimeout(value);
		return this;
	}

	/// <summary>
	/// The target must be a PropertySpec, or ScriptException is thrown. The engine is called with
	/// null as the second argument, and its result is returned.
	/// </summary>
	public Operand Invoke(Operand target, Operand[] arguments)
	{
		PropertySpec spec = target as PropertySpec;
		if (spec == null)
		{
			throw new ScriptException(StringDecoder2.GetString(1580835331));
		}
		this.engine.__n28ee4c80d8a147d1df36f80d(spec, null, arguments);
		return this.engine.__nb451b400941a4cd64ab1d736();
	}

	/// <summary>
	/// The three replacements run in sequence, so later ones see the output of earlier ones; the
	/// last one turns Environment.NewLine into a decoded string.
	/// </summary>
	public static string EscapeText(string text)
	{
		return text.Replace(StringDecoder2.GetString(1580711810), StringDecoder2.GetString(1580669046)).Replace(StringDecoder2.GetString(1580704890), StringDecoder2.GetString(1580835361)).Replace(System.Environment.NewLine, StringDecoder2.GetString(1580835384));
	}

	internal void RaiseMessage(object sender, TraversalEventArgs e)
	{
		if (this.messageHandler != null)
		{
			this.messageHandler(this, e);
		}
		// An entry matches when its row and column lie inclusively between the start and end of
		// the event's scope span, comparing rows first and then columns. For example, with a span
		// from row 3 column 5 to row 4 column 2, entry (3,7) is inside and (4,3) is outside. A
		// matching entry's non-empty text is run as a script on this same engine and must be
		// truthy. Find stops at the first match, so the error handler fires at most once per
		// event.
		if (this.errorHandler != null && this.GetEntries().Find((PageKey item) => (item.GetRow() > e.GetScope().byrj().ekyx().ekzf() || (item.GetRow() == e.GetScope().byrj().ekyx().ekzf() && item.GetColumn() >= e.GetScope().byrj().ekyx().ekzh())) && (item.GetRow() < e.GetScope().byrj().ekyz().ekzf() || (item.GetRow() == e.GetScope().byrj().ekyz().ekzf() && item.GetColumn() <= e.GetScope().byrj().ekyz().ekzh())) && (string.IsNullOrEmpty(item.GetText()) || this.LoadFromText(item.GetText()).IsTruthy())) != null)
		{
			this.errorHandler(this, e);
		}
	}

	/// <summary>
	/// Forwards straight to the error handler, with no entry filtering, and replaces the sender
	/// with this context.
	/// </summary>
	internal void RaiseError(object sender, TraversalEventArgs e)
	{
		if (this.errorHandler != null)
		{
			this.errorHandler(this, e);
		}
	}

	/// <summary>
	/// The new set only takes effect when the next Execute passes it to the engine.
	/// </summary>
	public ScriptContext2 WithFullTrust()
	{
		this.permissions = new System.Security.PermissionSet(System.Security.Permissions.PermissionState.Unrestricted);
		return this;
	}

	public ScriptContext2 WithNoPermissions()
	{
		this.permissions = new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None);
		return this;
	}

	public void AddSource(ResolverBase2 source)
	{
		this.GetRenderContext().RemoveChild(source);
	}

	/// <summary>
	/// The operand is cast to VariableScope, so any other operand type throws InvalidCastException.
	/// </summary>
	public void AddInput(Operand input)
	{
		Operand operand = input;
		this.engine.bkhh((VariableScope)operand);
	}

	private readonly Engine engine;

	private System.Security.PermissionSet permissions;

	private System.EventHandler<TraversalEventArgs> messageHandler;

	private System.EventHandler<TraversalEventArgs> errorHandler;

	/// <summary>
	/// Positions and condition texts that RaiseMessage checks; callers reach the list through
	/// GetEntries and change it in place.
	/// </summary>
	private System.Collections.Generic.List<PageKey> entries;

	private bool strict;

	private int timeout;

	private System.Collections.Generic.List<string> paths;
}
