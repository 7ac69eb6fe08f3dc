// The tests share one engine stand-in (its world, clock and PlayerPrefs), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
