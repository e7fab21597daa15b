// Tests share the engine stand-in's static state: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
