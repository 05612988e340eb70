/*
 * Drives the output of a document session. Items are routed to a writer sink, and named handlers
 * are matched through a module registry. At most one state machine, a page handler or a renderer,
 * stays open between calls. A Remove call opens that machine, and the next Add call or EndSession
 * completes it. EndSession drains the current block's leftovers and finishes the writer.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Implicit;
using DraneZo.Text;

namespace DraneZo.Implicit
{
	internal sealed class ResourceLoader6 : RenderHostBase
	{
		private IModuleBuilder moduleBuilder;

		protected ItemSequence2 Writer;
		private RecordBuffer recordBuffer = new RecordBuffer();

		private ModuleRegistry moduleRegistry;

		private Expression2 currentBlock;

		private IStateMachine activeStateMachine;

		/// <summary>
		/// Counter behind NextId; the first id is "AUTO_TEXT_REC_1".
		/// </summary>
		private int idCounter;

		private bool enabled = true;

		public ResourceLoader6(DocumentContext2 context, string fileName, Stream stream)
			: base(context)
		{
			CreateWriter(context, fileName, stream);
			// If the engine supplies no builder, a ProcessorRegistry is used instead.
			moduleBuilder = context.GetEngine().bqek();
			if (moduleBuilder == null)
			{
				moduleBuilder = new ProcessorRegistry();
			}
			moduleRegistry = new ModuleRegistry();
			enabled = context.IsEngineLocked();
		}

		protected void CreateWriter(DocumentContext2 d, string fileName, Stream stream)
		{
			this.Writer = new StreamWriterSink(d, fileName, Registry, stream);
		}

		public ItemSequence2 GetWriter()
		{
			return Writer;
		}

		public IModuleBuilder GetConfig()
		{
			return moduleBuilder;
		}

		public ModuleRegistry GetRegistry()
		{
			return moduleRegistry;
		}

		public override RecordBuffer GetDefaultVm()
		{
			return recordBuffer;
		}

		public bool IsEnabled()
		{
			return enabled;
		}

		public override void BeginSession()
		{
		}

		public override void AddMbkListener(Expression2 expression)
		{
			CultureInfo cultureInfo = expression.dpah();
			if (cultureInfo != null)
			{
				Writer.OnCultureChanged(cultureInfo);
			}
		}

		private void CompleteActiveState(ITimingValues lastOperator)
		{
			if (activeStateMachine != null)
			{
				activeStateMachine.HandleInput(lastOperator);
				activeStateMachine.OnAfterMove();
				activeStateMachine = null;
			}
		}

		public override void AddPxmListener(Declaration2 declaration)
		{
			EnterBlock(declaration);
		}

		/// <summary>
		/// Records the containing block. Its entries, and those of dpab, are written out only when
		/// no state machine is open. Any open machine is then completed with the block's initial
		/// page number before the numbering advances.
		/// </summary>
		private void EnterBlock(NumberingBase numbering)
		{
			currentBlock = numbering.GetContainingBlock();
			if (activeStateMachine == null)
			{
				EmitEntries(currentBlock.GetEntries());
				if (currentBlock.dpab() != null)
				{
					EmitEntries(currentBlock.dpab().GetEntries());
				}
			}
			CompleteActiveState(numbering.GetInitialPageNumber());
			numbering.UpdateCurrentValue();
		}

		private void EmitEntries(List<INamedItem> items)
		{
			INamedItem namedItem = default(INamedItem);
			foreach (INamedItem item in items)
			{
				namedItem = item;
				Dispatch(new SourceAdapter2(namedItem));
			}
		}

		public override void RemovePxmListener(Declaration2 declaration)
		{
			if (declaration.elpd())
			{
				// Only declarations for which elpd is true open a page handler. OnBeforeMove runs
				// before it becomes the active machine.
				DocumentPageHandler pageHandler = GetConfig().__n4c121d1b09c6da832acaed4b(this, declaration);
				pageHandler.OnBeforeMove();
				activeStateMachine = pageHandler;
			}
		}

		public override void AddObcListener(ExternalGraphic graphic)
		{
			EnterBlock(graphic);
		}

		public override void RemoveObcListener(ExternalGraphic graphic)
		{
			PageRenderer12 renderer = GetConfig().__n3aedd0d57204a0a07a5dad11(this, graphic);
			renderer.OnBeforeMove();
			activeStateMachine = renderer;
		}

		public void WriteEntry(NumberingBase numbering, int index)
		{
			recordBuffer.Record(numbering, index);
		}

		public override void EndSession()
		{
			// Passing null completes any open machine without a last operator.
			CompleteActiveState(null);
			if (currentBlock != null)
			{
				List<NamedElement> list = currentBlock.dpaf();
				if (list != null)
				{
					// Elements are removed from the block's own list as they are dispatched, so
					// the list is empty afterwards.
					while (list.Count > 0)
					{
						NamedElement anObject = list[0];
						list.RemoveAt(0);
						Identifier identifier = new Identifier(anObject);
						Dispatch(identifier);
					}
				}
				ObjectCollector2 anObject2 = currentBlock.dpag();
				if (anObject2 != null)
				{
					TreeNode treeNode = new TreeNode(anObject2);
					Dispatch(treeNode);
					// A tree node without items is still handed to the writer here.
					if (!treeNode.HasItems())
					{
						Writer.Accept(treeNode);
					}
				}
				moduleRegistry.Complete(currentBlock.__n4f2bc02c655fedff825c84d9());
			}
			Writer.Finish();
		}

		/// <summary>
		/// A symbol provider is checked name by name. Registered handlers are collected into it;
		/// names without handlers are reported through the resolved service and left waiting in the
		/// registry. The provider is written only if it ends up with items, while other items are
		/// written at once.
		/// </summary>
		private void Dispatch(IIdentified item)
		{
			if (item is ISymbolProvider provider)
			{
				foreach (string name in provider.Names())
				{
					List<LayoutNode9> list = moduleRegistry.GetHandlers(name);
					if (list != null && list.Count != 0)
					{
						provider.Collect(name, list);
						continue;
					}
					ServiceResolver.ResolveService(GetContext().GetStateHolder()).__nd42f9f701122fa058d1520e3(this, item.GetLabel(), name);
					moduleRegistry.AddWaiter(name, provider);
				}
				if (provider.HasItems())
				{
					Writer.Accept(item);
				}
			}
			else
			{
				Writer.Accept(item);
			}
		}

		public string NextId()
		{
			idCounter++;
			return "AUTO_TEXT_REC_" + idCounter;
		}

		public void RegisterItem(string name, LayoutNode9 node)
		{
			moduleRegistry.Register(name, node);
		}

		public void Unregister(string name)
		{
			moduleRegistry.MarkPending(name);
		}

		public void Reset(string name)
		{
			moduleRegistry.Complete(name);
		}

		public bool Contains(string name)
		{
			return moduleRegistry.IsCompleted(name);
		}

		public void Add(LayoutNode9 node)
		{
			moduleRegistry.NotifyDependents(node);
		}

		public List<LayoutNode9> GetItems(string name)
		{
			return moduleRegistry.GetHandlers(name);
		}

		public void Store(string name, ISymbolProvider provider)
		{
			moduleRegistry.AddWaiter(name, provider);
		}
	}
}
