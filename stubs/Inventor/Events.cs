// Stand-in for Autodesk Inventor's API: the event sinks as C# events. Every event is raised synchronously on the
// thread of the call that caused it. Not Inventor.
namespace Inventor
{
    public delegate void ApplicationEventsSink_OnActivateDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnDeactivateDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnSaveDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnNewEditObjectEventHandler(object EditObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnApplicationOptionChangeEventHandler(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void DocumentEventsSink_OnChangeSelectSetEventHandler(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void AssemblyEventsSink_OnOccurrenceChangeEventHandler(_AssemblyDocument DocumentObject, ComponentOccurrence OccurrenceObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void TransactionEventsSink_OnUndoEventHandler(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode);
    public delegate void TransactionEventsSink_OnRedoEventHandler(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode);
    public delegate void TransactionEventsSink_OnDeleteEventHandler(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode);
    public delegate void UserInputEventsSink_OnActivateCommandEventHandler(string CommandName, NameValueMap Context);
    public delegate void UserInputEventsSink_OnTerminateCommandEventHandler(string CommandName, NameValueMap Context);
    public delegate void UserInputEventsSink_OnSelectEventHandler(ObjectsEnumerator JustSelectedEntities, NameValueMap Context);
    public delegate void UserInputEventsSink_OnUnSelectEventHandler(ObjectsEnumerator UnSelectedEntities, NameValueMap Context);
    public delegate void StyleEventsSink_OnActivateStyleEventHandler(_Document DocumentObject, object Style, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);

    public class ApplicationEvents
    {
        internal ApplicationEvents() { }
        public event ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        public event ApplicationEventsSink_OnDeactivateDocumentEventHandler OnDeactivateDocument;
        public event ApplicationEventsSink_OnSaveDocumentEventHandler OnSaveDocument;
        /// <summary>Der Stand-in kennt kein Bearbeiten am Ort und löst dieses Ereignis nie aus.</summary>
        public event ApplicationEventsSink_OnNewEditObjectEventHandler OnNewEditObject;
        public event ApplicationEventsSink_OnApplicationOptionChangeEventHandler OnApplicationOptionChange;

        /// <summary>
        /// This raiser and the others in this file discard the HandlingCode that handlers return. A
        /// kBefore handler that answers kEventCanceled therefore stops nothing here, while Inventor
        /// lets kBefore handlers of some events, such as OnSaveDocument, cancel the action.
        /// </summary>
        internal void Activate(_Document doc, EventTimingEnum t) => OnActivateDocument?.Invoke(doc, t, new NameValueMap(), out _);
        internal void Deactivate(_Document doc, EventTimingEnum t) => OnDeactivateDocument?.Invoke(doc, t, new NameValueMap(), out _);
        internal void Save(_Document doc, EventTimingEnum t) => OnSaveDocument?.Invoke(doc, t, new NameValueMap(), out _);
        internal void OptionChange(EventTimingEnum t) => OnApplicationOptionChange?.Invoke(t, new NameValueMap(), out _);
    }

    public class DocumentEvents
    {
        internal DocumentEvents() { }
        public event DocumentEventsSink_OnChangeSelectSetEventHandler OnChangeSelectSet;
        internal void ChangeSelectSet(EventTimingEnum t) => OnChangeSelectSet?.Invoke(t, new NameValueMap(), out _);
    }

    public class AssemblyEvents
    {
        internal AssemblyEvents() { }
        public event AssemblyEventsSink_OnOccurrenceChangeEventHandler OnOccurrenceChange;

        internal void OccurrenceChange(_AssemblyDocument doc, ComponentOccurrence occ, EventTimingEnum t, string name, object value)
        {
            var context = new NameValueMap();
            context.Add(name, value);
            OnOccurrenceChange?.Invoke(doc, occ, t, context, out _);
        }
    }

    public class TransactionEvents
    {
        internal TransactionEvents() { }
        public event TransactionEventsSink_OnUndoEventHandler OnUndo;
        public event TransactionEventsSink_OnRedoEventHandler OnRedo;
        public event TransactionEventsSink_OnDeleteEventHandler OnDelete;

        internal void Undo(Transaction tr, EventTimingEnum t) => OnUndo?.Invoke(tr, new NameValueMap(), t, out _);
        internal void Redo(Transaction tr, EventTimingEnum t) => OnRedo?.Invoke(tr, new NameValueMap(), t, out _);
        internal void Delete(Transaction tr, EventTimingEnum t) => OnDelete?.Invoke(tr, new NameValueMap(), t, out _);
    }

    public class UserInputEvents
    {
        internal UserInputEvents() { }
        public event UserInputEventsSink_OnActivateCommandEventHandler OnActivateCommand;
        public event UserInputEventsSink_OnTerminateCommandEventHandler OnTerminateCommand;
        public event UserInputEventsSink_OnSelectEventHandler OnSelect;
        public event UserInputEventsSink_OnUnSelectEventHandler OnUnSelect;

        internal void ActivateCommand(string name) => OnActivateCommand?.Invoke(name, new NameValueMap());
        internal void TerminateCommand(string name) => OnTerminateCommand?.Invoke(name, new NameValueMap());
        internal void Select(ObjectsEnumerator entities) => OnSelect?.Invoke(entities, new NameValueMap());
        internal void UnSelect(ObjectsEnumerator entities) => OnUnSelect?.Invoke(entities, new NameValueMap());
    }

    public class StyleEvents
    {
        internal StyleEvents() { }
        public event StyleEventsSink_OnActivateStyleEventHandler OnActivateStyle;

        /// <summary>Setzt ein Material oder eine Darstellung (change) zwischen kBefore und kAfter.</summary>
        internal void ActivateStyle(_Document doc, object style, System.Action change)
        {
            OnActivateStyle?.Invoke(doc, style, EventTimingEnum.kBefore, new NameValueMap(), out _);
            change();
            OnActivateStyle?.Invoke(doc, style, EventTimingEnum.kAfter, new NameValueMap(), out _);
        }
    }
}
