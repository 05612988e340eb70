/*
 * Exports a document with one of two exporter kinds, chosen from the format given at construction.
 * It then queues follow-up steps on the context's scheduler and returns completion.gnfw(). Execute
 * builds the exporter and runs it inside two disposable scopes from the context, then calls
 * RunExportTask. ExportNode always uses dhx and gathers the nodes it yields under a new node from
 * the owner document. WriteLines and WriteLinesWithNewline use whichever exporter was set last, so
 * Execute or ExportNode must run before them.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo;

internal sealed class ExportCommand : IContentTree
{
	private kzt source;
	private IReadContext context;
	private IBitReader presenter;
	private vqk exporter;
	private gjd format;

	public IBitReader GetPresenter()
	{
		return presenter;
	}

	public void SetPresenter(IBitReader value)
	{
		presenter = value;
	}

	public bool IsSecondarySource()
	{
		return source == kzt.gkic;
	}

	public ExportCommand(kzt from, IReadContext owner, string export_format)
	{
		source = from;
		context = owner;
		// The format string is converted to gjd once, here. CreateExporter compares against this
		// stored value on every Execute.
		format = (gjd)export_format;
	}

	private void CreateExporter()
	{
		// Four wzf values select lpy. Any other format, including an unrecognised one, falls back
		// to dhx.
		if (PropertyKeys.wzf.frmi == format || PropertyKeys.wzf.frml == format || PropertyKeys.wzf.frmk == format || PropertyKeys.wzf.frmm == format)
		{
			exporter = new lpy(context);
		}
		else
		{
			exporter = new dhx(context);
		}
	}

	internal vqk GetExporter()
	{
		return exporter;
	}

	public iwh Execute(irt idoc)
	{
		return this.Execute(idoc, CancellationToken.None);
	}

	public iwh Execute(irt idoc, CancellationToken cancellationToken)
	{
		CreateExporter();
		// The action built from context.cisj().fjjn and the token from cisi() stay open only while
		// the exporter runs. Both are disposed before RunExportTask starts.
		using (bmi.arfl(new Action<int>(context.cisj().fjjn)))
		{
			using (iqx inputToken = context.cisi().gski())
			{
				exporter.__n7c39b6e4ae2e2afcbffec56f(idoc, cancellationToken);
			}
		}
		return RunExportTask();
	}

	public lad ExportNode(irt idoc, ChildNode imageOwner)
	{
		// This replaces any exporter set by Execute, so later WriteLines calls go to this dhx.
		exporter = new dhx(context);
		IEnumerable<ChildNode> nodes = GetExporter().__n4ed89af577fe3d38025a14ee(idoc, imageOwner as IElementNode);
		lad result = imageOwner.OwnerDocument.brcy();
		foreach (ChildNode current in nodes)
		{
			result.fcur(current);
		}
		return result;
	}

	public iwh RunExportTask()
	{
		IXmlDocumentNode document = context.ActiveDocument;
		bps scheduler = context.cism();
		znv completion = new znv();
		// pwk.ecim combines the three actions, and they are scheduled together with zao.gkjm. Only
		// the third action calls completion.gnfz.
		qrr tasks = pwk.ecim(new Action[3]
		{
			delegate
			{
				document.brdy(ResourceStrings.dsku(9279319));
				context.cisi().gskf(ResourceStrings.dsku(9279301));
				scheduler.arxp(delegate
				{
					wmb.wmc options = new wmb.wmc();
					options.fokt(true);
					options.fokv(false);
					document.__n21233144a4c9074efb59e6d0(wmb.fokn(options));
				}, zao.gkjk, document);
			},
			delegate
			{
				// Waits until document.fctt no longer holds fcwi, then repeats the same brdy/gskf
				// calls before reporting the outcome to completion.
				scheduler.arxr(() => !document.fctt.cehf(ChildNode.uha.fcwi)).cgjv(delegate(iwh t)
				{
					document.__n21233144a4c9074efb59e6d0(wmb.fokp(t.cgjm()));
					document.brdy(ResourceStrings.dsku(9279319));
					context.cisi().gskf(ResourceStrings.dsku(9279301));
					document.brdy(ResourceStrings.dsku(9279271));
					context.cisi().gskf(ResourceStrings.dsku(9279248));
					if (t.cgjk())
					{
						// Only the first inner exception reaches completion; any others are
						// dropped.
						completion.gnfx(t.cgjm().InnerExceptions[0]);
					}
					else if (t.cgji())
					{
						completion.gnfy();
					}
				}, zlc.ExecuteSynchronously);
			},
			delegate
			{
				scheduler.arxp(delegate
				{
					document.brdy(ResourceStrings.dsku(9279271));
					context.cisi().gskf(ResourceStrings.dsku(9279248));
					wwj.wwk options = new wwj.wwk();
					options.fokt(true);
					options.fokv(false);
					wmb ev = wwj.fqgs(options);
					tea val = tgw.ewwj(document);
					if (val != null)
					{
						val.__n52f8ea2c0a229fda28558d07(ev);
					}
					else
					{
						context.Window.__n21233144a4c9074efb59e6d0(ev);
					}
				}, zao.gkjk, document);
				// fcwj is set between the two scheduled calls. fcwk and completion.gnfz follow
				// only once the second call runs.
				document.fctt.cehg(ChildNode.uha.fcwj);
				scheduler.arxp(delegate
				{
					document.fctt.cehg(ChildNode.uha.fcwk);
					completion.gnfz();
				}, zao.gkjk, document);
			}
		});
		// Applies the same outcome handling as the second action, but to the combined task.
		scheduler.arxp((pwk)tasks, zao.gkjm, document).firl(delegate(vkf t)
		{
			document.__n21233144a4c9074efb59e6d0(wmb.fokp(t.firi()));
			document.brdy(ResourceStrings.dsku(9279319));
			context.cisi().gskf(ResourceStrings.dsku(9279301));
			document.brdy(ResourceStrings.dsku(9279271));
			context.cisi().gskf(ResourceStrings.dsku(9279248));
			if (t.firh())
			{
				completion.gnfx(t.firi().InnerExceptions[0]);
			}
			else if (t.firf())
			{
				completion.gnfy();
			}
		}, snh.ExecuteSynchronously);
		return completion.gnfw();
	}

	public void WriteLines(string[] ids)
	{
		foreach (string text in ids)
		{
			GetExporter().__n8873c282bcb915c3ffac078e(text);
		}
	}

	public void WriteLinesWithNewline(string[] ids)
	{
		foreach (string text in ids)
		{
			GetExporter().__n8873c282bcb915c3ffac078e(text);
		}
		// The carriage return is written once after all ids, not after each one. An empty array
		// writes only the carriage return.
		GetExporter().__n8873c282bcb915c3ffac078e('\r'.ToString());
	}
}
