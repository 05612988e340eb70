/*
 * Renders a diagnostic report as text and runs it as a task that advances in steps. ReportText
 * writes a fixed header, the report title, and one indented line per entry built from its index
 * text and its description, then a footer. ReportTask builds a ReportRunner from the report in
 * AsyncState the first time it runs and then calls Step once per run.
 */
using System;
using System.Text;

internal sealed partial class DiagnosticReport : ReportBase
{
	private sealed class ReportText
	{
		private readonly DiagnosticReport report;

		public override string ToString()
		{
			// Four-space indent, placed before the title line and before each entry line.
			string text = new string(' ', 4);
			StringBuilder stringBuilder = new StringBuilder(ResourceLookup.GetString(488503506));
			stringBuilder.Append(ResourceLookup.GetString(488503516)).AppendLine(ResourceLookup.GetString(488503536));
			stringBuilder.AppendLine(ResourceLookup.GetString(488305627));
			stringBuilder.Append(text).Append(ResourceLookup.GetString(488503551)).Append(report.Title).AppendLine();
			stringBuilder.AppendLine();
			for (int i = 0; i < report.Entries.Length; i++)
			{
				ReportEntry entry = report.Entries[i];
				stringBuilder.Append(text).AppendFormat(ResourceLookup.GetString(488566565), NumberFormatting.ToIndexText(i), entry.Describe(i)).AppendLine();
			}
			stringBuilder.AppendLine(ResourceLookup.GetString(488304939));
			return stringBuilder.ToString();
		}
	}

	private sealed class ReportTask : TaskStepBase
	{
		private TaskSettings settings;

		private ReportRunner runner;

		private RunnerState runnerState;

		protected override void ExecuteStep()
		{
			// The runner is created only on the first run; later runs after a reschedule reuse it
			// and its runnerState.
			if (runner == null)
			{
				DiagnosticReport report = (DiagnosticReport)AsyncState;
				runner = new ReportRunner(report.Entries, report.Title, settings);
				runnerState = runner.Start();
			}
			try
			{
				// Step returning true completes the task, false schedules another run, and an
				// exception from Step fails the task.
				if (runner.Step(runnerState))
				{
					Complete();
				}
				else
				{
					Reschedule();
				}
			}
			catch (Exception ex)
			{
				Fail(ex);
			}
		}
	}
}
