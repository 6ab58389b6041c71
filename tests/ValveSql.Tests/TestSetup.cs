using Xunit;

// The program keeps its state in statics (StaticData, Comm.Constr) and one database file, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
