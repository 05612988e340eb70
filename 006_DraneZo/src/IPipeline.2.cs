/*
 * Pipeline configured from a list of steps and options, extended with stages, and controlled
 * through Start and Finish calls.
 */
using System.Collections.Generic;

interface IPipeline
{
    void Configure(List<PipelineStep> steps, PipelineOptions options);
    void AddStage(IStage stage);
    void Start();
    void Finish();
}
