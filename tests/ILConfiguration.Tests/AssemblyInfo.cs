// Windows Forms under Mono wants one thread: the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
