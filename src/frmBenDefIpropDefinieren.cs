/*
 * Modal dialog that asks for the name and value type of a new custom property. The caller calls
 * ShowInputDialog and, after OK, reads InputText and iPropWertTyp. OK is only accepted with a
 * non-empty name. The type list and the typen array are linked only by position.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IPropertyGrid
{
    /// <summary>
    /// Eingabe einer neuen benutzerdefinierten Eigenschaft: Name und Datentyp.
    /// </summary>
    public class frmBenDefIpropDefinieren : Form
    {
        // Gleiche Reihenfolge wie die Auswahlliste cboTyp.
        private static readonly Type[] typen = { typeof(string), typeof(DateTime), typeof(double), typeof(bool) };

        /// <summary>
        /// Its trimmed text is what InputText returns.
        /// </summary>
        private readonly TextBox tbName = new TextBox { Location = new Point(12, 30), Width = 260 };
        /// <summary>
        /// DropDownList stops free typing, so SelectedIndex always points into typen.
        /// </summary>
        private readonly ComboBox cboTyp = new ComboBox { Location = new Point(12, 80), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Stays empty until OK is pressed without a name.
        /// </summary>
        private readonly Label lblHinweis = new Label { Location = new Point(12, 110), AutoSize = true, ForeColor = Color.DarkRed };

        public frmBenDefIpropDefinieren()
        {
            Text = "Neue benutzerdef. Eigenschaft";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(284, 170);

            // The order must match typen. For example, "Anzahl" is index 2, which gives
            // typeof(double).
            cboTyp.Items.AddRange(new object[] { "Text", "Datum", "Anzahl", "Ja oder Nein" });
            // Preselecting index 0 keeps iPropWertTyp from indexing typen with -1.
            cboTyp.SelectedIndex = 0;
            // OK has no DialogResult of its own; the click handler sets it, so a failed check
            // keeps the dialog open.
            var btnOK = new Button { Text = "OK", Location = new Point(116, 135) };
            var btnAbbrechen = new Button { Text = "Abbrechen", Location = new Point(197, 135), DialogResult = DialogResult.Cancel };
            // Ein leerer Name wird nicht angenommen: der Dialog bleibt offen und zeigt den Hinweis.
            btnOK.Click += (s, e) =>
            {
                // A name of only spaces counts as empty because InputText trims it.
                if (InputText.Length == 0)
                {
                    lblHinweis.Text = "Bitte einen Namen eingeben.";
                    tbName.Focus();
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Name der Eigenschaft", Location = new Point(12, 12), AutoSize = true }, tbName,
                new Label { Text = "Datentyp", Location = new Point(12, 62), AutoSize = true }, cboTyp,
                lblHinweis, btnOK, btnAbbrechen
            });
            // Enter in the name box runs the same click handler, so the check also applies to it;
            // Esc closes with Cancel.
            AcceptButton = btnOK;
            CancelButton = btnAbbrechen;
        }

        /// <summary>Name der neuen Eigenschaft (ohne führende und folgende Leerzeichen).</summary>
        public string InputText => tbName.Text.Trim();

        /// <summary>typeof(string), typeof(DateTime), typeof(double) oder typeof(bool).</summary>
        public Type iPropWertTyp => typen[cboTyp.SelectedIndex];

        /// <summary>
        /// Returns Cancel for Abbrechen, Esc or closing the window, and OK only after a valid name.
        /// </summary>
        public DialogResult ShowInputDialog() => ShowDialog();
    }
}
