// Stand-in for Autodesk Inventor's main window: a small form to drive the Inventor stand-in by hand (documents,
// selection, save, undo/redo, suppress, theme, executed commands). Not Inventor's user interface.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Inventor
{
    internal class HostWindow : Form
    {
        private readonly Application app;
        private readonly ListBox lbDocuments = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListBox lbItems = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
        private readonly ListBox lbCommands = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly List<Document> documents = new List<Document>();
        private readonly List<object> items = new List<object>();
        private bool filling;

        internal HostWindow(Application app)
        {
            this.app = app;
            Size = new Size(420, 560);
            StartPosition = FormStartPosition.Manual;
            var area = Screen.PrimaryScreen.WorkingArea;
            // Rechts neben Form1; Dialoge des Programms öffnen 100/100 vom Inventor-Fenster entfernt.
            Location = new Point(area.Left + 420, area.Top);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            foreach (var (title, box, percent) in new[] { ("Dokumente", lbDocuments, 25f), ("Exemplare / Ansichten", lbItems, 45f), ("Ausgeführte Befehle", lbCommands, 30f) })
            {
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.Controls.Add(new Label { Text = title, AutoSize = true });
                table.RowStyles.Add(new RowStyle(SizeType.Percent, percent));
                table.Controls.Add(box);
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            void AddButton(string text, Action click)
            {
                var button = new Button { Text = text, AutoSize = true };
                button.Click += (s, e) => { button.Focus(); click(); };
                buttons.Controls.Add(button);
            }
            AddButton("Speichern", () => app.CommandManager.ControlDefinitions["AppFileSaveCmd"].Execute());
            AddButton("Rückgängig", () => app.CommandManager.ControlDefinitions["AppUndoCmd"].Execute());
            AddButton("Wiederholen", () => app.CommandManager.ControlDefinitions["AppRedoCmd"].Execute());
            AddButton("Unterdrücken", ToggleSuppress);
            AddButton("Theme", () => app.ThemeManager.Themes[app.ThemeManager.ActiveTheme.Name == "LightTheme" ? "DarkTheme" : "LightTheme"].Activate());
            Controls.Add(table);
            Controls.Add(buttons);

            // Wie ein Klick in Inventor nimmt ein Klick in die Listen oder auf die Knöpfe Form1 den Tastaturfokus,
            // vor der Aktion: Form1 behält beim Neuaufbau nur die Zeile, die den Fokus hat.
            lbDocuments.MouseDown += (s, e) => lbDocuments.Focus();
            lbItems.MouseDown += (s, e) => lbItems.Focus();
            lbDocuments.SelectedIndexChanged += (s, e) =>
            {
                if (filling || lbDocuments.SelectedIndex < 0) return;
                lbDocuments.Focus();
                documents[lbDocuments.SelectedIndex].Activate();
            };
            lbItems.SelectedIndexChanged += (s, e) =>
            {
                if (filling) return;
                lbItems.Focus();
                app.ActiveDocument?.SelectSet.Set(lbItems.SelectedIndices.Cast<int>().Select(i => items[i]).ToList());
            };
            app.DisplayChanged += Fill;
            app.ApplicationEvents.OnActivateDocument += DocumentActivated;
            app.ApplicationEvents.OnApplicationOptionChange += OptionChanged;
            app.AssemblyEvents.OnOccurrenceChange += OccurrenceChanged;
            app.CommandManager.UserInputEvents.OnSelect += (entities, context) => ShowSelection();
            app.CommandManager.UserInputEvents.OnUnSelect += (entities, context) => ShowSelection();
            app.CommandManager.UserInputEvents.OnTerminateCommand += (name, context) => ShowCommands();
            OptionChanged(EventTimingEnum.kAfter, null, out _);
            Fill();
        }

        private void DocumentActivated(_Document doc, EventTimingEnum timing, NameValueMap context, out HandlingCodeEnum handling)
        {
            handling = HandlingCodeEnum.kEventNotHandled;
            if (timing == EventTimingEnum.kAfter) Fill();
        }

        private void OccurrenceChanged(_AssemblyDocument doc, ComponentOccurrence occurrence, EventTimingEnum timing, NameValueMap context, out HandlingCodeEnum handling)
        {
            handling = HandlingCodeEnum.kEventNotHandled;
            if (timing == EventTimingEnum.kAfter) Fill();
        }

        private void OptionChanged(EventTimingEnum timing, NameValueMap context, out HandlingCodeEnum handling)
        {
            handling = HandlingCodeEnum.kEventNotHandled;
            Text = "Inventor (Stand-in) – " + app.ThemeManager.ActiveTheme.Name;
        }

        /// <summary>Offene sichtbare Dokumente; Exemplare der aktiven Baugruppe bzw. Ansichten der aktiven Zeichnung.</summary>
        private void Fill()
        {
            filling = true;
            documents.Clear();
            documents.AddRange(app.Documents.VisibleDocuments);
            lbDocuments.Items.Clear();
            lbDocuments.Items.AddRange(documents.Select(d => (object)d.DisplayName).ToArray());
            lbDocuments.SelectedIndex = documents.IndexOf(app.ActiveDocument);
            items.Clear();
            if (app.ActiveDocument is AssemblyDocument assembly)
            {
                items.Add(assembly.ComponentDefinition);
                items.AddRange(assembly.ComponentDefinition.Occurrences);
            }
            else if (app.ActiveDocument is DrawingDocument drawing)
                items.AddRange(drawing.ActiveSheet.DrawingViews);
            lbItems.Items.Clear();
            lbItems.Items.AddRange(items.Select(Label).ToArray());
            filling = false;
            ShowSelection();
            ShowCommands();
        }

        private static object Label(object item) =>
            item is ComponentOccurrence o ? o.Name + (o.Suppressed ? " (unterdrückt)" : "") + (o.Visible ? "" : " (ausgeblendet)")
            : item is DrawingView v ? v.Name + " (" + ((Document)v.ReferencedDocumentDescriptor.ReferencedDocument).DisplayName + ")"
            : ((Document)((ComponentDefinition)item).Document).DisplayName + " (Baugruppe, Ansichtsdarstellung "
                + ((AssemblyComponentDefinition)item).RepresentationsManager.ActiveDesignViewRepresentation.Name + ")";

        private void ShowSelection()
        {
            filling = true;
            var selected = app.ActiveDocument?.SelectSet.ToList() ?? new List<object>();
            for (int i = 0; i < items.Count; i++) lbItems.SetSelected(i, selected.Contains(items[i]));
            filling = false;
        }

        private void ShowCommands()
        {
            lbCommands.Items.Clear();
            lbCommands.Items.AddRange(app.CommandManager.ExecutedCommands.ToArray());
        }

        private void ToggleSuppress()
        {
            foreach (var occurrence in lbItems.SelectedIndices.Cast<int>().Select(i => items[i]).OfType<ComponentOccurrence>().ToList())
                if (occurrence.Suppressed) occurrence.Unsuppress(); else occurrence.Suppress();
        }
    }
}
