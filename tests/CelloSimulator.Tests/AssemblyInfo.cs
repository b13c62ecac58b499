using Xunit;

// The tests share the program's UDP port and HTTP stand-ins, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
