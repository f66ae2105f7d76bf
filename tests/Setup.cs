using Xunit;

// The engine stand-in is one static world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
