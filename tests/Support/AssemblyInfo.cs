using Xunit;

// The tests share one settings file beside the test assembly, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
