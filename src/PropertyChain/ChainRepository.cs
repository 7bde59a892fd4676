namespace IPropertyGrid.PropertyChain;

/// <summary>
/// Registered property chains and the issues remembered from their import
/// (parameter of ChainImportReport.ShowIfNeeded).
/// </summary>
public sealed class ChainRepository
{
}

/// <summary>
/// Kind of a remembered import issue (first member of ChainIssue).
/// </summary>
public enum ChainIssueKind
{
}
