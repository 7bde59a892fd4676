using System.Drawing;
using System.Windows.Forms;

namespace IPropertyGrid
{
    /// <summary>
    /// Bearbeitet die Werteliste einer Eigenschaft, ein Wert je Zeile.
    /// </summary>
    public class frmAuswahlliste : Form
    {
        private readonly TextBox tbWerte = new TextBox
        {
            Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, WordWrap = false,
            Location = new Point(12, 30), Size = new Size(260, 200),
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
        };

        public frmAuswahlliste()
        {
            Text = "Werteliste";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(284, 275);
            MinimumSize = new Size(220, 200);

            var anker = AnchorStyles.Bottom | AnchorStyles.Right;
            var btnOK = new Button { Text = "OK", Location = new Point(116, 240), Anchor = anker, DialogResult = DialogResult.OK };
            var btnAbbrechen = new Button { Text = "Abbrechen", Location = new Point(197, 240), Anchor = anker, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Werte (ein Wert je Zeile)", Location = new Point(12, 12), AutoSize = true },
                tbWerte, btnOK, btnAbbrechen
            });
            // Enter ist in der Werteliste ein Zeilenumbruch, darum kein AcceptButton.
            CancelButton = btnAbbrechen;
        }

        /// <summary>
        /// Zeigt die Werte (durch CRLF getrennt) modal an; nach OK steht die bearbeitete Liste in
        /// list, ohne leere Zeilen. Abbrechen lässt list unverändert.
        /// </summary>
        public void Show(ref string list)
        {
            tbWerte.Text = list;
            if (ShowDialog() == DialogResult.OK)
            {
                list = string.Join("\r\n", tbWerte.Lines.Where(l => l.Trim().Length > 0));
            }
        }
    }
}
