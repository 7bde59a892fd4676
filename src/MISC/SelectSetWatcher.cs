/*
 * Subscribes to application, command, transaction and style events and to the selection event of
 * the active document, and turns each one into a single OnSelectionChanged call. Each call carries
 * an event name, optional from/to objects and the active document's SelectSet. Only the document
 * held in _doc has its OnChangeSelectSet hooked, and activation and deactivation move that
 * subscription. Separately, a dictionary of suppression reasons with their start times tells
 * callers whether grid updates are blocked; every access to it is guarded by a lock on the
 * dictionary.
 */
using Inventor;

namespace IPropertyGrid.MISC;

/// <summary>
/// Der einzige Zuhörer der Inventor-Auswahl: fasst Auswahl-, Dokument-, Befehls-, Lösch- und
/// Stilereignisse zu einem Ereignis OnSelectionChanged zusammen und verwaltet die Sperre der
/// Grid-Aktualisierung während des Speicherns. Form1 startet ihn mit Initialize.
/// </summary>
public static class SelectSetWatcher
{
    /// <summary>
    /// Each reason can hold at most one suppression at a time, because the dictionary is keyed by
    /// it.
    /// </summary>
    public enum SuppressReason { SaveDocument, SaveAll }

    /// <summary>
    /// EventName identifies the source event; From and To carry what the event provides, such as
    /// the previous and new document or the entities selected or unselected, or nothing.
    /// </summary>
    public class MySelectSetChangedEventArgs : EventArgs
    {
        public string EventName { get; }
        public object From { get; }
        public object To { get; }
        public SelectSet SelectSet { get; }

        public MySelectSetChangedEventArgs(string eventName, object from, object to, SelectSet selectSet)
        {
            EventName = eventName;
            From = from;
            To = to;
            SelectSet = selectSet;
        }
    }

    public delegate void MySelectSetChangedEventHandler(MySelectSetChangedEventArgs e);

    public static event MySelectSetChangedEventHandler OnSelectionChanged;

    /// <summary>
    /// The application whose events are subscribed, kept so that Initialize can unsubscribe them
    /// before switching.
    /// </summary>
    private static Inventor.Application _app;
    // Dokument, dessen DocumentEvents abonniert sind
    private static Document _doc;
    // Aktive Sperren mit ihrem Beginn
    private static readonly Dictionary<SuppressReason, DateTime> _suppressed = new();

    /// <summary>
    /// Meldet die Ereignisse der Anwendung an (eine frühere Anwendung vorher ab) und richtet das
    /// aktive Dokument ein.
    /// </summary>
    public static void Initialize(Inventor.Application app)
    {
        // Removing the handlers first keeps a repeated Initialize from registering them twice on
        // the same application.
        if (_app != null)
        {
            _app.ApplicationEvents.OnActivateDocument -= AppEvents_OnActivateDocument;
            _app.ApplicationEvents.OnDeactivateDocument -= AppEvents_OnDeactivateDocument;
            _app.ApplicationEvents.OnNewEditObject -= AppEvents_OnNewEditObject;
            _app.CommandManager.UserInputEvents.OnActivateCommand -= UserInputEvents_OnActivateCommand;
            _app.CommandManager.UserInputEvents.OnTerminateCommand -= UserInputEvents_OnTerminateCommand;
            _app.CommandManager.UserInputEvents.OnSelect -= UserInputEvents_OnSelect;
            _app.CommandManager.UserInputEvents.OnUnSelect -= UserInputEvents_OnUnSelect;
            _app.TransactionManager.TransactionEvents.OnDelete -= TransactionEvents_OnDelete;
            _app.StyleEvents.OnActivateStyle -= StyleEvents_OnActivateStyle;
        }
        _app = app;
        app.ApplicationEvents.OnActivateDocument += AppEvents_OnActivateDocument;
        app.ApplicationEvents.OnDeactivateDocument += AppEvents_OnDeactivateDocument;
        app.ApplicationEvents.OnNewEditObject += AppEvents_OnNewEditObject;
        app.CommandManager.UserInputEvents.OnActivateCommand += UserInputEvents_OnActivateCommand;
        app.CommandManager.UserInputEvents.OnTerminateCommand += UserInputEvents_OnTerminateCommand;
        app.CommandManager.UserInputEvents.OnSelect += UserInputEvents_OnSelect;
        app.CommandManager.UserInputEvents.OnUnSelect += UserInputEvents_OnUnSelect;
        app.TransactionManager.TransactionEvents.OnDelete += TransactionEvents_OnDelete;
        app.StyleEvents.OnActivateStyle += StyleEvents_OnActivateStyle;
        // Hooks the already active document directly, so its selection changes are heard without
        // waiting for an activation event.
        HookDocument(app.ActiveDocument);
        Logger.WriteLine("SelectSetWatcher gestartet");
    }

    // Die DocumentEvents folgen immer dem aktiven Dokument.
    private static void HookDocument(Document doc)
    {
        // The old handler is removed before _doc is replaced, so at most one document's
        // OnChangeSelectSet is subscribed.
        if (_doc != null)
            _doc.DocumentEvents.OnChangeSelectSet -= DocEvents_OnChangeSelectSet;
        _doc = doc;
        if (_doc != null)
            _doc.DocumentEvents.OnChangeSelectSet += DocEvents_OnChangeSelectSet;
    }

    private static void Raise(string eventName, object from, object to)
    {
        // SelectSet is read at the moment of raising, so it reflects the document active then; it
        // is null when there is no application or no active document.
        OnSelectionChanged?.Invoke(new MySelectSetChangedEventArgs(eventName, from, to, _app?.ActiveDocument?.SelectSet));
    }

    /// <summary>
    /// Öffentlich, damit Form1 das beim Start schon aktive Dokument von Hand einrichten kann.
    /// </summary>
    public static void AppEvents_OnActivateDocument(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
    {
        // Reporting the event as not handled leaves Inventor's own processing untouched.
        HandlingCode = HandlingCodeEnum.kEventNotHandled;
        // Only the after phase counts, when the new document is already active.
        if (BeforeOrAfter != EventTimingEnum.kAfter)
            return;
        // The previous document is captured before HookDocument overwrites _doc, so From names the
        // document that was left.
        object from = _doc;
        HookDocument(DocumentObject as Document);
        Raise("OnActivateDocument", from, DocumentObject);
    }

    private static void AppEvents_OnDeactivateDocument(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
    {
        HandlingCode = HandlingCodeEnum.kEventNotHandled;
        if (BeforeOrAfter != EventTimingEnum.kAfter)
            return;
        // Only the hooked document is unhooked; deactivating any other document leaves the
        // subscription unchanged, but the event is raised in both cases.
        if (ReferenceEquals(DocumentObject, _doc))
            HookDocument(null);
        Raise("OnDeactivateDocument", DocumentObject, null);
    }

    private static void AppEvents_OnNewEditObject(object EditObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
    {
        HandlingCode = HandlingCodeEnum.kEventNotHandled;
        if (BeforeOrAfter == EventTimingEnum.kAfter)
            Raise("OnNewEditObject", null, EditObject);
    }

    private static void DocEvents_OnChangeSelectSet(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
    {
        HandlingCode = HandlingCodeEnum.kEventNotHandled;
        if (BeforeOrAfter == EventTimingEnum.kAfter)
            Raise("OnChangeSelectSet", null, _doc);
    }

    /// <summary>
    /// The labels [A] and [B] tell these user-input selection events apart from the document's own
    /// OnChangeSelectSet.
    /// </summary>
    private static void UserInputEvents_OnSelect(ObjectsEnumerator JustSelectedEntities, NameValueMap Context)
        => Raise("OnChangeSelectSet [A]", null, JustSelectedEntities);

    private static void UserInputEvents_OnUnSelect(ObjectsEnumerator UnSelectedEntities, NameValueMap Context)
        => Raise("OnChangeSelectSet [B]", UnSelectedEntities, null);

    /// <summary>
    /// Command start and end are reported with the command name appended after " | ", so
    /// subscribers can tell commands apart by EventName.
    /// </summary>
    private static void UserInputEvents_OnActivateCommand(string CommandName, NameValueMap Context)
        => Raise("OnActivateCommand | " + CommandName, null, null);

    private static void UserInputEvents_OnTerminateCommand(string CommandName, NameValueMap Context)
        => Raise("OnTerminateCommand | " + CommandName, null, null);

    private static void TransactionEvents_OnDelete(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode)
    {
        HandlingCode = HandlingCodeEnum.kEventNotHandled;
        if (BeforeOrAfter == EventTimingEnum.kAfter)
            Raise("OnDelete", null, null);
    }

    private static void StyleEvents_OnActivateStyle(_Document DocumentObject, object Style, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
    {
        HandlingCode = HandlingCodeEnum.kEventNotHandled;
        if (BeforeOrAfter == EventTimingEnum.kAfter)
            Raise("OnActivateStyle", DocumentObject, Style);
    }

    // --- Sperre der Grid-Aktualisierung ----------------------------- //

    /// <summary>Wahr, solange irgendeine Sperre aktiv ist.</summary>
    public static bool SuppressUpdate
    {
        // Every access to _suppressed happens under a lock on the dictionary itself.
        get { lock (_suppressed) return _suppressed.Count > 0; }
    }

    /// <summary>Dauer der ältesten aktiven Sperre.</summary>
    public static TimeSpan LongestSuppression
    {
        // Min picks the earliest start time; with reasons started 10 s and 3 s ago, the result is
        // 10 s, and with no reason it is zero.
        get { lock (_suppressed) return _suppressed.Count == 0 ? TimeSpan.Zero : DateTime.Now - _suppressed.Values.Min(); }
    }

    /// <summary>
    /// Schaltet die Sperre eines Grundes ein oder aus. Ein zweites Einschalten behält den Beginn
    /// der Sperre.
    /// </summary>
    public static void SetSuppressUpdate(SuppressReason reason, bool suppress, string text)
    {
        lock (_suppressed)
        {
            // Switching off an inactive reason is harmless because Remove just returns false. A
            // second switch-on keeps the first start time, so SaveAll switched on at t0 and again
            // at t1 still counts from t0.
            if (!suppress)
                _suppressed.Remove(reason);
            else if (!_suppressed.ContainsKey(reason))
                _suppressed[reason] = DateTime.Now;
            // The log line lists the reasons still active after the change.
            Logger.WriteLine($"SuppressUpdate {(suppress ? "AN" : "AUS")} ({reason}: {text}) -> aktiv=[{string.Join(",", _suppressed.Keys)}]");
        }
    }

    /// <summary>Hebt alle Sperren auf.</summary>
    public static void ResetSuppressUpdate(string text)
    {
        // The reasons being cleared are logged before clearing, inside the same lock.
        lock (_suppressed)
        {
            Logger.WriteLine($"SuppressUpdate ZURÜCKGESETZT ({text}) -> war=[{string.Join(",", _suppressed.Keys)}]");
            _suppressed.Clear();
        }
    }
}
