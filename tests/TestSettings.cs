using Xunit;

// Mono's WinForms runs one message loop per thread and is not safe to drive from several test
// collections at once: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
