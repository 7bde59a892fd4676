using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IPropertyGrid;

namespace IPropertyGrid.Tests;

/// <summary>
/// Starts Form1 on the Inventor stand-in with a fresh copy of the sample documents, the way the
/// program joins it (Form1(Application), shown, Form1_Shown), and pumps its messages.
/// </summary>
public sealed class Host : IDisposable
{
    public readonly Inventor.Application App = new Inventor.Application();
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "ipg-" + Guid.NewGuid().ToString("N"));
    public Form1 Form;

    public Host(params string[] samples)
    {
        CopyDir(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples"), Dir);
        foreach (var s in samples)
            App.Documents.Open(Path.Combine(Dir, s));
    }

    public Host Show()
    {
        Form = new Form1(App);
        Form.Show();
        Pump(() => Grid.Controls.Count > 2);
        return this;
    }

    public static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(to, f.Substring(from.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(f, target, true);
        }
    }

    /// <summary>Pumps messages until the condition holds or the time is up; then a little more.</summary>
    public static bool Pump(Func<bool> until, int ms = 4000)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end)
        {
            System.Windows.Forms.Application.DoEvents();
            if (until()) { Settle(); return true; }
            System.Threading.Thread.Sleep(10);
        }
        return false;
    }

    /// <summary>Pumps for a while, so debounced updates and posted calls run.</summary>
    public static void Settle(int ms = 400)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(10); }
    }

    public TableLayoutPanel Grid => Form.tlpProps;

    public T Ctl<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

    public T Field<T>(string name) => Get<T>(Form, name);

    /// <summary>A private field of a form (its controls are fields).</summary>
    public static T Get<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    /// <summary>Runs a private method of the form (an event handler, as the control would).</summary>
    public void Call(string method, params object[] args) => Invoke(Form, method, args);

    /// <summary>Types a text into a value control and presses a key, as the user would.</summary>
    public static void Type(Control c, string text, Keys key = Keys.Enter)
    {
        var box = c is TextBox || c is ComboBox ? c : c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(x.Controls.Cast<Control>())).First(x => x is TextBox || x is ComboBox);
        box.Text = text;
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(key) });
    }

    /// <summary>The combo box inside a UcComboBoxXT.</summary>
    public static ComboBox Combo(Control c) => c.Controls[0].Controls.OfType<ComboBox>().Single();

    /// <summary>Selects occurrences of the active assembly by name, as a click in Inventor does.</summary>
    public void Select(params string[] names)
    {
        var doc = (Inventor.AssemblyDocument)App.ActiveDocument;
        doc.SelectSet.Clear();
        foreach (var n in names)
            doc.SelectSet.Select(doc.ComponentDefinition.Occurrences.Cast<Inventor.ComponentOccurrence>().Single(o => o.Name == n));
        Pump(() => Ctl<ComboBox>("coboFileList").Text.Contains(names.Length > 1 ? "Gesamte Auswahl" : names[0].Split(':')[0]));
    }

    public int Passes => Field<int>("_updateGridSeq");

    /// <summary>The value control of the row with this label.</summary>
    public Control Row(string label)
    {
        var lbl = Grid.Controls.OfType<Label>().Single(l => l.Text == label);
        var pos = Grid.GetPositionFromControl(lbl);
        return Grid.GetControlFromPosition(2, pos.Row);
    }

    public Label Label(string label) => Grid.Controls.OfType<Label>().Single(l => l.Text == label);

    public Dictionary<string, string> Values() =>
        Grid.Controls.OfType<Label>().Where(l => l.Name.StartsWith("lbl_"))
            .ToDictionary(l => l.Text, l => Text(Row(l.Text)));

    /// <summary>The text the user sees in a value control (the inner text or combo box of a user control).</summary>
    public static string Text(Control c) => c is TextBox || c is ComboBox || c is DateTimePicker ? c.Text
        : c.Controls.Cast<Control>().Select(Text).FirstOrDefault(t => t != null);

    public Inventor.Document Doc(string file) => App.Documents.ItemByName[Path.Combine(Dir, file)];

    /// <summary>Runs act on the first open form of type T as soon as it appears (also inside a modal loop).</summary>
    public static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
    {
        var t = new System.Windows.Forms.Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            var f = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (match == null || match(x)));
            if (f == null) return;
            t.Stop(); t.Dispose();
            try { act(f); }
            catch (Exception x) { DialogError = x; f.Close(); }
        };
        t.Start();
    }

    /// <summary>An exception from an action on a dialog; Dispose rethrows it, so the test fails.</summary>
    public static Exception DialogError;

    /// <summary>Runs a private method (an event handler) of a form, as its control would.</summary>
    public static object Invoke(object form, string method, params object[] args) =>
        form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

    public void Dispose()
    {
        if (Form != null && !Form.IsDisposed) { Form.Close(); Form.Dispose(); }
        foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        try { Directory.Delete(Dir, true); } catch { }
        var x = DialogError;
        DialogError = null;
        if (x != null) throw new Exception("Fehler im Dialog", x);
    }
}
