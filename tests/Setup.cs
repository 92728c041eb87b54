using Xunit;

// The engine stand-in is static, as the engine is on the phone: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
