using CommonLib;

namespace IPropertyGrid.PropertyChain;

/// <summary>
/// One column of a property chain. A path's value for the column is the
/// path's entry at Index.
/// </summary>
public sealed class ChainColumn(
    int index,
    string propertyName,
    string prompt)
{
    /// <summary>
    /// Index is the position within each ChainPath, not the Excel column number.
    /// </summary>
    public int Index { get; } = index;
    public string PropertyName { get; } = propertyName;
    public string Prompt { get; } = prompt;
}

/// <summary>
/// One registered property chain: a sheet of the chain XLSX with its
/// columns and paths.
/// </summary>
public sealed class ChainDefinition(
    string sheetName,
    IReadOnlyList<ChainColumn> columns,
    IReadOnlyList<ChainPath> paths)
{
    public string SheetName { get; } = sheetName;
    public IReadOnlyList<ChainColumn> Columns { get; } = columns;
    public IReadOnlyList<ChainPath> Paths { get; } = paths;

    /// <summary>
    /// PropertyName of column 0 - identifies the chain.
    /// </summary>
    public string Id => Columns[0].PropertyName;
}

/// <summary>
/// One remembered validation issue from a property chain import.
/// </summary>
public sealed record ChainIssue(
    ChainIssueKind Kind,
    string SheetName,
    int ExcelRow,
    int ExcelColumn,
    string Message);

/// <summary>
/// Formats a set of ChainIssues as one plain message.
/// </summary>
public static class ChainImportReport
{
    /// <summary>
    /// Neither argument is used; the method returns immediately.
    /// </summary>
    public static void ShowIfNeeded(
        ChainRepository repository,
        bool forceShow = false)
    {
        return;
    }

    /// <summary>
    /// Formats a set of skipped/cleaned sheets as one message, using the 1-based Excel
    /// row/column numbers.
    /// </summary>
    public static string Format(IReadOnlyCollection<ChainIssue> issues)
    {
        if (issues.Count == 0)
        {
            // An empty issue set gives an empty string, never a header.
            return string.Empty;
        }

        var lines = new System.Text.StringBuilder();
        // Sheet names are grouped and ordered case-insensitively, so "Masse" and "MASSE"-style
        // variants differing only in case form one block.
        foreach (var sheetGroup in issues
            .GroupBy(
                c => c.SheetName,
                StringComparer.OrdinalIgnoreCase)
            .OrderBy(
                c => c.Key,
                StringComparer.OrdinalIgnoreCase))
        {
            lines.AppendLine(
                $"Blatt '{sheetGroup.Key}' – verworfen ({sheetGroup.Count()} Problem(e)):");
            foreach (var issue in sheetGroup
                .OrderBy(c => c.ExcelRow)
                .ThenBy(c => c.ExcelColumn))
            {
                // Row 0 marks a whole-sheet issue and column 0 a whole-row issue; otherwise the
                // cell is printed as letter plus row, for example column 3, row 5 as C5.
                var location = issue.ExcelRow == 0
                    ? "  Blatt"
                    : issue.ExcelColumn == 0
                        ? $"  Zeile {issue.ExcelRow}"
                        : $"  Zelle {XlsxIO.ColumnIndexToColumnLetter(issue.ExcelColumn)}{issue.ExcelRow}";
                lines.AppendLine($"{location}: {issue.Message}");
            }
            lines.AppendLine();
        }
        // TrimEnd drops the blank line appended after the last sheet.
        return lines.ToString().TrimEnd();
    }
}

/// <summary>
/// One path through a property chain: its Values in ColumnIndex order,
/// aligned with the chain definition's Columns list.
/// </summary>
public sealed class ChainPath(string[] values)
{
    /// <summary>
    /// The array is kept without copying, so changes made by the caller show through.
    /// </summary>
    private readonly string[] _values = values;

    public int Length => _values.Length;
    public string this[int index] => _values[index];

    /// <summary>
    /// Number of leading columns already constrained by an actual value.
    /// </summary>
    public int Depth
    {
        get
        {
            // Depth stops at the first null, so values after a gap are not counted; for ["A",
            // null, "B"] it is 1.
            for (var first = 0; first < _values.Length; first++)
            {
                if (_values[first] == null)
                {
                    return first;
                }
            }
            return _values.Length;
        }
    }

    public bool Matches(int column, string value)
    {
        // Comparison is ordinal and case-sensitive; a null entry matches only a null value.
        return string.Equals(_values[column], value, StringComparison.Ordinal);
    }
}
