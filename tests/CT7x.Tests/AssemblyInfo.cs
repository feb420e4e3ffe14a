using Xunit;

// The tests share one RootWorkItem (the program's container), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
