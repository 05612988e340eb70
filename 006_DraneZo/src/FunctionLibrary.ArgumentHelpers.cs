/*
 * Handles function arguments. ArgumentSelector converts the first or second argument depending on
 * a kind code, and ArgumentAppender adds a default second argument when parsing yields only one.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

internal sealed partial class FunctionLibrary : FunctionBase
{
  internal sealed class ArgumentSelector : ArgumentSelectorBase
  {
    public override ValueNode SelectArgument(
      int kind,
      ValueNode value,
      ValueConverter converter,
      ConversionContext context)
    {
      // Kind 12 selects index 0 and kind 13 selects index 1. Any other kind returns null without
      // converting, and a node lacking the chosen argument makes the list indexer throw.
      int num = -1;
      List<ValueNode> arguments = value.GetArguments();
      if (kind == 12)
        num = 0;
      else if (kind == 13)
        num = 1;
      return num >= 0 ? converter.Convert(arguments[num], context, context.GetEnvironment()) : (ValueNode) null;
    }
  }

  internal sealed partial class ArgumentAppender : FunctionBase.FunctionParser
  {
    private static FunctionLibrary.ArgumentAppender.AppendCache cache = new FunctionLibrary.ArgumentAppender.AppendCache();

    public override ValueNode AppendSecondArgument(
      ConversionContext context,
      string text,
      RenderEnvironment environment)
    {
      ValueNode node = base.AppendSecondArgument(context, text, environment);
      if (node.GetArguments().Count == 1)
      {
        ValueConverter converter = RenderEnvironment.GetConverter(13);
        node.GetArguments().Insert(1, converter.AppendSecondArgument(context, StringLookup.Get(-1127248400), environment));
      }
      return node;
    }
  }
}
