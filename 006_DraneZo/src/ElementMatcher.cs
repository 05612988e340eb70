/*
 * Argument handler that, when IsHostFlagY is set, looks for a revision-3 ConfigTable in one of two
 * places: the first pending pair's table, or a table popped from the value stack. It then replaces
 * the value stack view with a fixed run of operators and values built from that table's used
 * indices. It returns true when there is nothing to do and false after rewriting the view.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementMatcher : ArgumentHandler
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580220480);
	}

	public override bool Evaluate(ExecutionContext context)
	{
		bool result;
		bool notEnabled = !context.IsHostFlagY();
		if (notEnabled)
		{
			result = true;
		}
		else
		{
			ConfigTable table = null;
			int revision = -1;
			bool isPending = false;
			ProtocolMessage message = null;
			StringLiteral literal = new StringLiteral(StringDecoder2.GetString(1580220526), true);
			bool hasPending = context.GetBindingTable().GetPendingTable().EntryCount() > 0;
			if (hasPending)
			{
				object[] pair = context.GetBindingTable().GetPendingTable().GetFirstPair();
				bool hasPair = pair != null;
				if (hasPair)
				{
					message = (ProtocolMessage)pair[0];
					table = (ConfigTable)pair[1];
					revision = table.GetRevision();
					// Only revision 3 is accepted. A pending table at any other revision falls
					// through to the stack lookup below, but its message is kept for later.
					bool wrongRevision = revision != 3;
					if (wrongRevision)
					{
						table = null;
					}
					else
					{
						isPending = true;
					}
				}
			}
			bool noTable = table == null;
			if (noTable)
			{
				bool canPop = context.GetCount() > 0 && context.IsPeek(new Type[]
				{
					typeof(ConfigTable)
				});
				if (canPop)
				{
					// The candidate is popped before its revision is checked, so a table at any
					// other revision is taken off the stack and dropped.
					ConfigTable candidate = context.PopTable();
					revision = candidate.GetRevision();
					bool rightRevision = revision == 3;
					if (rightRevision)
					{
						table = candidate;
					}
				}
			}
			bool stillNoTable = table == null;
			if (stillNoTable)
			{
				result = true;
			}
			else
			{
				ArrayNode entries = table.GetNode(StringDecoder2.GetString(1580571784));
				List<uint> usedIndices = FontSubsetter3.GetUsedIndices(entries);
				if (isPending)
				{
					ConfigTable childTable = table.GetChildTable(StringDecoder2.GetString(1580572541));
					// A pending table needs no work once its child table holds at least as many
					// entries as there are used indices, for example 12 entries for 10 indices.
					bool complete = childTable.EntryCount() >= usedIndices.Count;
					if (complete)
					{
						return true;
					}
				}
				string codes = FontSubsetter3.CodesToString(usedIndices);
				// Clearing first makes the appended items the whole content of the view. After
				// ApplyTargetAction comes the pending pair's message, or the literal when there
				// was none.
				context.GetValueStackView().Clear();
				((ObjectArrayList)context.GetValueStackView()).Append(new TextRun5());
				((ObjectArrayList)context.GetValueStackView()).Append(new TextSegment2(codes, false));
				((ObjectArrayList)context.GetValueStackView()).Append(new ArcOperator());
				((ObjectArrayList)context.GetValueStackView()).Append(new IntegerValue6(100));
				((ObjectArrayList)context.GetValueStackView()).Append(new IntegerValue6(100));
				((ObjectArrayList)context.GetValueStackView()).Append(new ByteOperation());
				((ObjectArrayList)context.GetValueStackView()).Append(new ApplyTargetAction());
				bool hasMessage = message != null;
				if (hasMessage)
				{
					((ObjectArrayList)context.GetValueStackView()).Append(message);
				}
				else
				{
					((ObjectArrayList)context.GetValueStackView()).Append(literal);
				}
				bool notPending = !isPending;
				// Only a table taken from the stack gets the three extra operators and the
				// literal, and that table is then pushed back onto the context as a
				// ProtocolMessage.
				if (notPending)
				{
					((ObjectArrayList)context.GetValueStackView()).Append(new SerializableValueHandler());
					((ObjectArrayList)context.GetValueStackView()).Append(new ObjectReferenceRecord());
					((ObjectArrayList)context.GetValueStackView()).Append(new ChainFilter());
					((ObjectArrayList)context.GetValueStackView()).Append(literal);
					context.Push((ProtocolMessage)table);
				}
				result = false;
			}
		}
		return result;
	}
}
