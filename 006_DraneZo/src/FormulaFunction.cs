/*
 * Implements a script-engine constructor for regular expressions. Calls and constructions both
 * funnel into the private Evaluate, which chooses the pattern source and flags, creates an
 * instance for the new target and compiles a .NET Regex into it through InitializeInstance. The
 * CounterReader built in the constructor is exposed as the prototype property and is assigned as
 * the prototype of nodes made by CreateRegexNode, which wraps an already compiled Regex without
 * parsing. Both paths rebuild the Regex with the engine's timeout when one is configured and then
 * reset lastIndex to 0.
 */
using System;
using System.Text.RegularExpressions;

internal sealed partial class FormulaFunction : FunctionBase, IPathCombiner
{
   private static readonly StringValue FunctionName = new StringValue(StringTable2.GetString2(2121420507));

   private CounterReader context;

   internal FormulaFunction(EvaluationContext2 tree, CellReference name, ExpressionFunctionLibrary docContext, ObjectPrototype fontReplacer)
     : base(tree, name, FunctionName, Arity.Two, JsValueKind.Function)
   {
      this.Prototype = docContext;
      this.SetContext(new CounterReader(tree, name, this, fontReplacer));
      // Length reports 2, matching the pattern and flags arguments that Evaluate reads.
      this.LengthProperty = new ValueWrapper2((ScriptValue)2, ValueKind2.Configurable);
      this.PrototypeProperty = new ValueWrapper2((ScriptValue)this.GetContext(), ValueKind2.AllForbidden);
   }

   protected override void Initialize()
   {
      ArgumentSet properties = new ArgumentSet(1);
      // The Species key is bound to a native function that takes no arguments and returns its this
      // value unchanged, with undefined in the binding's second slot.
      properties[Keys2.Species] = new Binding(
         (ScriptValue)new NativeFunction(this.EngineContext, StringTable2.GetString2(2121107640), (thisValue, arguments) => thisValue, 0, ValueKind2.Configurable),
         ScriptValue.Undefined,
         ValueKind2.Configurable);
      this.DefineProperties(properties);
   }

   public override ScriptValue Invoke(ScriptValue thisValue, ScriptValue[] arg)
   {
      // A plain call passes its this value as newTarget; when that is undefined, Evaluate
      // substitutes this constructor.
      return this.Evaluate(arg, thisValue);
   }

   public ResultValue2 Evaluate(ScriptValue[] prms)
   {
      return this.Evaluate(prms, (ScriptValue)this);
   }

   ResultValue2 IPathCombiner.Combine(ScriptValue[] prms, ScriptValue newTarget)
   {
      return this.Evaluate(prms, newTarget);
   }

   private ResultValue2 Evaluate(ScriptValue[] prms, ScriptValue newTarget)
   {
      ScriptValue pattern = ValueArrayExtensions.GetOrDefault(prms, 0);
      ScriptValue flags = ValueArrayExtensions.GetOrDefault(prms, 1);
      bool patternIsRegExp = ValueChecks.IsRegExp(pattern);
      // A call without a new target returns the pattern object itself, not a copy, when it is
      // already a regular expression, no flags were given, and its constructor property is this
      // function.
      if (ValueChecks.IsUndefined(newTarget))
      {
         newTarget = this;
         if (patternIsRegExp && ValueChecks.IsUndefined(flags))
         {
            ScriptValue constructor = pattern.GetProperty((ScriptValue)Constant.Constructor);
            if ((object)newTarget == (object)constructor)
            {
               return (ResultValue2)pattern;
            }
         }
      }

      ScriptValue source;
      ScriptValue resolvedFlags;
      // Source and flags come from an existing CounterStore's stored values, else from the source
      // and flags properties of another regexp-like object, else from the raw arguments; explicit
      // flags that are not undefined override the pattern's own flags in every case.
      CounterStore existing = pattern as CounterStore;
      if ((object)existing != null)
      {
         source = (ScriptValue)existing.GetSource();
         resolvedFlags = ValueChecks.IsUndefined(flags) ? (ScriptValue)existing.GetFlags() : flags;
      }
      else if (patternIsRegExp)
      {
         source = pattern.GetProperty((ScriptValue)CounterReader.Source);
         resolvedFlags = ValueChecks.IsUndefined(flags) ? pattern.GetProperty((ScriptValue)CounterReader.Flags) : flags;
      }
      else
      {
         source = pattern;
         resolvedFlags = flags;
      }

      CounterStore instance = this.CreateInstance(newTarget);
      return this.InitializeInstance(instance, source, resolvedFlags);
   }

   private ResultValue2 InitializeInstance(CounterStore instance, ScriptValue pattern, ScriptValue flags)
   {
      // An undefined or empty pattern is replaced with a fixed default source, so the parser never
      // receives an empty source.
      string source = ValueChecks.IsUndefined(pattern) ? string.Empty : ValueConverter.ConvertToString(pattern);
      if (string.IsNullOrEmpty(source))
      {
         source = StringTable2.GetString2(2121116437);
      }

      string flagText = ValueChecks.IsUndefined(flags) ? string.Empty : ValueConverter.ConvertToString(flags);
      try
      {
         RegexParserOptions parserOptions = new RegexParserOptions();
         string flagSuffix = (object)flags != null ? flags.ToString() : null;
         // The parser is given the source between two copies of the same delimiter string,
         // followed by the raw flags text, while BuildRegex receives the bare source and the
         // converted flag text.
         RegexParser parser = new RegexParser(StringTable2.GetString2(2122301610) + source + StringTable2.GetString2(2122301610) + flagSuffix, parserOptions);
         instance.SetRegex(parser.BuildRegex(source, flagText, parserOptions.GetRegexOptions()));
         // With a positive timeout, the Regex is recreated from its pattern text and options so
         // that matching is bounded by the engine's timeout; a zero or negative timeout keeps the
         // regex as built.
         if (this.EngineContext.GetEngine().GetOptions().GetRegexTimeout().Ticks > 0L)
         {
            instance.SetRegex(new Regex(instance.GetRegex().ToString(), instance.GetRegex().Options, this.EngineContext.GetEngine().GetOptions().GetRegexTimeout()));
         }
      }
      catch (Exception ex)
      {
         // A failure while parsing or constructing the pattern is reported to the script as a
         // SyntaxError that carries the exception's message.
         ErrorReporter.ThrowSyntaxError(this.CurrentSession, ex.Message);
      }

      instance.SetFlags(flagText);
      instance.SetSource(source);
      ResetLastIndex(instance);
      return instance;
   }

   public CounterStore CreateRegexNode(Regex finalRegex, string source, string flags)
   {
      // Builds an instance from an already compiled Regex together with its source and flags;
      // these strings are stored as given, without parsing or validation.
      CounterStore node = new CounterStore(this.GetEvaluationContext());
      node.Prototype = this.GetContext();
      node.SetFlags(flags);
      node.SetSource(source);
      if (this.EngineContext.GetEngine().GetOptions().GetRegexTimeout().Ticks > 0L)
      {
         node.SetRegex(new Regex(finalRegex.ToString(), finalRegex.Options, this.EngineContext.GetEngine().GetOptions().GetRegexTimeout()));
      }
      else
      {
         node.SetRegex(finalRegex);
      }

      ResetLastIndex(node);
      return node;
   }

   private static void ResetLastIndex(CounterStore level)
   {
      // Every instance gets lastIndex as an own writable property whose value is 0.
      level.DefineOwnPropertyHook(CounterStore.LastIndex, new ValueWrapper2((ScriptValue)0, ValueKind2.Writable));
   }

   public CounterReader GetContext()
   {
      return this.context;
   }

   private void SetContext(CounterReader builder)
   {
      this.context = builder;
   }
}
