// Stand-in for Autodesk Inventor's API: documents and the selection as plain in-memory classes. The documents are read
// from and written to the stand-in's own text files (see DocumentFile.cs). Not Inventor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor
{
    public class Documents : ComList<Document>
    {
        private readonly Application app;
        internal Documents(Application app) { this.app = app; }

        /// <summary>Wirft für ein Dokument, das nicht geöffnet ist.</summary>
        public Indexer<string, Document> ItemByName => new Indexer<string, Document>(name =>
            Find(name) ?? throw new ArgumentException("Das Dokument ist nicht geöffnet: " + name));

        public DocumentsEnumerator VisibleDocuments => new DocumentsEnumerator(Items.Where(d => d.Visible));

        /// <summary>Öffnet die Datei (eine fehlende als neues, nie gespeichertes Dokument); sichtbar geöffnet wird sie aktiv.</summary>
        public Document Open(string fullFileName, bool openVisible = true)
        {
            // A path that names no existing file still yields a document here, created by
            // DocumentFile.Load and never saved; Inventor's Documents.Open fails for a file that
            // does not exist.
            var path = Path.GetFullPath(fullFileName);
            var doc = Find(path) ?? DocumentFile.Load(app, path);
            if (openVisible) doc.Activate();
            return doc;
        }

        internal Document Find(string name) =>
            Items.FirstOrDefault(d => string.Equals(d.FullDocumentName, name, StringComparison.OrdinalIgnoreCase));
    }

    public class Views
    {
        internal Views(int count) { Count = count; }
        public int Count { get; }
    }

    public abstract class _Document
    {
        internal readonly Application App;
        internal bool Visible;
        internal ModelStates States;
        internal string AppearanceName;

        internal _Document(Application app, string path, DocumentTypeEnum type)
        {
            App = app;
            FullFileName = path;
            DocumentType = type;
            PropertySets = PropertySets.ForDocument(this, Path.GetFileNameWithoutExtension(path),
                File.Exists(path) ? File.GetCreationTime(path) : DateTime.Now);
            SelectSet = new SelectSet(this);
            if (type == DocumentTypeEnum.kPartDocumentObject || type == DocumentTypeEnum.kAssemblyDocumentObject)
                States = new ModelStates(this, new[] { ModelStates.Primary });
        }

        public DocumentTypeEnum DocumentType { get; }
        public string DisplayName => Path.GetFileName(FullFileName);
        public string FullFileName { get; }
        public string FullDocumentName => FullFileName;
        public int FileSaveCounter { get; internal set; }
        public bool Dirty { get; set; }
        public string ModelStateName => States?.ActiveModelState.Name ?? "";
        public SelectSet SelectSet { get; }
        /// <summary>
        /// The count is 1 for a visible document and 0 otherwise; in Inventor a document can be
        /// shown in several windows at once, so its Views.Count can be higher than 1.
        /// </summary>
        public Views Views => new Views(Visible ? 1 : 0);
        public SelectionPriorityEnum SelectionPriority { get; set; }
        public PropertySets PropertySets { get; }
        public DocumentEvents DocumentEvents { get; } = new DocumentEvents();
        public DocumentsEnumerator ReferencedDocuments => new DocumentsEnumerator(References().Distinct());
        public DocumentsEnumerator AllReferencedDocuments => new DocumentsEnumerator(AllReferences().Distinct());

        public void Activate() => App.Activate((Document)this);

        /// <summary>
        /// Schreibt die Datei. OnSaveDocument kBefore, dann kAfter; bei einer Baugruppe auch für jedes geänderte
        /// Dokument, das sie verwendet (erst alle kBefore, dann alle kAfter).
        /// </summary>
        public void Save()
        {
            var docs = new List<Document> { (Document)this };
            if (this is _AssemblyDocument) docs.AddRange(AllReferences().Distinct().Where(d => d.Dirty));
            docs.ForEach(d => App.ApplicationEvents.Save(d, EventTimingEnum.kBefore));
            docs.ForEach(DocumentFile.Save);
            docs.ForEach(d => App.ApplicationEvents.Save(d, EventTimingEnum.kAfter));
        }

        public void Close(bool skipSave = false)
        {
            if (!skipSave && Dirty) Save();
            if (App.ActiveDocument == this) App.Activate(App.Documents.Items.LastOrDefault(d => d.Visible && d != this));
            App.Documents.Items.Remove((Document)this);
            Visible = false;
        }

        internal virtual IEnumerable<Document> References() => Enumerable.Empty<Document>();
        internal IEnumerable<Document> AllReferences() => References().SelectMany(d => new[] { d }.Concat(d.AllReferences()));
        internal virtual ComponentDefinition Definition => null;
        internal virtual double Mass => 0;
        /// <summary>Die Darstellung: die gesetzte, sonst die Vorgabe (beim Bauteil die des Materials).</summary>
        internal virtual Asset CurrentAppearance => App.FindAsset(false, AppearanceName ?? "Standard");

        internal void SetAppearance(Asset value) => App.StyleEvents.ActivateStyle(this, value, () =>
        {
            AppearanceName = value.DisplayName;
            Dirty = true;
        });
    }

    public abstract class Document : _Document
    {
        internal Document(Application app, string path, DocumentTypeEnum type) : base(app, path, type) { }
    }

    public class PartDocument : Document
    {
        internal PartDocument(Application app, string path) : base(app, path, DocumentTypeEnum.kPartDocumentObject)
        {
            ComponentDefinition = new PartComponentDefinition(this);
            MaterialProperty.Default = MaterialProperty.Raw = "Allgemein";
        }

        public PartComponentDefinition ComponentDefinition { get; }
        private Property MaterialProperty => PropertySets["Design Tracking Properties"]["Material"];

        /// <summary>Das Material ist die Eigenschaft "Material" (Design Tracking Properties).</summary>
        public Asset ActiveMaterial
        {
            get => App.FindAsset(true, MaterialProperty.Value as string);
            set => App.StyleEvents.ActivateStyle(this, value, () => MaterialProperty.Value = value.DisplayName);
        }

        public Asset ActiveAppearance { get => CurrentAppearance; set => SetAppearance(value); }

        /// <summary>kDefaultAppearance: wie das Material; kPartAppearance: eigene Darstellung des Bauteils.</summary>
        public AppearanceSourceTypeEnum AppearanceSourceType
        {
            get => AppearanceName == null ? AppearanceSourceTypeEnum.kDefaultAppearance : AppearanceSourceTypeEnum.kPartAppearance;
            set
            {
                if (value != AppearanceSourceTypeEnum.kDefaultAppearance || AppearanceName == null) return;
                AppearanceName = null;
                Dirty = true;
            }
        }

        internal override ComponentDefinition Definition => ComponentDefinition;
        /// <summary>Die Masse ist die Eigenschaft "Mass" (kg).</summary>
        internal override double Mass => PropertySets["Design Tracking Properties"]["Mass"].Value is double m ? m : 0;
        internal override Asset CurrentAppearance => App.FindAsset(false, AppearanceName ?? MaterialProperty.Value as string);
    }

    public abstract class _AssemblyDocument : Document
    {
        internal _AssemblyDocument(Application app, string path) : base(app, path, DocumentTypeEnum.kAssemblyDocumentObject)
        {
            ComponentDefinition = new AssemblyComponentDefinition(this);
        }

        public AssemblyComponentDefinition ComponentDefinition { get; }
        public Asset ActiveAppearance { get => CurrentAppearance; set => SetAppearance(value); }

        internal override ComponentDefinition Definition => ComponentDefinition;
        internal override IEnumerable<Document> References() =>
            ComponentDefinition.Occurrences.Select(o => o.Definition.Doc).OfType<Document>().Where(d => d != this);
        /// <summary>Summe der nicht unterdrückten Exemplare.</summary>
        internal override double Mass =>
            ComponentDefinition.Occurrences.Where(o => !o.Suppressed).Sum(o => o.Definition.MassProperties.Mass);
    }

    public sealed class AssemblyDocument : _AssemblyDocument
    {
        internal AssemblyDocument(Application app, string path) : base(app, path) { }
    }

    public class DrawingDocument : Document
    {
        internal DrawingDocument(Application app, string path) : base(app, path, DocumentTypeEnum.kDrawingDocumentObject)
        {
            // A new drawing here starts with exactly one sheet, whereas an Inventor drawing can
            // hold several sheets.
            Sheets = new Sheets(new[] { new Sheet(this, "Blatt:1") });
        }

        public Sheets Sheets { get; }
        /// <summary>
        /// The first sheet is returned whatever the user did; in Inventor, ActiveSheet is whichever
        /// sheet is currently active.
        /// </summary>
        public Sheet ActiveSheet => Sheets[1];

        internal override IEnumerable<Document> References() =>
            Sheets.SelectMany(s => s.DrawingViews).Select(v => (Document)v.ReferencedDocumentDescriptor.ReferencedDocument);
    }

    public class PresentationDocument : Document
    {
        /// <summary>Die Modelle der Präsentation mit ihrem Pfad aus der Datei.</summary>
        internal readonly List<KeyValuePair<string, Document>> Models = new List<KeyValuePair<string, Document>>();
        internal PresentationDocument(Application app, string path) : base(app, path, DocumentTypeEnum.kPresentationDocumentObject) { }
        internal override IEnumerable<Document> References() => Models.Select(m => m.Value);
    }

    /// <summary>
    /// Die Auswahl eines Dokuments. Jede Änderung löst OnChangeSelectSet (kBefore, kAfter) des Dokuments und
    /// OnUnSelect / OnSelect der UserInputEvents aus.
    /// </summary>
    public class SelectSet : ComList<object>
    {
        private readonly _Document doc;
        internal SelectSet(_Document doc) { this.doc = doc; }

        public void Clear() => Set(new object[0]);
        public void Select(object entity) => Set(Items.Concat(new[] { entity }));
        public void Remove(object entity) => Set(Items.Where(o => o != entity));
        public void SelectMultiple(ObjectCollection entities) => Set(Items.Concat(entities));

        /// <summary>Setzt die ganze Auswahl auf einmal (ein Ereignisdurchlauf).</summary>
        internal void Set(IEnumerable<object> entities)
        {
            var wanted = entities.Distinct().ToList();
            var added = wanted.Except(Items).ToList();
            var removed = Items.Except(wanted).ToList();
            if (added.Count == 0 && removed.Count == 0) return;
            doc.DocumentEvents.ChangeSelectSet(EventTimingEnum.kBefore);
            Items.Clear();
            Items.AddRange(wanted);
            doc.DocumentEvents.ChangeSelectSet(EventTimingEnum.kAfter);
            var input = doc.App.CommandManager.UserInputEvents;
            if (removed.Count > 0) input.UnSelect(new ObjectsEnumerator(removed));
            if (added.Count > 0) input.Select(new ObjectsEnumerator(added));
        }
    }
}
