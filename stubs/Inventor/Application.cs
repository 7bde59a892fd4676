// Stand-in for Autodesk Inventor's API: the application with its managers (commands, themes, transactions, design
// project, materials and appearances) as plain in-memory classes. Not Inventor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Inventor
{
    public enum DocumentTypeEnum { kUnknownDocumentObject, kPartDocumentObject, kAssemblyDocumentObject, kDrawingDocumentObject, kPresentationDocumentObject }
    public enum EventTimingEnum { kBefore, kAfter, kAbort }
    public enum HandlingCodeEnum { kEventNotHandled, kEventHandled, kEventCanceled }
    public enum SelectionPriorityEnum { kComponentSelectionPriority, kPartSelectionPriority }
    public enum MemberEditScopeEnum { kEditActiveMember, kEditAllMembers }
    public enum AppearanceSourceTypeEnum { kPartAppearance, kOverrideAppearance, kDefaultAppearance }

    [ProgId("Inventor.Application")]
    public class Application
    {
        private static Application running;
        private Document active;
        internal HostWindow Host;

        /// <summary>Eine leere laufende Instanz: kein Dokument, kein Fenster. Sie wird die laufende Instanz des Prozesses.</summary>
        public Application()
        {
            Documents = new Documents(this);
            TransactionManager = new TransactionManager();
            CommandManager = new CommandManager(this);
            ThemeManager = new ThemeManager(ApplicationEvents);
            running = this;
        }

        /// <summary>
        /// Die laufende Instanz des Prozesses. Beim ersten Zugriff ohne Instanz startet sie wie Inventor mit den Dateien
        /// der Befehlszeile (die letzte ist aktiv) und zeigt das Host-Fenster.
        /// </summary>
        public static Application Running
        {
            get
            {
                if (running != null) return running;
                var app = new Application();
                foreach (var arg in Environment.GetCommandLineArgs().Skip(1))
                    if (DocumentFile.TypeOf(arg) != DocumentTypeEnum.kUnknownDocumentObject)
                        app.Documents.Open(Path.GetFullPath(arg));
                app.Host = new HostWindow(app);
                app.Host.Show();
                return app;
            }
        }

        public Documents Documents { get; }
        public Document ActiveDocument => active;
        public DocumentTypeEnum ActiveDocumentType => active?.DocumentType ?? DocumentTypeEnum.kUnknownDocumentObject;
        /// <summary>Ohne Bearbeiten am Ort ist das bearbeitete Dokument das aktive.</summary>
        public Document ActiveEditDocument => active;
        /// <summary>
        /// Always the active document in this stub; Inventor returns the object being edited, such
        /// as a sketch during sketch editing.
        /// </summary>
        public object ActiveEditObject => active;
        /// <summary>
        /// This stub takes the host window's handle as the view's HWND; in Inventor, View.HWND is
        /// the handle of that view's own graphics window.
        /// </summary>
        public View ActiveView => active == null ? null : new View(MainFrameHWND);
        public ApplicationEvents ApplicationEvents { get; } = new ApplicationEvents();
        public AssemblyEvents AssemblyEvents { get; } = new AssemblyEvents();
        public StyleEvents StyleEvents { get; } = new StyleEvents();
        public TransactionManager TransactionManager { get; }
        public CommandManager CommandManager { get; }
        public TransientObjects TransientObjects { get; } = new TransientObjects();
        public ThemeManager ThemeManager { get; }
        public DesignProjectManager DesignProjectManager { get; } = new DesignProjectManager();
        public AssetLibrary ActiveMaterialLibrary => new AssetLibrary(DesignProjectManager.ActiveDesignProject.ActiveMaterialLibrary, true);
        public AssetLibrary ActiveAppearanceLibrary => new AssetLibrary(DesignProjectManager.ActiveDesignProject.ActiveAppearanceLibrary, false);
        /// <summary>
        /// Fixed "de_DE" in this stub; Inventor reports the language of its installation.
        /// </summary>
        public string LanguageCode => "de_DE";
        public string LoginUserName => Environment.UserName;
        /// <summary>
        /// 0 without a host window in this stub; Inventor gives the position of its main window.
        /// </summary>
        public int Left => Host?.Left ?? 0;
        public int Top => Host?.Top ?? 0;
        public int MainFrameHWND => Host == null || Host.IsDisposed ? 0 : (int)Host.Handle.ToInt64();
        public string Caption => Host?.Text ?? "Autodesk Inventor";

        /// <summary>Sichtbarkeit oder aktive Ansichtsdarstellung geändert (Inventor zeigt das im Grafikfenster; hier das Host-Fenster).</summary>
        internal event Action DisplayChanged;
        internal void OnDisplayChanged() => DisplayChanged?.Invoke();

        /// <summary>Aktiviert doc (oder keines) mit OnDeactivateDocument für das alte und OnActivateDocument für das neue.</summary>
        internal void Activate(Document doc)
        {
            if (doc == active) return;
            var old = active;
            if (doc != null) doc.Visible = true;
            if (old != null)
            {
                ApplicationEvents.Deactivate(old, EventTimingEnum.kBefore);
                ApplicationEvents.Deactivate(old, EventTimingEnum.kAfter);
            }
            if (doc != null) ApplicationEvents.Activate(doc, EventTimingEnum.kBefore);
            active = doc;
            if (doc != null) ApplicationEvents.Activate(doc, EventTimingEnum.kAfter);
        }

        /// <summary>Material bzw. Darstellung aus der aktiven Bibliothek; ein unbekannter Name gibt ein Asset nur mit Namen.</summary>
        internal Asset FindAsset(bool material, string name)
        {
            var assets = material ? ActiveMaterialLibrary.MaterialAssets : ActiveAppearanceLibrary.AppearanceAssets;
            return assets.FirstOrDefault(a => a.DisplayName == name) ?? new Asset(name ?? "");
        }
    }

    public class View
    {
        internal View(int hwnd) { HWND = hwnd; }
        public int HWND { get; }
    }

    public class TransientObjects
    {
        internal TransientObjects() { }
        public ObjectCollection CreateObjectCollection() => new ObjectCollection();
        public NameValueMap CreateNameValueMap() => new NameValueMap();
        public Color CreateColor(byte red, byte green, byte blue, double opacity) => new Color { Red = red, Green = green, Blue = blue, Opacity = opacity };
    }

    public class Color
    {
        internal Color() { }
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public double Opacity { get; set; }
    }

    public class ThemeManager
    {
        internal ThemeManager(ApplicationEvents events)
        {
            Themes = new Themes(new[] { "LightTheme", "DarkTheme" }.Select(n => new Theme(this, events, n)));
            ActiveTheme = Themes[1];
        }
        public Theme ActiveTheme { get; internal set; }
        public Themes Themes { get; }
    }

    public class Themes : ComList<Theme>
    {
        internal Themes(IEnumerable<Theme> themes) : base(themes) { }
        public Theme this[object indexOrName] => ByKey(indexOrName, t => t.Name);
    }

    public class Theme
    {
        private readonly ThemeManager manager;
        private readonly ApplicationEvents events;
        internal Theme(ThemeManager manager, ApplicationEvents events, string name) { this.manager = manager; this.events = events; Name = name; }
        public string Name { get; }

        public void Activate()
        {
            if (manager.ActiveTheme == this) return;
            events.OptionChange(EventTimingEnum.kBefore);
            manager.ActiveTheme = this;
            events.OptionChange(EventTimingEnum.kAfter);
        }
    }

    public class CommandManager
    {
        internal CommandManager(Application app)
        {
            // Inventors eigene Befehle, die das Programm ausführt; Befehle anderer Add-ins kennt der Stand-in nicht.
            ControlDefinition Def(string name, string text, Action run) => new ControlDefinition(this, name, text, run);
            // Only these six commands exist in this stub, while Inventor's ControlDefinitions hold
            // every command of the application and its add-ins. Those with a null action here only
            // raise the command events, where Inventor would run the command.
            ControlDefinitions = new ControlDefinitions(new[]
            {
                Def("AppFileSaveCmd", "Speichern", () => app.ActiveDocument?.Save()),
                Def("AppFileSaveAsCmd", "Speichern unter", null),
                Def("AppUndoCmd", "Rückgängig", () => app.TransactionManager.UndoTransaction()),
                Def("AppRedoCmd", "Wiederholen", () => app.TransactionManager.RedoTransaction()),
                Def("AppLaunchViaSpreadSheetCmd", "Tabelle bearbeiten", null),
                Def("AssemblyBillOfMaterialsCmd", "Stückliste", null),
            });
        }
        public string ActiveCommand { get; internal set; } = "";
        public ControlDefinitions ControlDefinitions { get; }
        public UserInputEvents UserInputEvents { get; } = new UserInputEvents();
        /// <summary>Nur im Stand-in: die Namen der ausgeführten Befehle.</summary>
        public List<string> ExecutedCommands { get; } = new List<string>();
    }

    public class ControlDefinitions : ComList<ControlDefinition>
    {
        internal ControlDefinitions(IEnumerable<ControlDefinition> defs) : base(defs) { }
        public ControlDefinition this[object indexOrName] => ByKey(indexOrName, d => d.InternalName);
    }

    public class ControlDefinition
    {
        private readonly CommandManager manager;
        private readonly Action run;
        internal ControlDefinition(CommandManager manager, string name, string text, Action run) { this.manager = manager; InternalName = name; DisplayName = text; this.run = run; }
        public string InternalName { get; }
        public string DisplayName { get; }

        public void Execute()
        {
            manager.ExecutedCommands.Add(InternalName);
            manager.UserInputEvents.ActivateCommand(InternalName);
            manager.ActiveCommand = InternalName;
            try { run?.Invoke(); }
            finally { manager.ActiveCommand = ""; }
            manager.UserInputEvents.TerminateCommand(InternalName);
        }
    }

    /// <summary>Eine rückgängig zu machende Änderung eines Eigenschaftswerts.</summary>
    public class Transaction
    {
        internal readonly Property Property;
        internal readonly object OldValue, NewValue;
        internal Transaction(Property property, object oldValue, object newValue) { Property = property; OldValue = oldValue; NewValue = newValue; }
    }

    /// <summary>
    /// Only property value changes passed to Record are undoable in this stub, one per transaction;
    /// Inventor's transactions cover every change to a document.
    /// </summary>
    public class TransactionManager
    {
        private readonly List<Transaction> undo = new List<Transaction>(), redo = new List<Transaction>();
        internal TransactionManager() { }
        public TransactionEvents TransactionEvents { get; } = new TransactionEvents();

        /// <summary>Eine neue Änderung verwirft die wiederherstellbaren (OnDelete).</summary>
        internal void Record(Property property, object oldValue, object newValue)
        {
            foreach (var t in redo)
            {
                TransactionEvents.Delete(t, EventTimingEnum.kBefore);
                TransactionEvents.Delete(t, EventTimingEnum.kAfter);
            }
            redo.Clear();
            undo.Add(new Transaction(property, oldValue, newValue));
        }

        public void UndoTransaction() => Step(undo, redo, true);
        public void RedoTransaction() => Step(redo, undo, false);

        private void Step(List<Transaction> from, List<Transaction> to, bool isUndo)
        {
            if (from.Count == 0) return;
            var t = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            if (isUndo) TransactionEvents.Undo(t, EventTimingEnum.kBefore); else TransactionEvents.Redo(t, EventTimingEnum.kBefore);
            t.Property.Raw = isUndo ? t.OldValue : t.NewValue;
            t.Property.Parent.Owner.Dirty = true;
            to.Add(t);
            if (isUndo) TransactionEvents.Undo(t, EventTimingEnum.kAfter); else TransactionEvents.Redo(t, EventTimingEnum.kAfter);
        }
    }

    // Das aktive Entwurfsprojekt ist Samples/Standard.ipj neben der Stubs.dll, im eigenen Textformat des Stand-ins
    // (nicht Inventors .ipj), je Zeile Name=Wert, Pfade relativ zur Projektdatei:
    //   Name=Standard
    //   Materialbibliothek=Materialbibliothek.txt      (Textdatei: ein Material-DisplayName je Zeile, # Kommentar)
    //   Darstellungsbibliothek=Darstellungsbibliothek.txt   (ebenso: eine Darstellung je Zeile)
    //   Bibliothek.Normteile=Normteile                 (Bibliothekspfad "Normteile")
    //   ContentCenter=Content Center Files
    public class DesignProjectManager
    {
        internal DesignProjectManager() { }
        public DesignProject ActiveDesignProject { get; } = new DesignProject(Path.Combine(
            Path.GetDirectoryName(typeof(DesignProject).Assembly.Location), "Samples", "Standard.ipj"));
    }

    public class DesignProject
    {
        internal DesignProject(string file)
        {
            var dir = Path.GetDirectoryName(file);
            var lines = (File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                .Where(l => l.Contains("=") && !l.StartsWith("#")).Select(l => l.Split(new[] { '=' }, 2)).ToList();
            string Get(string key) => lines.FirstOrDefault(p => p[0].Trim() == key)?[1].Trim();
            string Full(string p) => p == null ? "" : Path.Combine(dir, p.Replace('\\', Path.DirectorySeparatorChar));
            Name = Get("Name") ?? Path.GetFileNameWithoutExtension(file);
            ActiveMaterialLibrary = new ProjectAssetLibrary(Full(Get("Materialbibliothek")));
            ActiveAppearanceLibrary = new ProjectAssetLibrary(Full(Get("Darstellungsbibliothek")));
            LibraryPaths = new ProjectPaths(lines.Where(p => p[0].StartsWith("Bibliothek."))
                .Select(p => new ProjectPath(p[0].Trim().Substring("Bibliothek.".Length), Full(p[1].Trim()))));
            ContentCenterPath = Full(Get("ContentCenter"));
        }
        public string Name { get; }
        public ProjectAssetLibrary ActiveMaterialLibrary { get; }
        public ProjectAssetLibrary ActiveAppearanceLibrary { get; }
        public ProjectPaths LibraryPaths { get; }
        public string ContentCenterPath { get; }
    }

    public class ProjectAssetLibrary
    {
        internal ProjectAssetLibrary(string file) { LibraryFilename = file; }
        public string LibraryFilename { get; }
        public string DisplayName => Path.GetFileNameWithoutExtension(LibraryFilename);
    }

    public class ProjectPaths : ComList<ProjectPath>
    {
        internal ProjectPaths(IEnumerable<ProjectPath> paths) : base(paths) { }
    }

    public class ProjectPath
    {
        internal ProjectPath(string name, string path) { Name = name; Path = path; }
        public string Name { get; }
        public string Path { get; }
    }

    /// <summary>Eine Bibliothek: die Textdatei des Projekts, ein Asset-DisplayName je Zeile.</summary>
    public class AssetLibrary
    {
        private readonly string file;
        private readonly bool material;
        internal AssetLibrary(ProjectAssetLibrary library, bool material) { file = library.LibraryFilename; DisplayName = library.DisplayName; this.material = material; }
        public string DisplayName { get; }
        public AssetsEnumerator MaterialAssets => Read(material);
        public AssetsEnumerator AppearanceAssets => Read(!material);

        private AssetsEnumerator Read(bool any) => new AssetsEnumerator(!any || !File.Exists(file) ? new Asset[0]
            : File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => new Asset(l)));
    }

    public class AssetsEnumerator : ComList<Asset>
    {
        internal AssetsEnumerator(IEnumerable<Asset> assets) : base(assets) { }
        public Asset this[object indexOrName] => ByKey(indexOrName, a => a.DisplayName);
    }

    public class Asset
    {
        internal Asset(string displayName) { Name = DisplayName = displayName; }
        public string Name { get; }
        public string DisplayName { get; }
    }
}
