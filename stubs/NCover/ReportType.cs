// Stand-in for NCover's report types, as the console's help lists them.
namespace NCover.Interfaces.Reporting
{
    /// <summary>
    /// How deep a report goes.
    /// </summary>
    public enum ReportType
    {
        None,
        FullCoverageReport,
        ModuleSummary,
        ModuleMethodSummary,
        ModuleNamespaceSummary,
        ModuleClassSummary,
        ModuleClassFunctionSummary,
        ModuleMethodFunctionSummary
    }
}
