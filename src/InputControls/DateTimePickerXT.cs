using IPropertyGrid.UIAppearance;
using System.Windows.Forms;

namespace IPropertyGrid.InputControls;

/// <summary>
/// Erzeugt den DateTimePicker einer Datumszeile und meldet die Änderung durch den Anwender:
/// nach Auswahl im Kalender (CloseUp), bei Tastatureingabe erst mit Enter oder beim Verlassen.
/// </summary>
public class DateTimePickerXT
{
    private ITPropertyCollection coll;
    private DateTimePicker dtp;
    private bool dropped;
    private bool changed;
    private bool filling;

    public event MyDateTimePickerEventHandler OnValueChanged;

    /// <summary>Der DateTimePicker für die Zeile; leer (eigenes Leerformat) bei verschiedenen oder fehlenden Werten.</summary>
    public DateTimePicker Add(ITPropertyCollection coll)
    {
        this.coll = coll;
        dtp = new DateTimePicker
        {
            Format = DateTimePickerFormat.Short,
            Dock = DockStyle.Fill,
            CalendarMonthBackground = ControlColors.CtrlBack,
            CalendarForeColor = ControlColors.WndText,
            Tag = this
        };

        var dates = coll.ITProperties
            .Select(p => p.Prop != null && DateTime.TryParse(p.Value, out DateTime d) && d >= DateTimePicker.MinimumDateTime && d <= DateTimePicker.MaximumDateTime ? d : (DateTime?)null)
            .Distinct().ToList();
        filling = true;
        if (dates.Count == 1 && dates[0].HasValue)
        {
            dtp.Value = dates[0].Value;
        }
        else
        {
            dtp.Format = DateTimePickerFormat.Custom;
            dtp.CustomFormat = " ";
        }
        filling = false;

        dtp.DropDown += (s, e) => dropped = true;
        dtp.CloseUp += (s, e) => { dropped = false; if (changed) Raise(); };
        dtp.ValueChanged += (s, e) =>
        {
            if (filling) return;
            changed = true;
            if (!dropped && !dtp.Focused) Raise();
        };
        dtp.KeyDown += (s, e) =>
        {
            if (e.KeyCode == Keys.Enter && changed) { e.SuppressKeyPress = true; Raise(); }
        };
        // Nach dem Fokuswechsel melden: der Neuaufbau entsorgt die Felder samt dem angeklickten Control.
        dtp.Leave += (s, e) => { if (changed) dtp.BeginInvoke(new Action(() => { if (changed && !dtp.IsDisposed) Raise(); })); };
        return dtp;
    }

    private void Raise()
    {
        changed = false;
        dtp.Format = DateTimePickerFormat.Short;
        OnValueChanged?.Invoke(this, new MyDateTimePickerEventArgs(coll, dtp.Value));
    }
}
