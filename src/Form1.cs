/*
 * Shows and edits the properties of the current Inventor selection as rows of colour strip, label
 * and input control. Events, mostly from SelectSetWatcher, are filtered, gathered by a 150 ms
 * one-shot timer and handed to UpdateGrid on the UI thread. UpdateGrid fills coboFileList and
 * keeps the selection list and property collections in its Tag; picking an entry builds the rows,
 * and edits return through UpdateValues and a rebuild. Guard flags mute control events during
 * code-driven changes, open assembly saves suppress rebuilds, and a one-second watchdog locks
 * input and clears guards stuck too long. Form1_Shown must run first: it subscribes the events,
 * starts the watchdog and loads the configuration.
 */
using CommonTools;
using Inventor;
using IPropertyGrid.Extensions;
using IPropertyGrid.ITPropertyDef;
using IPropertyGrid.InputControls;
using IPropertyGrid.MISC;
using IPropertyGrid.PropertyChain;
using IPropertyGrid.UIAppearance;
using ITTranslate2026_Net10;
using Syncfusion.Licensing;
using Syncfusion.WinForms.Controls;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace IPropertyGrid
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Public so a host can set it before the form is shown. Form1_Shown fills it from the
        /// executing assembly's version only while it is still null, and btnIPropsAuswählen_Click
        /// passes it to the import/export dialog.
        /// </summary>
        public string Version;

        /// <summary>
        /// Win32 SetFocus from user32. ClearTableLayoutPanel uses it to move keyboard focus to the
        /// window of Inventor's active view before the row controls are removed.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// Set once, in a constructor: the parameterless one fetches the running instance, the
        /// other takes it from the caller. Every Inventor access in the form goes through this
        /// reference.
        /// </summary>
        private readonly Inventor.Application invApp;


        #region Fields
        /// <summary>
        /// Compared with the current theme name in InvAppEvents_OnApplicationOptionChange; only a
        /// change of this name re-applies the colours and icons.
        /// </summary>
        private string activeThemeName;

        /// <summary>
        /// The Inventor event sources are kept in fields so that Form1_FormClosing can detach the
        /// same handlers that Form1_Shown attached.
        /// </summary>
        private ApplicationEvents invAppEvents;
        private AssemblyEvents assemblyEvents;
        private TransactionEvents transactionEvents;
        private UserInputEvents userInputEvents;

        /// <summary>
        /// Display definitions from the configuration import. Null until the "FirstTime" pass or a
        /// change of the configuration combo box loads them; while null,
        /// IpropertyCollectionListFromSelectSet returns null and CoboFileList_SelectedIndexChanged
        /// stops with a message.
        /// </summary>
        private List<ITPropertyDef.ITPropertyDisplayDef> displayDefList;
        /// <summary>
        /// Handed to frmSuchen when it opens and read back in FrmSuchen_FormClosing, so the search
        /// dialog starts with the last selection set.
        /// </summary>
        private DataTable _letzterAuswahlsatz;

        // Flag: keine OnChanged während z. B. SelectedIndexChanged am Code
        private bool selectionByCode = false;

        // Während des Grid-Aufbaus gesetzt, damit Control-Ereignisse ignoriert werden
        private bool updateByCode;

        // Zeitpunkt, seit dem ein SaveAs-Befehl aktiv ist
        private DateTime _saveAsSince = DateTime.MinValue;

        /// <summary>
        /// Label padding in pixels. Rows are created with the padding on the right; HighlightRow
        /// moves it to the left, so the label text shifts right by 6 px while its row is hovered.
        /// </summary>
        private const int INDENT = 6;

        /// <summary>
        /// One-shot System.Threading timer, replaced on every accepted event under _debounceLock.
        /// Its callback runs on a thread-pool thread, which is why ExecuteDebouncedUpdate has to
        /// marshal to the UI thread.
        /// </summary>
        private System.Threading.Timer _updateDebounceTimer;
        /// <summary>
        /// Example: three selection events 40 ms apart each restart the timer, so a single update
        /// runs 150 ms after the third one and carries all three event names.
        /// </summary>
        private const int DEBOUNCE_DELAY_MS = 150;
        /// <summary>
        /// Set first thing in Form1_FormClosing. The watchdog, the debounce callback and
        /// ProcessPendingUpdate check it and stop, so no rebuild starts on a closing form.
        /// </summary>
        private bool _isClosing;
        private System.Windows.Forms.Timer _watchdogTimer;
        /// <summary>
        /// Counts watchdog resets; only used to number the reset entries in the log.
        /// </summary>
        private int _watchdogAlarms;
        /// <summary>
        /// Counts UpdateGrid passes that get past the early exits for no document, the first-time
        /// pass and save suppression.
        /// </summary>
        private int _updateGridCallCount;
        /// <summary>
        /// Lays a still picture over tlpProps while rows are torn down and rebuilt. Created only by
        /// the constructor that takes the Inventor application; every use goes through ?. so a null
        /// overlay is skipped.
        /// </summary>
        private ScreenshotOverlayComponent screenshotOverlay;
        private ChainRepository chainRepository;
        /// <summary>
        /// Incremented on each Control_MouseEnter that reads the model states successfully; written
        /// into log lines and into the watchdog detail for updateByCode.
        /// </summary>
        private long _mouseEnterCount;
        /// <summary>
        /// Holds the label colour from the last HighlightRow; ClearHighlightRow writes it back. One
        /// field for all rows, so Enter and Leave must come in pairs.
        /// </summary>
        private System.Drawing.Color backupColor;

        /// <summary>
        /// Guards _pendingEvents and _updateDebounceTimer, which
        /// SelectSetWatcher_OnSelectionChanged and CancelPendingUpdate change and the timer
        /// callback reads on a thread-pool thread.
        /// </summary>
        private readonly object _debounceLock = new object();
        /// <summary>
        /// Ordinal set: the same event name repeated within one debounce window is kept once, so
        /// the reason text counts distinct event names.
        /// </summary>
        private readonly HashSet<string> _pendingEvents = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Last value ComboBoxXT_OnValueChanged passed on for writing. When the user picks the "not
        /// present" entry, the combo box is set back to this value instead of writing anything.
        /// </summary>
        private string lastValidSelection = string.Empty;

        // Dokumentnamen, deren kAfter noch aussteht (statt eines nackten Zählers)
        private readonly List<string> _saveOffen = new();
        // Name des ältesten offenen Dokuments (für das Protokoll)
        private string _saveStartName = string.Empty;

        // Verwaltung der Kontrollpaare (Label + Eingabesteuerelement)
        private List<Tuple<Control, Control>> controlPairs = new List<Tuple<Control, Control>>();

        // Flag zur Verwaltung des ersten Aufrufs.
        private bool firstTime = true;

        // Aktive SaveAs-Befehle
        private readonly HashSet<string> _saveAsCommands = new();
        /// <summary>
        /// Number of documents whose save has started (kBefore) but not yet ended; shown in the
        /// watchdog detail.
        /// </summary>
        private int OpenSaveCount => _saveOffen.Count;
        /// <summary>
        /// True while at least one tracked save-as command has been activated and not yet
        /// terminated. IsUpdateTrigger drops document activation and deactivation events while it
        /// holds.
        /// </summary>
        private bool SaveAsCommandActive => _saveAsCommands.Count > 0;

        /// <summary>
        /// Time since the first of the currently open save-as commands started; zero when none is
        /// open.
        /// </summary>
        private TimeSpan SaveAsActiveDuration => SaveAsCommandActive ? DateTime.Now - _saveAsSince : TimeSpan.Zero;

        /// <summary>
        /// Keeps the set of open save-as commands, driven by the Activate and Terminate event names
        /// in SelectSetWatcher_OnSelectionChanged. A duplicate activate or a terminate without
        /// activate leaves the set unchanged and is only logged.
        /// </summary>
        private void SetSaveAsActive(string command, bool activate)
        {
            if (activate)
            {
                // The start time is stamped only when the set goes from empty to one entry.
                // Example: a second command activated 5 s after the first does not restart the
                // clock, so the duration still counts from the first.
                if (_saveAsCommands.Count == 0) _saveAsSince = DateTime.Now;

                if (!_saveAsCommands.Add(command))
                    Logger.WriteLine($"saveAsCommandActive: doppeltes Activate für {command}");
                Logger.WriteLine($"saveAsCommandActive AN  ({command}) -> " + $"aktiv=[{string.Join(",", _saveAsCommands)}]");
            }
            else
            {
                // Read before the removal: removing the last command makes SaveAsActiveDuration
                // zero, and the log would show 0.0 s.
                double seconds = SaveAsActiveDuration.TotalSeconds;
                if (!_saveAsCommands.Remove(command))
                    Logger.WriteLine($"saveAsCommandActive: Terminate ohne Activate für {command}");
                Logger.WriteLine($"saveAsCommandActive AUS ({command}) nach {seconds:F1} s -> " + $"aktiv=[{string.Join(",", _saveAsCommands)}]");
            }
        }

        // --- Warte-Watchdog -------------------------------------------- //
        // Ein Schutzflag, das nie zurückgesetzt wird, sperrt die Anzeige
        // dauerhaft. Der Watchdog sperrt nach der Warnschwelle die Eingabe
        // und setzt das Flag nach der Rücksetzschwelle zurück.

        private readonly Dictionary<string, DateTime> _watchSince = new Dictionary<string, DateTime>();
        /// <summary>
        /// Keys already warned about in the current stuck period; keeps the warning to one log line
        /// per period.
        /// </summary>
        private readonly HashSet<string> _watchWarned = new HashSet<string>();
        /// <summary>
        /// Text of the latest warning ("key, seconds"); WatchLock puts it into the tooltip of the
        /// status label.
        /// </summary>
        private string _watchDetail = string.Empty;

        /// <summary>Ergebnis der Prüfung eines Schutzflags.</summary>
        private enum WatchState { Ok, Warnung, Reset }

        /// <summary>
        /// Führt den Dauermerker eines Schutzflags nach: Ist das Flag nicht
        /// gesetzt, entfällt er, ab der Warnschwelle meldet er eine Sperre,
        /// ab der Rücksetzschwelle verlangt er das Zurücksetzen. Die Warnung
        /// wird je Merker nur einmal protokolliert.
        /// </summary>
        private WatchState WatchFlag(string key, bool active, int warnSeconds, int resetSeconds, string detail)
        {
            // Flag cleared: start time and warning mark are dropped, so the next time the flag is
            // set its clock starts from zero.
            if (!active)
            {
                _watchSince.Remove(key);
                _watchWarned.Remove(key);
                return WatchState.Ok;
            }

            // The first tick that sees the flag set only records the time and reports Ok; the real
            // stuck time can therefore be up to one timer interval longer than the logged one.
            if (!_watchSince.TryGetValue(key, out DateTime since))
            {
                _watchSince[key] = DateTime.Now;
                return WatchState.Ok;
            }

            // Example with warn 30 and reset 60: first seen at tick 0; ticks up to 29 give Ok;
            // tick 30 logs once and every tick to 59 gives Warnung; tick 60 gives Reset and drops
            // the entries, so once the caller clears the flag the next tick goes through the
            // inactive branch.
            double elapsed = (DateTime.Now - since).TotalSeconds;

            // The reset threshold is tested before the warning threshold, so a flag past both
            // always returns Reset.
            if (elapsed >= resetSeconds)
            {
                _watchdogAlarms++;
                Logger.WriteLine($"WATCHDOG #{_watchdogAlarms}: {key} klemmt " + $"seit {elapsed:F0} s ({detail}) -> ZURÜCKGESETZT");
                _watchSince.Remove(key);
                _watchWarned.Remove(key);
                return WatchState.Reset;
            }

            if (elapsed >= warnSeconds)
            {
                // HashSet.Add returns false for a key already present, so the log line and
                // _watchDetail are written only on the first warning tick.
                if (_watchWarned.Add(key))
                {
                    Logger.WriteLine($"WATCHDOG: {key} steht seit {elapsed:F0} s ({detail}) -> Eingabe gesperrt");
                    _watchDetail = $"{key}, {elapsed:F0} s";
                }
                return WatchState.Warnung;
            }
            return WatchState.Ok;
        }

        // Anzeige ist durch den Watchdog gesperrt
        private bool _watchLocked;

        /// <summary>
        /// Does nothing when already locked. Disabling tlpMain blocks every input on the form; the
        /// status label shows the translated notice and its tooltip names the stuck flag and the
        /// log folder.
        /// </summary>
        private void WatchLock()
        {
            if (_watchLocked) return;
            _watchLocked = true;
            tlpMain.Enabled = false;
            lblStatus.Text = TR.T("Anzeige blockiert - Eingabe gesperrt.\r\n" + "Bitte GDK-Support informieren.");
            lblStatus.Visible = true;
            toolTip1.SetToolTip(lblStatus,
                "Watchdog: " + _watchDetail
                + "\r\nProtokoll: %LocalAppData%\\ITiPropertyBrowser");
        }

        /// <summary>
        /// Does nothing when not locked. tlpMain is re-enabled unconditionally; WatchdogTick
        /// follows an unlock with UpdateGrid, which then sets the enabled state that fits the
        /// selection.
        /// </summary>
        private void WatchUnlock()
        {
            if (!_watchLocked) return;
            _watchLocked = false;
            Logger.WriteLine("WATCHDOG: Eingabe wieder freigegeben");
            lblStatus.Visible = false;
            toolTip1.SetToolTip(lblStatus, string.Empty);
            tlpMain.Enabled = true;
        }

        /// <summary>
        /// Runs on the UI thread once a second (a WinForms timer). Five guard flags are checked in
        /// turn; any Warnung locks the input, any Reset clears that flag and asks for a rebuild.
        /// Exceptions are logged and swallowed so the timer keeps ticking.
        /// </summary>
        private void WatchdogTick(object sender, EventArgs e)
        {
            if (_isClosing || IsDisposed) return;
            try
            {
                bool lockInput = false;       // eine Sperre gemeldet -> Anzeige sperren
                bool resetOccurred = false;   // Merker zurückgesetzt -> Grid neu aufbauen

                // 'updateByCode' schützt den Grid-Neuaufbau. Steht er länger
                // ohne laufenden Aufbau, ist UpdateGrid() abgebrochen.
                WatchState state = WatchFlag("updateByCode", updateByCode && !_updateRunning,
                     30,
                      60, $"_updateRunning=False, mouseEnter={_mouseEnterCount}");
                // updateByCode counts as stuck only while no UpdateGrid pass runs, since a running
                // pass holds it on purpose; the reset also clears it for Control_MouseEnter and
                // the event guard.
                switch (state)
                {
                    case WatchState.Warnung:
                        lockInput = true; break;
                    case WatchState.Reset:
                        updateByCode = false;
                        resetOccurred = true;
                        break;
                }

                // selectionByCode is set around selection restores and silent combo box
                // selections; left set, it would mute the model-state and priority handlers.
                state = WatchFlag("selectionByCode",
                    selectionByCode,
                      30,
                        60, "");
                switch (state)
                {
                    case WatchState.Warnung:
                        lockInput = true; break;
                    case WatchState.Reset:
                        selectionByCode = false;
                        resetOccurred = true;
                        break;
                }

                // 'SuppressUpdate': gemeldet werden die offenen Speichervorgänge
                // und die älteste Sperrdauer.
                state = WatchFlag("SuppressUpdate",
                    SelectSetWatcher.SuppressUpdate,
                      60,
                       120,
                    $"offen={OpenSaveCount} [{string.Join(" | ", _saveOffen)}], " +
                        $"älteste seit {SelectSetWatcher.LongestSuppression.TotalSeconds:F0} s");
                // The suppression is reported with the open save list and the age of the oldest
                // suppression.
                switch (state)
                {
                    case WatchState.Warnung:
                        lockInput = true; break;
                    case WatchState.Reset:
                        {
                            // Sperre UND Merker zurücksetzen
                            SelectSetWatcher.ResetSuppressUpdate("Watchdog");
                            // The open save list is cleared together with the suppression, so the
                            // next kBefore is again treated as the start of a new save.
                            _saveOffen.Clear();
                            _saveStartName = string.Empty;
                            resetOccurred = true;
                            break;
                        }
                }

                // 'saveAsCommandActive' schützt gegen ein nie eingetroffenes Terminate.
                state = WatchFlag("saveAsCommandActive",
                      SaveAsCommandActive,
                      60,
                      300, "[" + string.Join(",", _saveAsCommands) + "]");
                // Longer reset threshold (300 s) than the other flags, since a save-as dialog can
                // stay open while the user chooses a file.
                switch (state)
                {
                    case WatchState.Warnung:
                        lockInput = true; break;
                    case WatchState.Reset:
                        _saveAsCommands.Clear();
                        resetOccurred = true;
                        break;
                }

                // 'WaitForVaultCheckout' schützt gegen einen hängenden Checkout-Vorgang.
                state = WatchFlag("WaitForVaultCheckout",
                      SelectionListItem.WaitForVaultCheckout,
                      60,
                      300, "");
                // The checkout wait flag is static on SelectionListItem; it is reset directly
                // there.
                switch (state)
                {
                    case WatchState.Warnung:
                        lockInput = true; break;
                    case WatchState.Reset:
                        SelectionListItem.WaitForVaultCheckout = false;
                        resetOccurred = true;
                        break;
                }

                // Any warning locks and ends the tick. A flag reset in the same tick does not
                // rebuild now; the next tick without warnings finds wasLocked and rebuilds.
                if (lockInput) { WatchLock(); return; }

                // Captured before the unlock so that leaving the locked state triggers exactly one
                // rebuild.
                bool wasLocked = _watchLocked;
                WatchUnlock();

                // BeginInvoke queues the rebuild after this tick handler returns instead of
                // running it inside the timer event.
                if (resetOccurred || wasLocked)
                    BeginInvoke(new Action(() => UpdateGrid("Watchdog")));
            }
            catch (Exception x)
            {
                // Logged and swallowed: an exception escaping a WinForms timer handler would not
                // stop the timer but could end the process.
                Logger.WriteLine("WATCHDOG FEHLER: " + x.GetType().Name + ": " + x.Message);
            }
        }

        #endregion

        #region Designer fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeaderName;
        private System.Windows.Forms.Label lblHeaderWert;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.ComboBox coboFileList;
        private System.Windows.Forms.ComboBox coboActiveModelState;
        private Syncfusion.WinForms.Controls.SfButton btnShowModelStatesTable;
        private System.Windows.Forms.CheckBox cbModelStateEditScope;
        internal System.Windows.Forms.RadioButton rbKomponentenpriorität;
        private System.Windows.Forms.FlowLayoutPanel flpIAM;
        internal System.Windows.Forms.RadioButton rbBauteilpriorität;
        private System.Windows.Forms.FlowLayoutPanel flpIDWDWG;
        internal System.Windows.Forms.RadioButton rbIPropsFromDrawing;
        internal System.Windows.Forms.RadioButton rbIPropsFromBaseView;
        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.CheckBox cbCalculateMass;
        private System.Windows.Forms.ComboBox coboiPropKonfig;
        public System.Windows.Forms.TableLayoutPanel tlpProps;
        private Syncfusion.WinForms.Controls.SfButton btnSync;
        private System.Windows.Forms.Label lblStatus;
        internal Syncfusion.WinForms.Controls.SfButton btnIPropsAuswählen;
        internal Syncfusion.WinForms.Controls.SfButton btnPinsel;
        internal Syncfusion.WinForms.Controls.SfButton btnSuchen;
        internal Syncfusion.WinForms.Controls.SfButton btnBOM;
        private Syncfusion.WinForms.Controls.SfButton btnUpdate;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panelTestButtons;
        private System.Windows.Forms.Button btnTest1;
        private System.Windows.Forms.Button btnTest3;
        private System.Windows.Forms.Button btnTest2;
        private System.Windows.Forms.CheckBox cbIgnorekAfter;
        #endregion

        /// <summary>
        /// Parameterless form: registers the Syncfusion license before InitializeComponent creates
        /// the Syncfusion buttons and attaches to the running Inventor instance. It does not set
        /// the header texts or the screenshot overlay that the other constructor sets.
        /// </summary>
        public Form1()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            InitializeComponent();
            // The designer wires this handler; it is detached so that filling and selecting the
            // configuration combo box in InitializeUI imports nothing and rebuilds nothing. The
            // "FirstTime" pass of UpdateGrid attaches it again.
            coboiPropKonfig.SelectedIndexChanged -= new EventHandler(coboiPropKonfig_SelectedIndexChanged);

            // invApp has no initializer, so it is null here and the running instance is fetched
            // through Marshal2.GetActiveObject.
            if (invApp == null)
            {
                //mit dem laufenden Autodesk Inventor verbinden
                invApp = (Inventor.Application)CommonTools
                                                .Marshal2
                                                .GetActiveObject("Inventor.Application");
            }
        }


        /// <summary>
        /// Constructor for a host that already holds the Inventor application. Event hookup and the
        /// first grid build wait until Form1_Shown.
        /// </summary>
        public Form1(Inventor.Application _invApp)
        {
            Logger.WriteLine("Construct Form1");
            invApp = _invApp;

            InitializeComponent();

            Logger.WriteLine("> > > > Form1 Constructor: -= coboiPropKonfig_SelectedIndexChanged");
            // Detached for the same reason as in the parameterless constructor; the "FirstTime"
            // pass re-attaches it.
            coboiPropKonfig.SelectedIndexChanged -= new EventHandler(coboiPropKonfig_SelectedIndexChanged);

            // Header and radio button texts and the single "Vorgabe" configuration entry are set
            // here again, replacing the designer values.
            lblHeaderName.Text = "Name";
            lblHeaderWert.Text = "Wert";
            rbIPropsFromBaseView.Text = "Modell (der Erstansicht)";
            rbIPropsFromDrawing.Text = "Zeichnung";
            coboiPropKonfig.Items.Clear();
            coboiPropKonfig.Items.AddRange(new object[] { "Vorgabe" });
            lblStatus.Text = "Status:";

            // DoubleBuffering für das übergeordnete Panel von tlpProps setzen
            var parent = tlpProps.Parent as Panel;
            // DoubleBuffered is a protected property of Control, so it is set through reflection
            // on the panel holding tlpProps to cut flicker while rows are swapped.
            if (parent != null)
            {
                parent.GetType().GetProperty("DoubleBuffered",
                       BindingFlags.Instance | BindingFlags.NonPublic)
                      ?.SetValue(parent, true, null);
            }

            // The overlay targets tlpProps and is added to components so that Dispose releases it
            // with the form.
            screenshotOverlay = new ScreenshotOverlayComponent();
            screenshotOverlay.TargetControl = this.tlpProps;
            if (components == null)
                components = new System.ComponentModel.Container();
            components.Add(screenshotOverlay);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Start: Oberfläche, Inventor-Ereignisse, SelectSetWatcher, Watchdog, dann der
        /// "FirstTime"-Durchlauf (Konfiguration) und der erste echte Aufbau des Grids.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            // ??= keeps a version that a host set before showing the form.
            Version ??= Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // InitializeUI assigns invAppEvents, so it must run before the subscriptions below.
            InitializeUI();

            invAppEvents.OnApplicationOptionChange += InvAppEvents_OnApplicationOptionChange;
            invAppEvents.OnSaveDocument += InvAppEvents_OnSaveDocument;
            assemblyEvents = invApp.AssemblyEvents;
            assemblyEvents.OnOccurrenceChange += AssemblyEvents_OnOccurrenceChange;
            transactionEvents = invApp.TransactionManager.TransactionEvents;
            transactionEvents.OnUndo += TransactionEvents_OnUndo;
            transactionEvents.OnRedo += TransactionEvents_OnRedo;
            userInputEvents = invApp.CommandManager.UserInputEvents;
            userInputEvents.OnTerminateCommand += UserInputEvents_OnTerminateCommand;

            // The watcher is initialised with the application before this form subscribes to its
            // selection event.
            SelectSetWatcher.Initialize(invApp);
            SelectSetWatcher.OnSelectionChanged += SelectSetWatcher_OnSelectionChanged;

            // A WinForms timer raises Tick on the UI thread, so WatchdogTick may touch controls
            // without Invoke.
            _watchdogTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            _watchdogTimer.Tick += WatchdogTick;
            _watchdogTimer.Start();

            // With firstTime still true this pass loads the configuration, re-attaches the
            // configuration handler and raises the activation handler, then stops at the firstTime
            // check. With no active document it returns before all of that, and displayDefList
            // stays null until the configuration changes.
            UpdateGrid("FirstTime");
            firstTime = false;
            // First real build, now that the configuration is loaded and firstTime is cleared.
            UpdateGrid("Form1_Shown");
        }

        /// <summary>
        /// Order matters: colours need AppearanceManager initialised, translations must exist
        /// before the configuration is imported, and the mass checkbox needs its saved state read
        /// before SetCalculateMass overwrites it.
        /// </summary>
        private void InitializeUI()
        {
            // Initialisierung Farbe und Style.
            AppearanceManager.Initialize(invApp);

            // Aktive Theme-Namen speichern
            activeThemeName = invApp.ThemeManager.ActiveTheme.Name;

            //Form Farbe und Stile
            UpdateControlAppearance();

            // Fetched here; Form1_Shown subscribes OnApplicationOptionChange and OnSaveDocument on
            // it afterwards.
            invAppEvents = invApp.ApplicationEvents;
            // Übersetzungen vor der Konfiguration laden: die Vorgabe wird beim ersten Start in der
            // Sprache des Programms angelegt.
            InitializeTranslation();

            // Combobox mit verfügbaren Konfigurationsdateien füllen + Standard-
            // konfiguration aktivieren.

            Configuration.ImportConfigToComboBox(coboiPropKonfig);
            // The configuration combo box handler is detached at this point, so whatever these
            // calls select does not yet import a configuration.
            Configuration.ActivateConfig();

            // Im Einzelteil oder ohne Auswahl gibt es nichts einzustellen.
            EnableModelStateUI(false);

            // Massenberechnung zunächst ausschalten; den letzten Zustand vorher lesen
            bool masseZuletztAN = Properties.Settings.Default.MasseeigenschaftZuletztAN;
            // The designer default is unchecked, so this assignment raises no CheckedChanged.
            // SetCalculateMass then stores false in MasseeigenschaftZuletztAN, which is why the
            // last state was read just before.
            cbCalculateMass.Checked = false;
            SetCalculateMass(false);

            panel1.AutoScroll = true;
            tlpProps.AutoSize = true;
            tlpProps.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
            tlpProps.Dock = DockStyle.Top;
            tlpProps.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            lblStatus.Text = string.Empty;
            // 1 means always on, 2 always off, 3 restore the last state; any other value leaves it
            // off. Turning it on fires CbCalculateMass_CheckedChanged, whose UpdateGrid call stops
            // at the firstTime check, so only the image and the setting change.
            switch (Properties.Settings.Default.MasseeigenschaftenInBG)
            {
                case 1:
                    cbCalculateMass.Checked = true;
                    break;
                case 2:
                    cbCalculateMass.Checked = false;
                    break;
                case 3:
                    cbCalculateMass.Checked = masseZuletztAN;
                    break;
            }
            // Iso-Sprache Setzen
            Configuration.Iso = invApp.LanguageCode.Replace('_', '-');

            // MouseEnterWatcher starten
            AttachMouseEnterWatcher(Controls);
        }
        /// <summary>
        /// Reacts only to the after-event and only when the theme name differs from the stored one;
        /// other option changes pass through untouched.
        /// </summary>
        private void InvAppEvents_OnApplicationOptionChange(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            // Theme switch: colours are re-read and applied to the fixed controls. Grid rows take
            // their colours when FillTableLayoutPanel creates them and keep the old ones until the
            // next rebuild.
            if (BeforeOrAfter == EventTimingEnum.kAfter && activeThemeName != invApp.ThemeManager.ActiveTheme.Name)
            {
                // Aktualisiere den Theme-Namen
                activeThemeName = invApp.ThemeManager.ActiveTheme.Name;

                AppearanceManager.Initialize(invApp);
                UpdateControlAppearance();

                Invalidate(true); // Rekursiv alle Kinder aktualisieren
            }
            // Reported as not handled, so Inventor's own handling of the option change goes on.
            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }
        /// <summary>
        /// Enables or disables the whole assembly flow panel: priority buttons, search, BOM and
        /// mass checkbox together.
        /// </summary>
        private void EnableIAMButtons(bool enabled)
        {
            flpIAM.Enabled = enabled;
        }
        /// <summary>
        /// Reads ControlColors and the theme from AppearanceManager, so
        /// AppearanceManager.Initialize has to run first; called at start and after a theme change.
        /// </summary>
        private void UpdateControlAppearance()
        {
            // Form
            BackColor = ControlColors.WndBack;
            ForeColor = ControlColors.WndText;

            // TLP main control
            tlpMain.BackColor = ControlColors.WndBack;
            tlpMain.ForeColor = ControlColors.WndText;

            // Combobox Dateiliste
            coboFileList.FlatStyle = FlatStyle.Popup;
            coboFileList.BackColor = ControlColors.WndBack;
            coboFileList.ForeColor = ControlColors.WndText;

            // Label Status
            lblStatus.BackColor = ControlColors.WndBack;
            lblStatus.ForeColor = ControlColors.WndText;

            // Modellzustand-Combobox
            coboActiveModelState.FlatStyle = FlatStyle.Popup;
            coboActiveModelState.BackColor = ControlColors.CtrlBack;
            coboActiveModelState.ForeColor = ControlColors.WndText;

            // Checkbox Bearbeitungsbereich Modellzustände
            cbModelStateEditScope.FlatStyle = FlatStyle.Flat;
            cbModelStateEditScope.FlatAppearance.BorderSize = 0;
            cbModelStateEditScope.BackColor = ControlColors.CtrlBack;
            cbModelStateEditScope.ForeColor = ControlColors.WndText;
            // The edit-scope image is picked by theme here; CbModelStateEditScope_CheckedChanged
            // sets its own images when the box is toggled.
            if (AppearanceManager.Theme == AppearanceManager.InventorTheme.Dunkel)
                cbModelStateEditScope.Image = Properties.Resources.ModelStateEditScopeDark;
            else
                cbModelStateEditScope.Image = Properties.Resources.ModelStateEditScope;

            // Button Modellzustände-Tabelle
            ControlColors.SetSyncfusionButtonStyle(btnShowModelStatesTable);

            // Panel1
            panel1.BackColor = ControlColors.WndBack;
            panel1.ForeColor = ControlColors.WndText;

            // tlpProps (innere tlp in Panel1)
            tlpProps.BackColor = ControlColors.WndBack;
            tlpProps.ForeColor = ControlColors.WndText;

            // Header-Labels Tabelle
            lblHeaderName.BackColor = ControlColors.WndBack;
            lblHeaderName.ForeColor = ControlColors.WndTextMain;
            lblHeaderName.Font = PaintEventFonts.GetFontBold(lblHeaderName);
            lblHeaderWert.BackColor = ControlColors.WndBack;
            lblHeaderWert.ForeColor = ControlColors.WndTextMain;
            lblHeaderWert.Font = PaintEventFonts.GetFontBold(lblHeaderWert);

            // flpIDWDWG Flowpanel: Optionen für Zeichnungen
            flpIDWDWG.BackColor = ControlColors.WndBack;
            flpIDWDWG.ForeColor = ControlColors.WndText;

            // Radiobutton rbIPropsFromBaseView - Modell der Erstansicht
            rbIPropsFromBaseView.BackColor = ControlColors.WndBack;
            rbIPropsFromBaseView.ForeColor = ControlColors.WndText;

            // Radiobutton rbIPropsFromDrawing - Zeichnung
            rbIPropsFromDrawing.BackColor = ControlColors.WndBack;
            rbIPropsFromDrawing.ForeColor = ControlColors.WndText;

            // button für iPropsync
            ControlColors.SetSyncfusionButtonStyle(btnSync);

            // Combobox Konfiguration
            coboiPropKonfig.FlatStyle = FlatStyle.Popup;
            coboiPropKonfig.BackColor = ControlColors.CtrlBack;
            coboiPropKonfig.ForeColor = ControlColors.WndText;

            // Flowpanel für Buttons der Baugruppe
            flpIAM.BackColor = ControlColors.WndBack;
            flpIAM.ForeColor = ControlColors.WndText;

            // Radiobuttons rbKomponentenpriorität bzw. rbBauteilpriorität
            rbKomponentenpriorität.BackColor = ControlColors.CtrlBack;
            rbKomponentenpriorität.ForeColor = ControlColors.WndText;
            rbBauteilpriorität.BackColor = ControlColors.CtrlBack;
            rbBauteilpriorität.ForeColor = ControlColors.WndText;

            // button Suchen
            ControlColors.SetSyncfusionButtonStyle(btnSuchen);

            // button btnBOM (Bill Of Material)
            ControlColors.SetSyncfusionButtonStyle(btnBOM);

            // Checkbox Massenberechnung
            cbCalculateMass.FlatStyle = FlatStyle.Flat;
            cbCalculateMass.FlatAppearance.BorderSize = 0;
            cbCalculateMass.BackColor = ControlColors.CtrlBack;
            cbCalculateMass.ForeColor = ControlColors.WndText;

            // Button Aktualisieren
            ControlColors.SetSyncfusionButtonStyle(btnUpdate);

            // Button Import-, Export-Dialog
            ControlColors.SetSyncfusionButtonStyle(btnIPropsAuswählen);

            // Bilder der Buttons passend zum Theme (dunkel/hell)
            if (AppearanceManager.Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                // The dark theme uses the icon set drawn for a black background; the search, BOM
                // and sync buttons also get a grey disabled image, shown while their panel is
                // disabled.
                btnIPropsAuswählen.Style.Image = Properties.Resources.cfg_imp_export_16x16White;

                btnSuchen.Image = null;
                btnSuchen.Style.Image = Properties.Resources.search_icon_for_black;
                btnSuchen.Style.DisabledImage = Properties.Resources.search_icon_for_black_grey;

                btnBOM.Style.Image = Properties.Resources.bom_icon_for_black;
                btnBOM.Style.DisabledImage = Properties.Resources.bom_icon_for_black_grey;
                
                btnSync.Style.Image = Properties.Resources.iPropSync_Transparent_Black;
                btnSync.Style.DisabledImage = Properties.Resources.iPropSync_Transparent_Grey;
            }
            else
            {
                btnIPropsAuswählen.Style.Image = Properties.Resources.cfg_imp_export_16x16;

                btnSuchen.Style.Image = Properties.Resources.search_icon;
                btnSuchen.Style.DisabledImage = Properties.Resources.search_icon_grey;

                btnBOM.Style.Image = Properties.Resources.bom_icon_transparent;
                btnBOM.Style.DisabledImage = Properties.Resources.bom_icon_grey;

                btnSync.Style.Image = Properties.Resources.iPropSync;
                btnSync.Style.DisabledImage = Properties.Resources.iPropSync_Grey;
            }
        }


        /// <summary>
        /// Public. Sets the localizer for Syncfusion controls and loads translations.json from the
        /// application base directory, so the file has to sit next to the program files.
        /// </summary>
        public void InitializeTranslation()
        {
            // Eigenen Localizer für die Syncfusion-Controls zuweisen
            LocalizationProvider.Provider = new SfControlsLocalizer();

            // Übersetzungsdatei aus dem Programmverzeichnis laden
            string filePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "translations.json");
            LocalizationManager.Instance.Load(
            filePath,
                "en");
        }

        /// <summary>
        /// MouseEnterWatcher durchläuft rekursiv die Controls und bindet MouseEnter an Control_MouseEnter.
        /// </summary>
        /// <param name="controlCollection"></param>
        private void AttachMouseEnterWatcher(Control.ControlCollection controlCollection)
        {
            // Recurses through every control present at call time. Rows added later by
            // FillTableLayoutPanel get no handler; tlpProps and panel1 themselves do, so entering
            // the grid area still runs Control_MouseEnter.
            foreach (Control c in controlCollection)
            {
                c.MouseEnter += Control_MouseEnter;
                if (c.Controls != null)
                {
                    AttachMouseEnterWatcher(c.Controls);
                }
            }
        }

        /// <summary>
        /// Gleicht die Checkbox für den Bearbeitungsbereich der Modellzustände
        /// mit dem aktiven Dokument ab.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Runs each time the pointer enters an attached control, so it only reads the
                // model states and logs when that takes more than 50 ms.
                Document doc = invApp.ActiveDocument;
                if (doc == null)
                    return;

                var sw = Stopwatch.StartNew();

                ModelStates ms = doc.GetModelStates();
                if (ms == null)
                    return;

                // Checked means edits apply to all model states; unchecked means only to the
                // active one.
                bool isEditScope = ms.MemberEditScope == MemberEditScopeEnum.kEditAllMembers;

                sw.Stop();
                _mouseEnterCount++;
                if (sw.ElapsedMilliseconds > 50)
                    Logger.WriteLine($"Control_MouseEnter: {sw.ElapsedMilliseconds} ms für GetModelStates/MemberEditScope " +
                        $"(Aufruf Nr. {_mouseEnterCount})");

                // Already in step: nothing is written, so the checkbox raises no event.
                if (cbModelStateEditScope.Checked == isEditScope)
                    return;

                Logger.WriteLine($"Control_MouseEnter: Checkbox {cbModelStateEditScope.Checked} -> {isEditScope} " +
                       $"(Aufruf Nr. {_mouseEnterCount})");
                // The previous value is restored rather than cleared, so a MouseEnter arriving
                // during a running UpdateGrid (for example through DoEvents in
                // ClearTableLayoutPanel) keeps that pass's guard set.
                bool saved = updateByCode;
                updateByCode = true;     // → verhindert zyklischen Callback
                // Setting Checked raises CbModelStateEditScope_CheckedChanged, which returns on
                // updateByCode, so the document's scope is not written back.
                try { cbModelStateEditScope.Checked = isEditScope; }
                finally { updateByCode = saved; }
            }
            catch (Exception ex)
            {
                // Logged with HResult and swallowed; the COM calls can fail while Inventor is
                // busy, and a mouse event must not throw.
                Logger.WriteLine($"Control_MouseEnter FEHLER: {ex.GetType().Name} 0x{ex.HResult:X8}: {ex.Message} " +
                     $"| updateByCode={updateByCode}");
            }
        }

        /// <summary>
        /// Reports the event as handled; only reacts after a change.
        /// </summary>
        private void AssemblyEvents_OnOccurrenceChange(_AssemblyDocument DocumentObject, ComponentOccurrence OccurrenceObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            // Set first so every path leaves the out parameter assigned.
            HandlingCode = HandlingCodeEnum.kEventHandled;

            // Wenn ein Bauteil unterdrückt wird, leere die Bauteilauswahl, damit im IpropertyBrowser nichts angezeigt wird.
            if (BeforeOrAfter == EventTimingEnum.kAfter && Context.Count == 1 && Context.Name[1] == "Suppressed" && (bool)Context.Value["Suppressed"])
                invApp.ActiveDocument.SelectSet.Clear();
        }

        /// <summary>
        /// Only the termination with client id VaultPropertyWriteBack triggers a rebuild here, so
        /// values written by that command show in the grid.
        /// </summary>
        private void UserInputEvents_OnTerminateCommand(string BrowserPaneClientId, NameValueMap Context)
        {
            if (BrowserPaneClientId == "VaultPropertyWriteBack")
            {
                UpdateGrid(BrowserPaneClientId);
            }
        }

        /// <summary>
        /// Central entry for selection and command events. The event generation rises for every
        /// event, save-as and save tracking run before any guard, and only events that pass all
        /// guards and the trigger filter reach the debounce timer.
        /// </summary>
        private void SelectSetWatcher_OnSelectionChanged(SelectSetWatcher.MySelectSetChangedEventArgs e)
        {
            Logger.WriteLine("\r\nSelectSetWatcher_OnSelectionChanged\r\n" +
                             $"EventName: {e.EventName}\r\n" +
                             $"From:      {e.From}\r\n" +
                             $"To:        {e.To}\r\n" +
                             $"Selected:  {e.SelectSet?.Count ?? 0}\r\n");

            // Raised before the guards, so even an event that is later blocked or ignored makes a
            // running pass stale through PassIsStale.
            Interlocked.Increment(ref _eventGeneration);

            // SaveAs-Befehle merken
            switch (e.EventName)
            {
                // Names have the form "<event> | <command>"; stripping the prefix gives Activate
                // and Terminate of one command the same key.
                case "OnActivateCommand | AppFileSaveAsCmd":
                case "OnActivateCommand | AppFileSaveCopyAsCmd":
                case "OnActivateCommand | IT2025_SPEICHERN_UND_OFFNEN":
                    SetSaveAsActive(e.EventName.Replace("OnActivateCommand | ", ""), activate: true); break;
                case "OnTerminateCommand | AppFileSaveAsCmd":
                case "OnTerminateCommand | AppFileSaveCopyAsCmd":
                case "OnTerminateCommand | IT2025_SPEICHERN_UND_OFFNEN":
                    SetSaveAsActive(e.EventName.Replace("OnTerminateCommand | ", ""), activate: false); break;
            }

            // NOTBREMSE: ein Speicherbefehl ist beendet, und es sind noch
            // Dokumente ohne kAfter gemerkt. Der Speichervorgang liegt hinter
            // uns, darum werden die Merker und die Sperre freigegeben.
            if (IstSpeicherbefehlEnde(e.EventName) && _saveOffen.Count > 0)
            {
                // Example: an assembly save whose kAfter never came leaves _saveOffen holding one
                // name; when AppFileSaveCmd terminates, the list is cleared, the save suppression
                // released and a rebuild queued, instead of waiting 120 s for the watchdog.
                Logger.WriteLine($"NOTBREMSE: {e.EventName}, aber {_saveOffen.Count} " + $"Dokument(e) ohne kAfter: [{string.Join(" | ", _saveOffen)}] -> Sperre wird freigegeben");
                _saveOffen.Clear();
                _saveStartName = string.Empty;
                SelectSetWatcher.SetSuppressUpdate(
                    SelectSetWatcher.SuppressReason.SaveDocument, false, "Notbremse");
                BeginInvoke(new Action(() => UpdateGrid("Notbremse")));
            }

            // Each guard logs the event name and returns; nothing is queued, and a later accepted
            // event or the watchdog brings the rebuild.
            if (updateByCode)
                                        { Logger.WriteLine("GESPERRT (updateByCode): " + e.EventName); return; }

            if (SelectionListItem.WaitForVaultCheckout)
                                        { Logger.WriteLine("GESPERRT (WaitForVaultCheckout): " + e.EventName); return; }

            if (SelectSetWatcher.SuppressUpdate)
            { Logger.WriteLine("GESPERRT (SuppressUpdate): " + e.EventName); return; }

            if (invApp.ActiveDocument == null)
            { Logger.WriteLine("GESPERRT (ActiveDocument==null): " + e.EventName); return; }

            // The trigger filter decides which event names may cause a rebuild at all.
            if (!IsUpdateTrigger(e))
            { Logger.WriteLine("IGNORIERT: " + e.EventName); return; }

            try
            {
                // The status label is hidden and the model-state controls and tlpMain re-enabled
                // before the debounced build decides what fits; skipped once the handle is gone or
                // the form closes.
                if (!_isClosing && IsHandleCreated && !IsDisposed)
                {
                    lblStatus.Visible = false;
                    EnableModelStateUI(true);
                    tlpMain.Enabled = true;
                }
            }
            catch (ObjectDisposedException) { return; }

            // Trailing debounce: the name joins the pending set, the old timer is disposed and a
            // new one-shot timer (period Infinite) starts, so only the last event in a burst
            // fires.
            lock (_debounceLock)
            {
                _pendingEvents.Add(e.EventName);
                _updateDebounceTimer?.Dispose();
                _updateDebounceTimer = new System.Threading.Timer(
                    _ => ExecuteDebouncedUpdate(), null, DEBOUNCE_DELAY_MS, System.Threading.Timeout.Infinite);
            }
        }

        /// <summary>
        /// Terminations of the save commands, including plain Save and Save All, which are not
        /// tracked as save-as. Used only by the emergency release of the save suppression.
        /// </summary>
        private static bool IstSpeicherbefehlEnde(string name)
            => name == "OnTerminateCommand | AppFileSaveCmd"
            || name == "OnTerminateCommand | AppSaveAllCmd"
            || name == "OnTerminateCommand | AppFileSaveAsCmd"
            || name == "OnTerminateCommand | AppFileSaveCopyAsCmd"
            || name == "OnTerminateCommand | IT2025_SPEICHERN_UND_OFFNEN";

        /// <summary>
        /// Whitelist of event names that may rebuild the grid; anything not listed returns false.
        /// </summary>
        private bool IsUpdateTrigger(SelectSetWatcher.MySelectSetChangedEventArgs e)
        {
            switch (e.EventName)
            {
                case "OnTerminateCommand | AppFileSaveCmd":
                case "OnTerminateCommand | AppParametersCmd":
                case "OnTerminateCommand | AppFileSaveAsCmd":
                case "OnTerminateCommand | AssemblyFinishEditCmd":
                case "OnTerminateCommand | AppFileSaveCopyAsCmd":
                case "OnTerminateCommand | IT2025_SPEICHERN_UND_OFFNEN":
                case "OnTerminateCommand | PartComputeiPartRowCtxCmd":
                case "OnDelete":
                case "OnActivateStyle":
                case "OnNewEditObject":
                case "OnChangeSelectSet":
                case "OnChangeSelectSet [A]":
                case "OnChangeSelectSet [B]":
                    return true;

                // Während eines SaveAs-Befehls werden Dokumentwechsel unterdrückt.
                case "OnActivateDocument":
                case "OnDeactivateDocument":
                    // While a save-as runs, document switches are dropped, since the dialog can
                    // activate and deactivate documents.
                    if (SaveAsCommandActive)
                    {
                        Logger.WriteLine($"UNTERDRÜCKT (saveAsCommandActive seit {SaveAsActiveDuration.TotalSeconds:F1} s, " + $"[{string.Join(",", _saveAsCommands)}]): {e.EventName}");
                        return false;
                    }
                    // OnDeactivateDocument: auch ohne To akzeptiert,
                    // sonst nur wenn ein Zielobjekt mitkommt
                    return e.EventName == "OnDeactivateDocument" || e.To != null;

                // Example: OnActivateDocument without a target (To null) returns false;
                // OnDeactivateDocument returns true either way.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Second filter, applied on the UI thread when the gathered events are processed; the
        /// first name that passes here starts the rebuild.
        /// </summary>
        private bool ShouldUpdateFor(string evtName)
        {
            switch (evtName)
            {
                case "OnTerminateCommand | AppFileSaveCmd":
                    // A save rebuilds only when the edited document's save counter is 1. Example:
                    // a document saved for the first time goes from 0 to 1 and rebuilds, clearing
                    // the "initial save required" state; a counter of 3 does not. A null edit
                    // document gives false.
                    return invApp.ActiveEditDocument?.FileSaveCounter == 1;
                case "OnNewEditObject":
                    // A new edit object counts only when it is a whole document, not for example a
                    // sketch.
                    return invApp.ActiveEditObject is Document;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread: takes the pending names under the lock, clears
        /// them and hands them to the UI thread.
        /// </summary>
        private void ExecuteDebouncedUpdate()
        {
            if (_isClosing) return;
            string[] events;
            lock (_debounceLock)
            {
                // Nothing pending, for example when an earlier callback already took the events.
                if (_pendingEvents.Count == 0) return;
                events = _pendingEvents.ToArray();
                _pendingEvents.Clear();

                // Timer HIER stoppen, nicht im UI-Thread!
                _updateDebounceTimer?.Dispose();
                _updateDebounceTimer = null;
            }
            Logger.WriteLine($"ExecuteDebouncedUpdate(): {events.Length} Ereignis(se): {string.Join(" + ", events)}");

            // Without a window handle InvokeRequired is false even on this thread;
            // ProcessPendingUpdate then runs here and stops at its own handle check.
            if (InvokeRequired)
            {
                // BeginInvoke needs a live handle; the catch blocks below cover the form going
                // away between this check and the call.
                if (_isClosing || IsDisposed || !IsHandleCreated || Disposing)
                {
                    return;
                }

                try
                {
                    BeginInvoke(new Action(() => ProcessPendingUpdate(events)));
                }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
            else
            {
                // Already on the UI thread: processed directly.
                ProcessPendingUpdate(events);
            }
        }

        /// <summary>
        /// Runs on the UI thread with the names gathered in one debounce window; checks the form
        /// state and the Inventor state again, because both can change between event and
        /// processing.
        /// </summary>
        private void ProcessPendingUpdate(string[] events)
        {
            // Nach BeginInvoke kann das Formular inzwischen geschlossen sein
            if (_isClosing || IsDisposed || !IsHandleCreated || Disposing)
            {
                Logger.WriteLine($"ProcessPendingUpdate: ABBRUCH (closing={_isClosing}, disposed={IsDisposed}, " +
                                 $"handle={IsHandleCreated}, disposing={Disposing})");
                return;
            }
            if (updateByCode)
            {
                Logger.WriteLine("ProcessPendingUpdate: updateByCode, übersprungen");
                return;
            }

            if (invApp.ActiveDocument == null)
            {
                Logger.WriteLine("ProcessPendingUpdate: ActiveDocument == null, Grid wird geleert");
                // Reason text: one event gives its name, several give the first plus a count.
                // Example: three events give "OnChangeSelectSet (+2)".
                UpdateGrid(events.Length == 1 ? events[0] : $"{events[0]} (+{events.Length - 1})");
                return;
            }

            // A selected dimension constraint blocks the whole update, leaving the grid as it is.
            foreach (var obj in invApp.ActiveDocument.SelectSet)
            {
                if (obj is DimensionConstraint)
                {
                    Logger.WriteLine("ProcessPendingUpdate: DimensionConstraint im Auswahlsatz, übersprungen");
                    return;
                }
            }
            // ActiveCommand kann abstürzen, wenn Inventor gerade einen Befehl beendet 
            string cmd;
            try { cmd = invApp.CommandManager.ActiveCommand; }
            catch (Exception ex)
            {
                Logger.WriteLine($"ProcessPendingUpdate: ActiveCommand nicht abfragbar " +
                                 $"({ex.GetType().Name} 0x{ex.HResult:X8}), Sperre übersprungen " +
                                 $"({string.Join(" + ", events)})");
                cmd = string.Empty;
            }
            // While the drawing parts list edit or the IT2025_STUCKLISTE command is active, no
            // rebuild runs.
            if (cmd == "DrawingPartsListEditCtxCmd"
                || cmd == "IT2025_STUCKLISTE")
            {
                Logger.WriteLine("ProcessPendingUpdate: aktiver Befehl " + cmd + ", übersprungen");
                return;
            }

            // Example: events [AppFileSaveCmd with counter 3, OnChangeSelectSet]: the first fails
            // ShouldUpdateFor, the second passes, and UpdateGrid runs once with "OnChangeSelectSet
            // (+1)".
            foreach (string evtName in events)
            {
                if (ShouldUpdateFor(evtName))
                {
                    UpdateGrid(events.Length == 1 ? evtName : $"{evtName} (+{events.Length - 1})");
                    return;
                }
            }
            // None passed: the grid stays as it is.
            Logger.WriteLine("ProcessPendingUpdate: keine Live-Bedingung erfüllt (" + string.Join(" + ", events) + ")");
        }


        /// <summary>
        /// Two jobs: before a drawing is saved, an automatic property sync may run; around assembly
        /// saves, rebuilds are suppressed until every started save has ended.
        /// </summary>
        private void InvAppEvents_OnSaveDocument(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            HandlingCode = HandlingCodeEnum.kEventHandled;

            // Only before saving a drawing and only with the AutoSync setting: the sync form is
            // shown modeless, put into auto mode and its sync button clicked in code.
            if (BeforeOrAfter == EventTimingEnum.kBefore && DocumentObject.DocumentType == DocumentTypeEnum.kDrawingDocumentObject && Properties.Settings.Default.AutoSync)
            {
                frmIPropSync frm = new frmIPropSync(invApp, false, DocumentObject);
                if (frm.Controls.Count > 0)
                {
                    frm.Show();
                    frm.DoAutoSync = true;
                    frm.btnSync.PerformClick();
                }
            }

            // Unterdrückung der Grid-Aktualisierung während des Speicherns:
            // Anfang: OnSaveDocument mit kBefore einer Baugruppe
            // Ende:   OnSaveDocument mit kAfter/kAbort für alle gemerkten Dokumente
            try
            {
                string name = Logger.Safe(() => DocumentObject.FullDocumentName);
                // Example of a save with children: kBefore A (assembly) gives [A] and turns
                // suppression on; kBefore P1 gives [A, P1]; kAfter P1 gives [A]; kAfter A gives []
                // and turns suppression off.
                if (BeforeOrAfter == EventTimingEnum.kBefore)
                {
                    // Only the first kBefore decides. A part or drawing opening the sequence gets
                    // no entry, so its kAfter later finds an empty list and is ignored.
                    if (_saveOffen.Count == 0)
                    {
                        DocumentTypeEnum docType;
                        try
                        {
                            docType = DocumentObject.DocumentType;
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLine($"SaveDoc kBefore \"{name}\": DocumentType nicht abfragbar ({ex.GetType().Name}) - ignoriert");
                            return;
                        }

                        // keine Baugruppe, keine Sperre
                        if (docType != DocumentTypeEnum.kAssemblyDocumentObject)
                        {
                            Logger.WriteLine($"SaveDoc kBefore \"{name}\" ({docType}) - keine Baugruppe, keine Sperre");
                            return;
                        }

                        // The first name is kept for the release log, where a changed name shows
                        // up.
                        _saveStartName = name;
                        _saveOffen.Add(name);
                        SelectSetWatcher.SetSuppressUpdate(
                            SelectSetWatcher.SuppressReason.SaveDocument, true, name);
                    }
                    else
                        _saveOffen.Add(name);

                    Logger.WriteLine($"SaveDoc kBefore \"{name}\" -> offen={_saveOffen.Count}");
                }
                else if (BeforeOrAfter == EventTimingEnum.kAfter
                      || BeforeOrAfter == EventTimingEnum.kAbort)
                {
                    // Test checkbox on the form: when checked, after and abort events are dropped,
                    // leaving the save list open so that the emergency release and the watchdog
                    // can be exercised.
                    if (cbIgnorekAfter.Checked)
                        return;

                    // An after-event without any open save, for example from a save that started
                    // with a non-assembly.
                    if (_saveOffen.Count == 0)
                    {
                        Logger.WriteLine($"SaveDoc {BeforeOrAfter} \"{name}\" -> " + "kein offener Speichervorgang, ignoriert");
                        return;
                    }
                    // Names may differ between kBefore and kAfter, for example when Save As writes
                    // to a new path; the oldest entry is closed instead, keeping the count in
                    // step.
                    if (!_saveOffen.Remove(name))
                    {
                        Logger.WriteLine($"SaveDoc {BeforeOrAfter} \"{name}\" -> " + $"kein Eintrag mit diesem Namen, " + $"ältester wird geschlossen: \"{_saveOffen[0]}\"");
                        _saveOffen.RemoveAt(0);
                    }
                    Logger.WriteLine($"SaveDoc {BeforeOrAfter} \"{name}\" -> offen={_saveOffen.Count}");
                    // The last open save has ended: suppression off, logged with "old -> new" when
                    // the name changed.
                    if (_saveOffen.Count == 0)
                    {
                        SelectSetWatcher.SetSuppressUpdate(
                            SelectSetWatcher.SuppressReason.SaveDocument, false,
                                name == _saveStartName ? name : _saveStartName + " -> " + name + "  ** Name geändert **");
                        _saveStartName = string.Empty;
                    }
                }

            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a failing document query cannot break Inventor's save.
                Logger.WriteLine($"SaveDoc FEHLER ({BeforeOrAfter}): {ex.GetType().Name} 0x{ex.HResult:X8}: {ex.Message} " +
                     $"| offen={_saveOffen.Count}");
            }
        }

        /// <summary>
        /// After a redo the values may have changed: rebuild.
        /// </summary>
        private void TransactionEvents_OnRedo(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateGrid("TransactionEvents_OnRedo");
            }

            HandlingCode = HandlingCodeEnum.kEventHandled;
        }

        /// <summary>
        /// After an undo, rebuilt only while Inventor shows at least one document.
        /// </summary>
        private void TransactionEvents_OnUndo(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter && invApp.Documents.VisibleDocuments.Count > 0)
            {
                UpdateGrid("TransactionEvents_OnUndo");
            }

            HandlingCode = HandlingCodeEnum.kEventHandled;
        }
        // UPDATE Button
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            // Manual rebuild; the button is hidden by the designer.
            UpdateGrid("BtnUpdate Clicked");
        }

        /// <summary>
        /// Incremented with Interlocked in UpdateGrid; every log line of a pass carries this
        /// number.
        /// </summary>
        private int _updateGridSeq = 0; // Zähler, damit die Methodenaufrufe im Log zugeordnet werden können
        /// <summary>
        /// Restored to the outer value when a pass ends; LogAbbruch, PassIsStale and the grid logs
        /// use it.
        /// </summary>
        private int _currentPassId = 0;       // Id des gerade laufenden UpdateGrid-Vorgangs
        /// <summary>
        /// Increased at the start and decreased in finally; logged as d&lt;n&gt;.
        /// </summary>
        private int _updateGridDepth = 0; // Rekursionstiefe
        /// <summary>
        /// Re-entrance lock: while true, further UpdateGrid calls are deferred instead of run.
        /// </summary>
        private bool _updateRunning = false;    // Vorgang läuft
        /// <summary>
        /// Set by a deferred call or by PassIsStale; the finally block of UpdateGrid turns it into
        /// one follow-up pass.
        /// </summary>
        private bool _updateDirty = false;      // Während des Laufs angefordert
        /// <summary>
        /// A later deferred call overwrites it, so the follow-up carries the most recent reason.
        /// </summary>
        private string _dirtyReason = null;     // Grund des Nachlaufs

        // Zählt die Auswahlereignisse, damit ein laufender Aufbau erkennt,
        // dass er durch neuere Ereignisse veraltet ist.
        private int _eventGeneration = 0;    // wächst mit jedem OnChange-Ereignis
        /// <summary>
        /// Snapshot of _eventGeneration taken at the start of each pass.
        /// </summary>
        private int _passGeneration = 0;      // Stand, den ein Vorgang sieht

        // Prüft, ob der laufende Vorgang veraltet ist: wurden neue Selektions-
        // ereignisse gesehen, wird ein Nachlauf angefordert.
        private bool PassIsStale(string stelle)
        {
            // Only a running pass can be stale; a table built when the user picks an entry by hand
            // is never cut short.
            if (!_updateRunning) return false;
            // Example: a pass starts at generation 10; two selection events arrive during DoEvents
            // in ClearTableLayoutPanel, making 12; n = 2, so the pass is marked dirty, the caller
            // stops, and UpdateGrid's finally queues the follow-up.
            int n = _eventGeneration - _passGeneration;
            if (n == 0 && !_updateDirty) return false;
            Logger.WriteLine($"#{_currentPassId} VERALTET nach {stelle}: {n} Ereignis(se), dirty={_updateDirty} -> Abbruch, Nachlauf folgt");
            _updateDirty = true;
            // An earlier deferred reason is kept; "Veraltet" is used only when none was set.
            if (_dirtyReason == null) _dirtyReason = "Veraltet";
            return true;

        }
        /// <summary>
        /// Public entry for every rebuild. One pass at a time; it fills coboFileList and selects
        /// index 0, which builds the table and the model-state list inside the same pass.
        /// </summary>
        public void UpdateGrid(string reasonForUpdate)
        {
            // Calls from other threads are queued onto the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => UpdateGrid(reasonForUpdate)));
                return;
            }

            // Sperre: kein zweiter Vorgang während der erste läuft. Der
            // Aufruf wird gemerkt und nach Ablauf der Sperre ausgeführt.
            if (_updateRunning)
            {
                // Example: two calls during a pass set the flag twice; one follow-up runs after
                // the pass, with the second call's reason.
                _updateDirty = true;
                _dirtyReason = reasonForUpdate;
                Logger.WriteLine($"#{_currentPassId} VERSCHOBEN: {reasonForUpdate}");
                return;
            }

            // Interlocked gives each pass a distinct number for the log.
            int passId = Interlocked.Increment(ref _updateGridSeq);
            int outerPassId = _currentPassId; // zum Wiederherstellen
            // Logged with the pass; a nested pass would be deferred by the check above before
            // reaching this increment.
            int runDepth = ++_updateGridDepth;

            _currentPassId = passId;
            // Events counted after this point make the pass stale.
            _passGeneration = _eventGeneration;

            Logger.WriteLine($"#{passId} d{runDepth} outer=#{outerPassId} " +
                  $"thread={System.Environment.CurrentManagedThreadId} updateByCode={updateByCode} mouseEnter={_mouseEnterCount} " +
                  $">>> UpdateGrid: {reasonForUpdate}");

            // Set before the try, so the finally block always clears it again.
            _updateRunning = true;
            try
            {
                // Ohne aktives Dokument wird das Grid geleert.
                var invAppActiveDoc = invApp.ActiveDocument;
                // No document: only the table is cleared, and this happens before the first-time
                // handling.
                if (invAppActiveDoc == null)
                {
                    Logger.WriteLine($"#{passId} ActiveDocument == null -> Grid wird geleert");
                    ClearTableLayoutPanel();
                    return;
                }
                //Beim ersten Aufruf werden die Einstellungen geladen
                if (reasonForUpdate == "FirstTime")
                {
                    // Re-attached here, in the first-time pass, after InitializeUI has filled the
                    // configuration combo box.
                    coboiPropKonfig.SelectedIndexChanged += new System.EventHandler(coboiPropKonfig_SelectedIndexChanged);

                    // No selected configuration leaves displayDefList unchanged (null at start).
                    string configName = coboiPropKonfig.SelectedItem?.ToString();

                    if(configName != null)
                    displayDefList = Configuration.Import(configName);

                    // Bei Baugruppe oder Zeichnung das Aktivierungsereignis auslösen
                    if (invAppActiveDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject
                        || invAppActiveDoc.DocumentType == DocumentTypeEnum.kDrawingDocumentObject)
                    {
                        // Calls the watcher's activation handler directly, as if Inventor had
                        // activated the document, so a document already open at start is handled
                        // like a newly activated one.
                        SelectSetWatcher.AppEvents_OnActivateDocument(invAppActiveDoc, EventTimingEnum.kAfter, null, out _);
                    }
                }

                // The first-time pass and any call before Form1_Shown clears the flag stop here.
                if (firstTime)
                {
                    Logger.WriteLine($"#{passId} UpdateGrid ABBRUCH (firstTime)");
                    return;
                }

                // During a save this call is dropped, not deferred; a later rebuild comes from
                // another event, the emergency release or the watchdog.
                if (SelectSetWatcher.SuppressUpdate)
                {
                    Logger.WriteLine($"#{passId} UpdateGrid ABBRUCH (SuppressUpdate)");
                    return;
                }

                _updateGridCallCount++;

                Logger.WriteLine("[UpdateGrid START] EventName: " + reasonForUpdate);


                // From here, control events (file list index, checkboxes) are ignored until the
                // flag is cleared before selecting the file list entry.
                updateByCode = true;

                // Prüfen, ob ein ausgewähltes bzw. das bearbeitete Dokument noch nie gespeichert wurde.
                bool initialSaveRequired = false;
                var partOccs = invAppActiveDoc.SelectSet.FilterOccurrences(true);
                if (partOccs.Count > 0)
                {
                    // Any selected occurrence whose document has never been saved (save counter 0)
                    // requires an initial save.
                    foreach (ComponentOccurrence pOcc in partOccs)
                    {
                        // Virtual components are skipped in this check.
                        if (pOcc.Definition is VirtualComponentDefinition)
                        {
                            continue;
                        }

                        var pOccDoc = pOcc.Definition.Document as Document;
                        if (pOccDoc != null && pOccDoc.FileSaveCounter == 0)
                        {
                            initialSaveRequired = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Without selected occurrences, the document being edited is checked instead.
                    Document pEdit = invApp.ActiveEditDocument;
                    if (pEdit != null && pEdit.FileSaveCounter == 0)
                    {
                        initialSaveRequired = true;
                    }
                }

                // Initial save needed: the table is cleared further below, input is blocked and
                // the status label explains why.
                if (initialSaveRequired)
                {
                    EnableModelStateUI(false);
                    lblStatus.Visible = true;
                    lblStatus.Text = "Erstspeicherung erforderlich!";
                    tlpMain.Enabled = false;
                    // SetDocTypeRelatedSettings, called a few lines below, sets flpIDWDWG again by
                    // document type, so for a drawing the panel ends up enabled.
                    flpIDWDWG.Enabled = false;
                }
                else
                {
                    lblStatus.Visible = false;
                }

                // The ID cache is filled once, from the first document that reaches this point.
                if (PropertiesIO.IdCache.Count == 0)
                {
                    PropertiesIO.InitializeIdCache(invAppActiveDoc);
                }

                // Kontextabhängige Bedienung ein-/ausschalten
                SetDocTypeRelatedSettings();

                // Dokumente in Dateiliste aufnehmen.
                var collList = IpropertyCollectionListFromSelectSet(invAppActiveDoc.SelectSet);

                //Wenn keine Erstspeicherung ansteht und collList mind. ein Element hat
                if (!initialSaveRequired && collList != null && collList.Count > 0)
                {
                    // SelectionList is bound to coboFileList and filled from the collection list;
                    // the drawing/model radio choice is passed along.
                    var selectionList = new SelectionList(coboFileList);
                    collList.FillFileList(invApp, selectionList, rbIPropsFromDrawing.Checked);

                    // Dateiliste füllen und Auswahl- und Eigenschaftsliste im Tag ablegen
                    coboFileList.Items.Clear();
                    // Example: two instances of the same file give one entry with its short name;
                    // GetFullName maps the short name back later.
                    foreach (SelectionListItem item in selectionList)
                    {
                        // Mehrere Exemplare einer Datei: ein Eintrag für die Datei
                        if (!coboFileList.Items.Contains(item.ShortName))
                            coboFileList.Items.Add(item.ShortName);
                    }
                    // Tag holds exactly [SelectionList, ITPropertyCollectionList];
                    // ParseCoboFileListTag and UserControlFromCollection expect this shape.
                    coboFileList.Tag = new object[] { selectionList, collList };
                    // Bei Mehrfachauswahl Eintrag für die Gesamtauswahl hinzufügen
                    if (selectionList.Count > 1)
                    {
                        // The count shown is the number of selected occurrences when there are
                        // any, otherwise the size of the selection list (for example selected
                        // drawing views).
                        var invSelectCount = invAppActiveDoc.SelectSet.FilterOccurrences(true).Count;
                        int countForText = invSelectCount > 0 ? invSelectCount : selectionList.Count;
                        coboFileList.Items.Insert(0, $"- {Constants._GESAMTE_AUSWAHL_} ({countForText}) -");
                    }

                    tlpMain.Enabled = true;
                }
                else
                {
                    Logger.WriteLine($"#{passId} GRID LEER: " +
                        $"initialSaveRequired={initialSaveRequired}, " +
                        $"collList={collList?.Count.ToString() ?? "null"}");
                    // Empty grid: Tag null makes every later Tag read return nulls, so the
                    // handlers write nothing.
                    coboFileList.Tag = null;
                    coboFileList.Items.Clear();
                    ClearTableLayoutPanel();
                    tlpMain.Enabled = false;
                }

                // Cleared before the index is set, otherwise CoboFileList_SelectedIndexChanged
                // would return on updateByCode and no table would be built.
                updateByCode = false;

                if (coboFileList.Items.Count > 0)
                {
                    // The items were cleared above, leaving index -1, so setting 0 raises
                    // SelectedIndexChanged and builds the table within this pass, for the
                    // aggregate entry when one was inserted.
                    coboFileList.SelectedIndex = 0;
                }
                else
                {
                    Logger.WriteLine($"#{passId} GRID LEER: Dateiliste leer");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine($"#{passId} FEHLER: {ex.GetType().Name}: {ex.Message}" +
                    $"\r\n{ex.StackTrace}");
                // Rethrown after logging; the finally block still releases the lock.
                throw;
            }
            finally
            {
                Logger.WriteLine($"#{passId} d{runDepth} <<< UpdateGrid ENDE: {reasonForUpdate}");
                _updateGridDepth--;
                _currentPassId = outerPassId;
                // Cleared again for every exit, including the early returns and exceptions after
                // it was set.
                updateByCode = false; // safety
                _updateRunning = false;
                // A follow-up requested during the pass runs once, with the last reason.
                if (_updateDirty)
                {
                    _updateDirty = false;
                    string grund = _dirtyReason ?? "Nachlauf";
                    _dirtyReason = null;
                    // Queued with BeginInvoke so it starts after this pass has unwound, not nested
                    // inside it.
                    BeginInvoke(new Action(() => UpdateGrid(grund)));
                }
            }
        }
        /// <summary>
        /// Enables the assembly and drawing panels by the active document type; part and any other
        /// type get neither.
        /// </summary>
        private void SetDocTypeRelatedSettings()
        {
            if (invApp.ActiveDocumentType == DocumentTypeEnum.kPartDocumentObject) // Bauteil aktiv
            {
                EnableIAMButtons(false);
                flpIDWDWG.Enabled = false;
            }
            else if (invApp.ActiveDocumentType == DocumentTypeEnum.kAssemblyDocumentObject) // Baugruppe aktiv
            {
                EnableIAMButtons(true);
                flpIDWDWG.Enabled = false;

                // Auswahlpriorität anzeigen
                if (invApp.ActiveDocument.SelectionPriority == SelectionPriorityEnum.kComponentSelectionPriority)
                {
                    // Setting Checked fires RbKomponentenpriorität_CheckedChanged, which writes
                    // the same priority back to the document, since it only checks
                    // selectionByCode.
                    rbKomponentenpriorität.Checked = true;
                }
                else if (invApp.ActiveDocument.SelectionPriority == SelectionPriorityEnum.kPartSelectionPriority)
                {
                    rbBauteilpriorität.Checked = true;
                }

                // Buttons deaktivieren, wenn ein Bauteil in der Baugruppe bearbeitet wird
                AssemblyDocument assDoc = (AssemblyDocument)invApp.ActiveDocument;
                // Editing a part in place with nothing selected: the assembly buttons are off.
                if (invApp.ActiveDocument.SelectSet.Count == 0)
                {
                    AssemblyComponentDefinition assyCompDef = assDoc.ComponentDefinition;

                    // Only an active occurrence whose definition is a part counts; a subassembly
                    // edited in place keeps the buttons.
                    if (assyCompDef.ActiveOccurrence is ComponentOccurrence activeOcc && activeOcc.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        EnableIAMButtons(false);
                    }
                }
            }
            else if (invApp.ActiveDocumentType == DocumentTypeEnum.kDrawingDocumentObject) // Zeichnung aktiv
            {
                // Drawing: only the drawing panel (model or drawing source, sync) is available.
                EnableIAMButtons(false);
                flpIDWDWG.Enabled = true;
            }
            else
            {
                EnableIAMButtons(false);
                flpIDWDWG.Enabled = false;
            }
        }

        /// <summary>
        /// Logs why the file list handler stopped, with the pass number and the current index.
        /// </summary>
        private void LogAbbruch(string grund)
        {
            Logger.WriteLine($"#{_currentPassId} CoboFileList ABBRUCH ({grund}), " +
                  $"SelectedIndex={coboFileList.SelectedIndex}");
        }

        // Das hier wird bei jeder Auswahländerung im ComboBox ausgeführt
        private void CoboFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs from UpdateGrid (index 0 after updateByCode is cleared) and when the user picks
            // another entry; each guard logs and leaves the table as it is.
            if (selectionByCode)
            {
                LogAbbruch("selectionByCode");
                return; // kein OnChange, wenn’s nur durch Code passiert
            }
            if (updateByCode)
            {
                LogAbbruch("updateByCode");
                return; // Kein OnChange, wenn Aktualisierung der Anzeige
            }
            
            // Index -1 also comes from clearing the items before they are filled again.
            if (coboFileList.SelectedIndex < 0 || coboFileList.SelectedItem == null)
            {
                LogAbbruch("keine Auswahl");
                return; // Das Event sollte nur behandelt werden, wenn ein tatsächlicher selectedItem-Wert vorhanden ist.
                        // Index = -1 wird z. B. gesetzt, wenn die ComboBox geleert wird, bevor sie neu befüllt wird.
            }
            // Without configuration no row can be built; a message box shows it.
            if (displayDefList == null)
            {
                LogAbbruch("displayDefList == null");
                MessageBox.Show("displayDefList == null");
                return;
            }

            // Both parts of the Tag are needed: the selection list for the full names, the
            // collections for the rows.
            ParseCoboFileListTag(out var selectionList, out var collectionList);
            if (selectionList == null || collectionList == null)
            {
                LogAbbruch("Tag: selectionList=" + (selectionList == null ? "null" : "ok") +
                              ", collectionList=" + (collectionList == null ? "null" : "ok"));
                return;
            }

            ITPropertyCollectionList fileCollectionList;
            // The aggregate entry is always inserted at index 0, so index 0 together with its text
            // means the whole selection.
            if (coboFileList.SelectedIndex == 0 && coboFileList.SelectedItem is string selText && selText.Contains(Constants._GESAMTE_AUSWAHL_)) //gewählte "Gesamtauswahl" Combobox-Element
            {
                // Bei der Gesamtauswahl gibt es keine Modellzustände umzuschalten.
                EnableModelStateUI(false);

                fileCollectionList = collectionList;
                this.Text = "- " + Constants._GESAMTE_AUSWAHL_ + " -";
            }
            else // nicht "Gesamtauswahl", sondern Einzeldatei
            {
                EnableModelStateUI(true);
                // Single file: short name to full name to the collections of that file, whose
                // title becomes the form's caption.
                string shortName = coboFileList.SelectedItem.ToString() ?? string.Empty;
                if (shortName == string.Empty)
                {
                    LogAbbruch("shortName leer");
                    return;
                }
                string fullName = selectionList.GetFullName(shortName) ?? string.Empty;
                if (fullName == string.Empty)
                {
                    LogAbbruch("GetFullName('" + shortName + "') leer");
                    return;
                }
                // Find filters the selection to one file with the current drawing/model choice and
                // returns the window title.
                fileCollectionList = ITPropertyCollectionList.Find(fullName, selectionList, displayDefList, rbIPropsFromDrawing.Checked, out string titleText);
                this.Text = titleText;
            }

            // No collections for the file: the old table stays as it is.
            if (fileCollectionList == null)
            {
                LogAbbruch("filteredList == null, Titel=\"" + this.Text + "\"");
                return;
            }

            // Tabelle anzeigen.
            FillTableLayoutPanel(fileCollectionList);
            // A stale pass skips the model states; the follow-up pass rebuilds both.
            if (PassIsStale("FillTableLayoutPanel")) return;

            // Modellzustände anzeigen.
            ShowModelStates(selectionList);
        }

        /// <summary>
        /// Both out values stay null unless the Tag has exactly the two-element shape UpdateGrid
        /// stores.
        /// </summary>
        private void ParseCoboFileListTag(out SelectionList sel, out ITPropertyCollectionList col)
        {
            sel = null;
            col = null;

            // Pattern matching checks length and both element types in one test.
            if (coboFileList.Tag is object[] arr && arr.Length == 2
                && arr[0] is SelectionList s
                && arr[1] is ITPropertyCollectionList c)
            {
                sel = s; col = c;
            }
        }

        /// <summary>
        /// Switches the model state of the document or occurrences that ShowModelStates stored in
        /// the Tag, then rebuilds the grid.
        /// </summary>
        private void CoboActiveModelState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set by SelectModelStateSilently while ShowModelStates fills the list.
            if (selectionByCode)
            {
                return; // kein OnChange, wenn’s nur durch Code passiert
            }

            // Sicherheit: nichts gewählt -> raus
            if (coboActiveModelState.SelectedItem == null)
            {
                return;
            }

            // Inventor-Auswahlsatz merken, um ihn nachher wiederherzustellen.
            var currSel = invApp.TransientObjects.CreateObjectCollection();
            // Occurrence selection copied into a transient collection.
            invApp.ActiveDocument.SelectSet.CopySelectedOccurrencesTo(currSel);

            // The chosen name; it may also be the "different" entry shown for mixed states.
            string zustand = coboActiveModelState.SelectedItem.ToString();

            // Tag als Liste von Exemplaren behandeln (ein einzelnes Exemplar als Liste mit einem Element)
            if ((coboActiveModelState.Tag is ComponentOccurrence tagOcc ? new List<ComponentOccurrence> { tagOcc } : coboActiveModelState.Tag) is List<ComponentOccurrence> occList)
            {
                // Tag is a Document for one document, a ComponentOccurrence for one occurrence or
                // a List for several; a single occurrence is wrapped into a one-item list.
                foreach (ComponentOccurrence vOccurrence in occList)
                {
                    // An occurrence is switched only when not suppressed, not virtual, its
                    // document has a state with this name and that state is not already active.
                    // Example: the "different" entry matches no state, so nothing changes.
                    if (!vOccurrence.Suppressed && !(vOccurrence.Definition is VirtualComponentDefinition))
                    {
                        Document occDoc = vOccurrence.Definition.Document as Document;
                        if (occDoc != null
                            && CommonTools.ModelStatesTools.GetModelStates(occDoc).Cast<Inventor.ModelState>().Any(x => x.Name == zustand)
                            && vOccurrence.ActiveModelState != zustand)
                        {
                            vOccurrence.ActiveModelState = zustand;
                        }
                    }
                }
            }
            else
            {
                // Wechsel im Teil- oder Baugruppenmodellzustand: Tag als Dokument behandeln
                if (coboActiveModelState.Tag is PartDocument partDoc && partDoc.Views.Count > 0
                    && partDoc.ModelStateName != zustand)
                {
                    // Documents without an open view are skipped, matching ShowModelStates, which
                    // disables the list for them.
                    partDoc.ComponentDefinition.ModelStates[zustand].Activate();
                }
                else if (coboActiveModelState.Tag is AssemblyDocument assyDoc && assyDoc.Views.Count > 0
                    && assyDoc.ModelStateName != zustand)
                {
                    assyDoc.ComponentDefinition.ModelStates[zustand].Activate();
                }
            }

            // Restoring the selection raises selection events in Inventor; the flag mutes this
            // form's handlers meanwhile.
            selectionByCode = true;
            invApp.ActiveDocument.SelectSet.RestoreSelectedOccurrencesFrom(currSel);
            selectionByCode = false;

            // Full rebuild so the grid shows the values of the new state.
            UpdateGrid("CoboActiveModelState_SelectedIndexChanged");
        }
        /// <summary>
        /// Writes the edit scope of the active document's model states from the checkbox and swaps
        /// the button image.
        /// </summary>
        private void CbModelStateEditScope_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Set when Control_MouseEnter mirrors the document's scope into the checkbox, so
                // that change is not written back.
                if (updateByCode)
                    return;

                if (invApp.ActiveDocument == null)
                    return;

                // GetModelStates may return null; then only the image changes.
                ModelStates ms = invApp.ActiveDocument.GetModelStates();

                if (ms != null)
                    ms.MemberEditScope = cbModelStateEditScope.Checked ? MemberEditScopeEnum.kEditAllMembers : MemberEditScopeEnum.kEditActiveMember;

                // The active-colour image marks "edit all members".
                if (cbModelStateEditScope.Checked)
                {
                    // Checkbox = UnChecked: nur im aktiven Modellzustand bearbeiten
                    // Checkbox = Checked:  in allen Modellzuständen bearbeiten
                    cbModelStateEditScope.Image = Properties.Resources.ModelStateEditScopeActiveColor;
                }
                else
                {
                    cbModelStateEditScope.Image = Properties.Resources.ModelStateEditScope;
                }
            }
            catch
            {
                // The message names the active document and is copied to the clipboard after OK.
                string message = "Fehler beim Umschalten des Modellzustands-Bearbeitungsmodus!" +
                                 "\r\nBetroffenes Dokument:\r\n" +
                                 invApp.ActiveDocument.FullDocumentName +
                                 "\r\n\r\nBitte an GDK-Support melden!" +
                                 "\r\n(Diese Meldung wird nach OK in die Zwischenablage kopiert.)";

                MessageBox.Show(this, message, "iPropwery-Browser 2026", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Clipboard.SetText(message);
            }
        }
        // Button für Modellzustandstabelle
        private void BtnShowModelStatesTable_Click(object sender, EventArgs e)
        {
            // Runs Inventor's spreadsheet command by its control definition name.
            invApp.CommandManager.ControlDefinitions["AppLaunchViaSpreadSheetCmd"].Execute();
        }

        // Die Modellzustand-Steuerelemente gehören zusammen.
        private void EnableModelStateUI(bool enabled)
        {
            // The three model-state controls are always enabled or disabled together.
            coboActiveModelState.Enabled = enabled;
            cbModelStateEditScope.Enabled = enabled;
            btnShowModelStatesTable.Enabled = enabled;
        }
        /// <summary>
        /// Sets the model-state combo box with selectionByCode set, so
        /// CoboActiveModelState_SelectedIndexChanged does not activate a state; the earlier value
        /// is restored, not cleared.
        /// </summary>
        private void SelectModelStateSilently(string ms)
        {
            var prev = selectionByCode;
            selectionByCode = true;
            try
            {
                // FindStringExact returns -1 for a missing name, leaving the combo box without a
                // selection.
                coboActiveModelState.SelectedIndex = coboActiveModelState.FindStringExact(ms);
            }
            finally
            {
                selectionByCode = prev;
            }
        }

        /// <summary>
        /// Fills the model-state combo box from the selection: a document or occurrence shows its
        /// own states, several occurrences show only the states all of them share. The Tag receives
        /// what CoboActiveModelState_SelectedIndexChanged switches.
        /// </summary>
        private void ShowModelStates(SelectionList selectionList)
        {
            // Aktueller Schritt für das Fehlerprotokoll
            string schritt = "Start";
            
            try
            {
                // Ohne Einträge gibt es keine Modellzustände
                if (selectionList == null || selectionList.Count == 0)
                {
                    // Nothing selected: empty and disabled.
                    coboActiveModelState.Items.Clear();
                    EnableModelStateUI(false);
                    return;
                }

                EnableModelStateUI(true);
                coboActiveModelState.Items.Clear();

                // One entry: a part or assembly document, or an occurrence.
                if (selectionList.Count == 1)
                {
                    // Other document types (drawings, presentations) leave the list empty but
                    // enabled.
                    if (selectionList[0].DocOrOcc is Document document && (document.DocumentType == DocumentTypeEnum.kPartDocumentObject || document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject))
                    {
                        schritt = "GetModelStates(doc)";
                        string[] items = CommonTools.ModelStatesTools.GetModelStates(document).Cast<Inventor.ModelState>().Select(ms => ms.Name).ToArray();

                        coboActiveModelState.Items.AddRange(items);
                        schritt = "doc.ModelStateName";
                        SelectModelStateSilently(document.ModelStateName);

                        coboActiveModelState.Tag = document;

                        // keine Ansicht?
                        schritt = "doc.Views";
                        // No open view: the list is shown but disabled, since the state can only
                        // be switched for a document with a view.
                        if (document.Views.Count == 0)
                        {
                            EnableModelStateUI(false);
                        }
                    }
                    else if (selectionList[0].DocOrOcc is ComponentOccurrence occ)
                    {
                        schritt = "occ.Suppressed/Definition";
                        // Suppressed, virtual and weldment occurrences have no switchable states;
                        // the list is disabled.
                        if (!occ.Suppressed && !(occ.Definition is VirtualComponentDefinition) && !(occ.Definition is WeldsComponentDefinition))
                        {
                            Document occDoc = occ.Definition.Document as Document;
                            // An occurrence whose document has never been saved leaves the list
                            // empty.
                            if (occDoc != null && occDoc.FileSaveCounter > 0)
                            {
                                schritt = "GetModelStates(occDoc)";
                                string[] items = CommonTools.ModelStatesTools.GetModelStates(occDoc).Cast<Inventor.ModelState>().Select(ms => ms.Name).ToArray();

                                coboActiveModelState.Items.AddRange(items);
                                schritt = "occ.ActiveModelState";
                                SelectModelStateSilently(occ.ActiveModelState);

                                coboActiveModelState.Tag = occ;
                            }
                        }
                        else
                        {
                            EnableModelStateUI(false);
                        }
                    }
                }
                else // mehr als 1 Element angewählt, nur gemeinsame Modellzustände anzeigen
                {
                    // Several entries: each eligible occurrence's state names are gathered, then
                    // reduced to the states every occurrence has.
                    List<(ComponentOccurrence occ, string[] items)> list = new();
                    List<string> gemeinsameZustände = new();

                    schritt = "Mehrfachauswahl sammeln";
                    foreach (SelectionListItem sli in selectionList)
                    {
                        // Only occurrences count here; document entries in a mixed selection are
                        // skipped.
                        if (sli.DocOrOcc is ComponentOccurrence occ && !occ.Suppressed
                                    && !(occ.Definition is VirtualComponentDefinition)
                                    && !(occ.Definition is WeldsComponentDefinition))
                        {
                            Document occDoc = occ.Definition.Document as Document;
                            if (occDoc != null)
                            {
                                string[] items = CommonTools.ModelStatesTools.GetModelStates(occDoc).Cast<Inventor.ModelState>().Select(ms => ms.Name).ToArray();

                                list.Add((occ, items));
                                gemeinsameZustände.AddRange(items);
                            }
                        }
                    }
                    schritt = "Mehrfachauswahl sammeln";
                    // Example: A has [Master, Kurz], B has [Master]; the union is [Master, Kurz],
                    // Kurz is missing in B and is removed, leaving [Master].
                    gemeinsameZustände = gemeinsameZustände.Distinct().ToList();

                    // Prüfen, dass jedes Doc alle Items besitzt
                    List<string> unvollständigeZustände = new();
                    // A name missing in several lists is added once per list; removal takes one
                    // copy, and the union holds only one.
                    foreach (string item in gemeinsameZustände)
                    {
                        foreach (var pair in list)
                        {
                            if (!pair.items.Contains(item))
                            {
                                unvollständigeZustände.Add(item);
                            }
                        }
                    }

                    // unvollständige Items entfernen
                    foreach (string del in unvollständigeZustände)
                    {
                        gemeinsameZustände.Remove(del);
                    }

                    // Ist der aktive Modellzustand der einzelnen Exemplare verschieden?
                    schritt = "ActiveModelState je occ";
                    // One distinct active state is shown as it is; more than one puts the
                    // "different" entry at the top and selects it; none (no eligible occurrence)
                    // disables the list.
                    var uniqueModelStates = list.Select(pair => pair.occ.ActiveModelState).Distinct();

                    string txt;
                    // Example: A active in Master, B in Kurz: two distinct states, so "different"
                    // is inserted and selected.
                    if (uniqueModelStates.Count() == 1)
                        txt = uniqueModelStates.First();

                    else if (uniqueModelStates.Count() > 1)
                    {
                        // Verschiedene Zustände
                        gemeinsameZustände.Insert(0, Constants._VERSCHIEDEN_);
                        txt = Constants._VERSCHIEDEN_;
                    }
                    else
                    {
                        // Keine Exemplare übrig
                        EnableModelStateUI(false);
                        return;
                    }

                    var occListFromList = list.Select(pair => pair.occ).ToList();

                    // Liste der gemeinsamen Modellzustände wird angezeigt.
                    if (gemeinsameZustände.Count > 0)
                    {
                        // The occurrence list goes into the Tag so a new choice is applied to
                        // every one of them.
                        coboActiveModelState.Items.AddRange(gemeinsameZustände.ToArray());
                        SelectModelStateSilently(txt);
                        coboActiveModelState.Tag = occListFromList;
                    }
                    else
                    {
                        EnableModelStateUI(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the step reached and swallowed; the grid stays usable without the
                // model states.
                Logger.WriteLine($"#{_currentPassId} ShowModelStates FEHLER bei '{schritt}': " +
                                 $"{ex.GetType().Name} 0x{ex.HResult:X8}: {ex.Message} " +
                                 $"| selectionByCode={selectionByCode}");
            }
        }


        // Erstellt die Eigenschaftsliste aus dem SelectSet.
        private ITPropertyCollectionList IpropertyCollectionListFromSelectSet(SelectSet selectSet)
        {
            // Diagnoseblock: Zustand beim Eintritt protokollieren
            Logger.WriteLine($"#{_currentPassId} CollectionList EINTRITT\r\n" +
                             $"   ActiveDocument       = {Safe(() => invApp.ActiveDocument?.FullFileName)}\r\n" +
                             $"   ActiveEditDocument   = {Safe(() => invApp.ActiveEditDocument?.FullFileName)}\r\n" +
                             $"   ActiveEditObject     = {Safe(() => Microsoft.VisualBasic.Information.TypeName(invApp.ActiveEditObject))}\r\n" +
                             $"   SelectSet.Count      = {Safe(() => invApp.ActiveDocument?.SelectSet.Count.ToString())}\r\n" +
                             $"   ActiveOccurrence     = {Safe(() => (invApp.ActiveDocument as AssemblyDocument)?.ComponentDefinition.ActiveOccurrence?.Name)}\r\n" +
                             $"   ActiveOccurrence.Doc = {Safe(() => ((Document)(invApp.ActiveDocument as AssemblyDocument)?.ComponentDefinition.ActiveOccurrence?.Definition.Document)?.FullFileName)}");
            // No configuration: null, and UpdateGrid shows an empty grid.
            if (displayDefList == null)
            {
                Logger.WriteLine("displayDefList == null");
                return null;
            }

            // Which collection list is built depends on the active document type and the
            // selection; the branch label goes into the log.
            ITPropertyCollectionList collectionList = null;
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("IpropertyCollectionListFromSelectSet():");
            // Zweigmarke für den Diagnoseeintrag
            string zweig = "KEIN ZWEIG – collectionList bleibt null";

            // Wenn das aktive Fenster eine Baugruppe ist
            if (invApp.ActiveDocument is AssemblyDocument assyDoc)
            {
                sb.AppendLine($"  selectSet.Count == {selectSet.Count}");
                sb.AppendLine($"  {assyDoc.FullFileName}");

                if (selectSet.Count == 0)
                {
                    // Nothing selected in an assembly: the top-level assembly, or the document of
                    // the occurrence edited in place.
                    if (assyDoc.ComponentDefinition.ActiveOccurrence == null)
                    {
                        // Kein aktives Teil => Hauptbaugruppe verwenden.
                        collectionList = new ITPropertyCollectionList(assyDoc, displayDefList, false);
                        sb.AppendLine("    Verwendet Hauptbaugruppe.");
                        zweig = "Assm/leer/Hauptbaugruppe";
                    }
                    else
                    {
                        // Das in Bearbeitung befindliche Bauteil verwenden.
                        collectionList = new ITPropertyCollectionList(assyDoc.ComponentDefinition.ActiveOccurrence.Definition.Document, displayDefList, false);
                        sb.AppendLine($"    Verwendet in Bearb.: {assyDoc.ComponentDefinition.ActiveOccurrence.Name}");
                        zweig = "Assm/leer/ActiveOccurrence";
                    }
                }
                else
                {
                    // Exemplare der Auswahl auflisten.
                    var partOccs = selectSet.FilterOccurrences(true);

                    // SelectSet is 1-based, so [1] is the only selected object.
                    if (selectSet.Count == 1)
                    {
                        // The top-level assembly node is selected as a component definition.
                        if (selectSet[1] is AssemblyComponentDefinition assyCompDef)
                        {
                            collectionList = new ITPropertyCollectionList(assyCompDef.Document, displayDefList, false);
                            sb.AppendLine("    Hauptbaugruppe markiert");
                            zweig = "Assm/1/AssemblyComponentDefinition";
                        }
                        else if (selectSet[1] is ComponentOccurrence occ && !occ.Suppressed)
                        {
                            collectionList = new ITPropertyCollectionList(occ, displayDefList, false);
                            sb.AppendLine($"    Exemplar markiert: {occ.Name}");
                            zweig = "Assm/1/ComponentOccurrence";
                        }
                        else
                        {
                            // z. B. eine Linie oder Arbeitsebene
                            zweig = "Assm/1/UNBEHANDELT (" + Logger.Safe(() => Microsoft.VisualBasic.Information.TypeName(selectSet[1])) + ")";
                        }
                    }
                    else if (partOccs.Count > 1)
                    {
                        // Several selected objects count only when more than one of them is an
                        // occurrence. Example: one occurrence plus a work plane gives no branch
                        // and a null list, so the grid is empty.
                        collectionList = new ITPropertyCollectionList(partOccs, displayDefList, false);
                        sb.AppendLine($"    Markiert: {partOccs.Count} Exemplare");
                        zweig = "Assm/n/Occurrences";
                    }
                }
            }
            else if (invApp.ActiveDocument is PresentationDocument presDoc)
            {
                // Presentation and part always show the whole document, whatever is selected.
                collectionList = new ITPropertyCollectionList(presDoc, displayDefList, false);
                sb.AppendLine("  Aktives Dokument = PresentationDocument");
                sb.AppendLine($"    {presDoc.FullFileName}");
                zweig = "Presentation";
            }
            else if (invApp.ActiveDocument is PartDocument partDoc)
            {
                collectionList = new ITPropertyCollectionList(partDoc, displayDefList, false);
                sb.AppendLine("  Aktives Dokument = Bauteil");
                sb.AppendLine($"    {partDoc.FullFileName}");
                zweig = "Part";
            }
            else if (invApp.ActiveDocument is DrawingDocument drawDoc)
            {
                sb.AppendLine("  Aktives Dokument = DrawingDocument");
                sb.AppendLine($"    {drawDoc.FullFileName}");

                // DrawingViews auflisten.
                var drawViews = selectSet.FilterDrawingViews();

                // No views on the active sheet: there is no model, so the drawing's own properties
                // are used.
                if (drawDoc.ActiveSheet.DrawingViews.Count == 0) // Zeichnung hat keine Ansichten, dann die iProperties der Zeichnung verwenden.
                {
                    // Hier immer auf Zeichnung umschalten
                    rbIPropsFromBaseView.Checked = false;
                    // Changing these radios fires rbIPropsFromBaseView_CheckedChanged; its
                    // UpdateGrid call is deferred during the running pass and becomes a follow-up.
                    rbIPropsFromDrawing.Checked = true;

                    collectionList = new ITPropertyCollectionList(drawDoc, displayDefList, true);
                    sb.AppendLine($"Aktive Zeichnung: {drawDoc.FullDocumentName}");
                    zweig = "Drawing/ohne Ansichten";
                }
                else if (selectSet.Count > 0 && drawViews.Count == selectSet.Count) // Wenn nur DrawingViews ausgewählt sind.
                {
                    // Only drawing views selected: the collections come from the views' models.
                    collectionList = new ITPropertyCollectionList(drawViews, displayDefList, false);
                    foreach (DrawingView drawView in drawViews)
                    {
                        var referencedDoc = drawView.ReferenceDocument();
                        if (referencedDoc != null)
                        {
                            sb.AppendLine($"Ansicht {drawView.Name}: {referencedDoc.FullDocumentName.Split('\\').Last()}");
                        }
                    }
                    zweig = "Drawing/nur Ansichten";
                }
                else // Zeichnung bzw. Modell der Erstansicht verwenden
                {
                    // Mixed or empty selection in a drawing: the radio choice decides between the
                    // drawing and the model of its first view.
                    bool vonZeichnung = rbIPropsFromDrawing.Checked;
                    collectionList = new ITPropertyCollectionList(drawDoc, displayDefList, vonZeichnung);
                    sb.AppendLine($"Aktive Zeichnung: {drawDoc.FullDocumentName}");
                    zweig = vonZeichnung ? "Drawing/von Zeichnung" : "Drawing/von Erstansicht";
                }
            }

            Logger.WriteLine(sb.ToString());

            // Diagnoseeintrag: wovon das erste Element der Ergebnisliste stammt.
            var pColl = collectionList?.FirstOrDefault();
            // Diagnostic only: the object of the first property of the first collection.
            object first = pColl?.ITProperties.FirstOrDefault()?.DocOrOcc;
            string kind;
            if (first == null)
                kind = "<null>";
            else if (first is Document d)
                kind = "Document(" + Logger.Safe(() => d.FullFileName) + ")";
            else if (first is ComponentOccurrence o)
                kind = "ComponentOccurrence(" + Logger.Safe(() => o.Name) + ")";
            else
                kind = Logger.Safe(() => Microsoft.VisualBasic.Information.TypeName(first));

            // Count -1 in the log means the list is null.
            Logger.WriteLine($"#{_currentPassId} CollectionList ERGEBNIS: Zweig={zweig}, " +
                  $"Count={collectionList?.Count ?? -1}, pColl[0].DocOrOcc={kind}");

            return collectionList;
        }

        /// <summary>
        /// Ruft eine Funktion für den Diagnoseeintrag auf und liefert
        /// statt einer Ausnahme einen Fehlertext.
        /// </summary>
        private static string Safe(Func<string> f)
        {
            // Returns "<null>" for null and an error text instead of an exception, so diagnostic
            // log lines never throw.
            try { return f() ?? "<null>"; }
            catch (Exception ex) { return "<Fehler: " + ex.GetType().Name + ">"; }
        }

        /// <summary>
        /// Builds the rows in three columns (8 px colour strip, label, input) below the header row;
        /// row controls are collected first and added in one batch, and the build stops early when
        /// the pass becomes stale.
        /// </summary>
        private void FillTableLayoutPanel(ITPropertyCollectionList collectionList)
        {
            // Vor dem Neuaufbau das Bestandsbild einblenden
            if (tlpProps.Controls.Count > 2)
                screenshotOverlay?.Show();
            // The overlay goes up only when an old table exists, that is more than the two
            // headers.
            try
            {
                // Layout is suspended on the table and the form during the build.
                tlpProps.SuspendLayout();
                this.SuspendLayout();

                // Row 0 holds the headers, so rows start at 1.
                int rowIndexCount = 1;
                try
                {
                    // vorhandene Elemente löschen
                    if (tlpProps.Controls.Count > 2)
                        ClearTableLayoutPanel(false);

                    // ClearTableLayoutPanel pumps messages, so events may have arrived; a stale
                    // pass stops before building anything.
                    if (PassIsStale("ClearTableLayoutPanel")) return;

                    // The pairs are rebuilt with the new rows.
                    controlPairs.Clear();

                    // Zeilen für die Property-Tabelle anlegen
                    int totalRows = collectionList.Count + 1;
                    // Example: 4 collections give totalRows 5 and RowCount 6: header, 4 property
                    // rows and a filler row. Skipped collections leave trailing auto-size rows
                    // empty.
                    tlpProps.RowCount = totalRows + 1;
                    tlpProps.RowStyles.Clear();
                    tlpProps.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                    for (int r = 0; r < collectionList.Count; r++)
                    {
                        tlpProps.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    }

                    // The last row takes the remaining height, keeping the rows packed at the top.
                    tlpProps.RowStyles.Add(new RowStyle(SizeType.Percent, 100)); // Rest

                    // Controls zunächst sammeln und erst danach einfügen
                    var controlsToAdd = new List<(Control ctrl, int col, int row)>();

                    // isFirst makes the file consistency check run only once per build, on the
                    // first row that has a definition.
                    bool isFirst = true;
                    int skippedNullDef = 0;
                    int skippedNullControl = 0;
                    foreach (ITPropertyCollection pColl in collectionList)
                    {
                        var iPropDisplayDef = pColl.ITPropertyDisplayDef;
                        // A collection without a display definition gets no row.
                        if (iPropDisplayDef == null)
                        {
                            skippedNullDef++;
                            continue;
                        }

                        // Dateikonsistenz nur für die erste Zeile prüfen
                        if (isFirst)
                            Logger.CheckFileConsistency(invApp, pColl, _currentPassId);

                        // Cleared after the first row with a definition, so the consistency check
                        // runs once.
                        isFirst = false;

                        // Label mit dem Namen der Eigenschaft
                        var lbl = new Label
                        {
                            Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Left,
                            AutoSize = true,
                            Name = "lbl_" + iPropDisplayDef.DialogLabelName,
                            Text = iPropDisplayDef.DialogLabelName,
                            ForeColor = ControlColors.WndText,
                            BackColor = ControlColors.WndAlternate,
                            Padding = new Padding(0, 3, INDENT, 0)
                        };
                        // Font from PaintEventFonts for the label; a link label gets a different
                        // font below.
                        lbl.Font = PaintEventFonts.GetFontNormal(lbl);

                        // Zeilen-Hervorhebung
                        lbl.MouseEnter += new EventHandler(MouseRowEnter);
                        // Label hover highlights its row; the inputs use their own hover events
                        // below.
                        lbl.MouseLeave += new EventHandler(MouseRowLeave);

                        // Null means the property is hidden (wrong document type, missing library,
                        // unknown type); the label built above is dropped with it.
                        Control c = UserControlFromCollection(pColl);
                        if (c == null)
                        {
                            skippedNullControl++;
                            continue;
                        }

                        // Label als Link, wenn das Eingabefeld einen Pfad/URL liefert
                        if (c is UcValueInput linkInput && !string.IsNullOrEmpty(linkInput.LinkOnClick))
                        {
                            // The label keeps the target path in its Tag; LblPropName_Click opens
                            // it.
                            lbl.Tag = linkInput.LinkOnClick;
                            lbl.Font = PaintEventFonts.GetFontLink(lbl);
                            lbl.Cursor = Cursors.Hand;
                            lbl.Click += new EventHandler(LblPropName_Click);
                        }
                        // The input's Tag holds its collection; handlers and the diagnostics after
                        // the build read it.
                        c.Tag = pColl; // ITPropertyCollection

                        c.Margin = new Padding(0, 0, 0, 0); 
                        // Exemplar-Eigenschaften kennzeichnen
                        if (pColl.ITProperties.Any(op => op.PropType == PropType.OccurrenceProperty))
                            Misc.MarkAsOccurrenceProperty(lbl);

                        // ReadOnly wird zentral ermittelt.
                        bool virt = pColl.ITProperties.Count == 1 && pColl.ITProperties[0].PropType == PropType.VirtualComponentProperty;
                        // A definition counts as occurrence-based or document-based only when
                        // exactly one of the two sources is set.
                        bool occBezug = iPropDisplayDef.FromOccurrence && !iPropDisplayDef.FromDocument;
                        bool docBezug = !iPropDisplayDef.FromOccurrence && iPropDisplayDef.FromDocument;
                        // Weldment collections are read-only except for material and appearance.
                        bool istSchweissung = pColl.ITProperties[0].PropType == PropType.WeldsComponentDefinition;

                        // Bei Schweißkonstruktionen nur Material und Darstellung bearbeitbar.
                        iPropDisplayDef.ReadOnly = false;

                        // ReadOnly lives on the display definition and was reset just above, so it
                        // is recomputed for every row.
                        if (istSchweissung
                            && iPropDisplayDef.DataType != ITPropertyDef.DataTypeEnum.MaterialProperty
                            && iPropDisplayDef.DataType != ITPropertyDef.DataTypeEnum.AppearanceProperty)
                        {
                            iPropDisplayDef.ReadOnly = true;
                        }

                        // Occurrence properties: read-only for virtual components, and in an
                        // assembly whenever a selected proxy belongs to another parent occurrence
                        // than the one edited in place.
                        if (occBezug)
                        {
                            // A virtual component with one property entry is never editable here.
                            if (virt)
                            {
                                iPropDisplayDef.ReadOnly = true;
                            }
                            else
                            {
                                // Exemplare außerhalb des aktiven Exemplars sind schreibgeschützt.
                                var asmDoc = invApp.ActiveDocument as AssemblyDocument;
                                if (asmDoc != null)
                                {
                                    // Example: top-level edit (no active occurrence) with an
                                    // occurrence inside a subassembly selected: the proxy's parent
                                    // occurrence is not null, so the row is read-only.
                                    var aktiveOcc = asmDoc.ComponentDefinition.ActiveOccurrence;
                                    foreach (var obj in invApp.ActiveDocument.SelectSet)
                                    {
                                        if (obj is ComponentOccurrenceProxy occProxy
                                            && occProxy.ParentOccurrence != aktiveOcc)
                                        {
                                            iPropDisplayDef.ReadOnly = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (docBezug)
                        {
                            // Norm- und Bibliotheksteile sind schreibgeschützt, sofern
                            // die Bearbeitung nicht ausdrücklich erlaubt ist.
                            var d = pColl.ITProperties[0].DocOrOcc as Document;
                            // Library and content parts stay read-only unless the
                            // BibliotheksordnerEdit setting allows editing.
                            if (d != null && d.IsContentOrLibraryPart()
                                && !Properties.Settings.Default.BibliotheksordnerEdit)
                            {
                                iPropDisplayDef.ReadOnly = true;
                            }
                        }


                        // Hover events of the inputs drive the same row highlight as the label.
                        var ucValueInput = c as UcValueInput;
                        if (ucValueInput != null)
                        {
                            ucValueInput.MyUcValueOnMouseEnter += new MyUcValueMouseEnterHandler(MyOnMouseEnter);
                            ucValueInput.MyUcValueOnMouseLeave += new MyUcValueMouseLeaveHandler(MyOnMouseLeave);
                        }
                        else
                        {
                            var ucComboBoxXT = c as UcComboBoxXT;
                            if (ucComboBoxXT != null)
                            {
                                ucComboBoxXT.MyOnMouseEnter += new MyUcComboBoxMouseEnterHandler(MyOnMouseEnter);
                                ucComboBoxXT.MyOnMouseLeave += new MyUcComboBoxMouseLeaveHandler(MyOnMouseLeave);
                            }
                        }


                        // Farbpanel am Zeilenanfang

                        var colorPanel = new Panel()
                        {
                            BackColor = iPropDisplayDef.Farbe,
                            Width = 8,
                            Height = c.Height,
                            Margin = new Padding(0),
                            Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Left,
                        };

                        // Queued, not added yet, so tlpProps sees one batch after the stale check.
                        controlsToAdd.Add((colorPanel, 0, rowIndexCount));
                        controlsToAdd.Add((lbl, 1, rowIndexCount));
                        controlsToAdd.Add((c, 2, rowIndexCount));

                        // Label and input paired for the highlight lookup.
                        controlPairs.Add(new Tuple<Control, Control>(lbl, c));

                        rowIndexCount++;
                    }
                    // alle Controls tatsächlich hinzufügen

                    if (tlpProps.Controls.Count > 2)
                        ClearTableLayoutPanel(true);

                    // The second clear runs only if controls besides the headers remain, for
                    // example a control skipped because it had focus; it keeps the row styles set
                    // above.
                    if (PassIsStale("ClearTableLayoutPanel(true)"))
                    {
                        // Wechsel mitten im Aufbau: die gesammelten Controls
                        // waren noch keinem Grid zugeteilt und werden verworfen.
                        controlPairs.Clear();
                        foreach (var item in controlsToAdd)
                            item.ctrl.Dispose();
                        return;
                    }

                    // Every row returned null: only the headers remain.
                    if (controlsToAdd.Count == 0)
                    {
                        // Alle Zeilen lieferten null => nichts anzuzeigen.
                        Logger.WriteLine($"#{_currentPassId} GRID ABBRUCH: keine Controls " +
                              $"(Zeilen={collectionList.Count}, ohne pDef={skippedNullDef}, " +
                              $"ohne Control={skippedNullControl}, " +
                              $"SelectedItem='{coboFileList.SelectedItem}', " +
                              $"Controls jetzt={tlpProps.Controls.Count})");
                        return;
                    }

                    // Each control goes into its column and row.
                    foreach (var item in controlsToAdd)
                    {
                        tlpProps.Controls.Add(item.ctrl, item.col, item.row);
                    }
                }
                catch (Exception ex)
                {
                    // Betroffenes Dokument ermitteln
                    string result = string.Empty;
                    // The catch walks the collections only to log; any error there is ignored.
                    int loopIndex = 0;
                    try
                    {
                        foreach (var coll in collectionList)
                        {
                            for (int i = 0; i < coll.ITProperties.Count; i++)
                            {
                                loopIndex = i;
                                var map = coll.ITProperties[i];

                                if (map.DocOrOcc is Document doc)
                                {
                                    result = doc.FullDocumentName;
                                }
                                else if (map.DocOrOcc is ComponentOccurrence occ)
                                {
                                    result = occ.Name;
                                    if (map.DocFromOcc is Document docFromOcc)
                                    {
                                        result += " (FullDocumentName=" + docFromOcc.FullDocumentName + ")";
                                    }
                                    else
                                    {
                                        result += " (FullDocumentName=" + ((Document)occ.Definition.Document).FullDocumentName + ")";
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // egal
                    }

                    // Logged and swallowed: the layout is resumed and the read-only pass below
                    // still runs over what was added.
                    Logger.WriteLine($"Fehler beim Erstellen der iProperties-Tabelle:\r\n" +
                                    $"Zeile = {rowIndexCount}\r\n" +
                                    $"Map Index = {loopIndex}\r\n{ex}");
                }
                finally
                {
                    // ResumeLayout(false) on both, then one PerformLayout on the table.
                    tlpProps.ResumeLayout(false);
                    this.ResumeLayout(false);
                    tlpProps.PerformLayout();  // Wichtig, da sonst die Anzeige nicht aktualisiert wird
                    tlpProps.Visible = true;
                    tlpProps.Refresh();
                }

            }
            finally
            {
                // Ausblenden gilt für jede Rückkehrart, auch eine Ausnahme.
                screenshotOverlay?.Hide();
            }

            // --- Nach dem Aufbau: DropDown-Breiten und ReadOnly setzen ---
            foreach (Control ctrl in tlpProps.Controls)
            {
                // After the rows are in place: drop-down widths are fitted and the read-only state
                // applied.
                if (ctrl is UcComboBoxXT ucComboBoxXT)
                {
                    // The first editable combo box inside the control's first child is measured;
                    // DropDownList boxes are skipped.
                    foreach (Control vCtrl in ucComboBoxXT.Controls[0].Controls)
                    {
                        if (vCtrl is ComboBox cb && cb.DropDownStyle != ComboBoxStyle.DropDownList)
                        {
                            // Example: items 20 px and 140 px wide give 140 plus the scroll bar
                            // width; the width never goes below 100 px.
                            int maxWidth = 100;

                            foreach (string item in cb.Items)
                            {
                                maxWidth = Math.Max(maxWidth, TextRenderer.MeasureText(item, cb.Font).Width);
                            }

                            cb.DropDownWidth = maxWidth + SystemInformation.VerticalScrollBarWidth;
                            cb.SelectionStart = 0;      // Textmarkierung entfernen
                            cb.SelectionLength = 0;
                            break;
                        }
                    }
                    // ApplyReadOnly reads the ReadOnly flag decided during the build.
                    ucComboBoxXT.ApplyReadOnly();
                }
                else if (ctrl is UcValueInput ucValueInput)
                {
                    ucValueInput.ApplyReadOnly();
                }
            }


            // Diagnoseeintrag: welche Dokumente im Grid angezeigt werden.
            var dokumente = new List<string>();
            // Counts inputs that carry a collection and lists the distinct objects behind them for
            // the log.
            int vergeben = 0;
            foreach (Control ctrl in tlpProps.Controls)
            {
                var pColl = ctrl.Tag as ITPropertyCollection;
                if (pColl == null || pColl.ITProperties.Count == 0)
                    continue;
                vergeben++;
                // The first property's object is either a document or an occurrence; anything else
                // logs as "<null>".
                var doc = pColl.ITProperties[0].DocOrOcc;

                var docRes = doc as Document;
                string name;
                if (docRes == null)
                {
                    var occRes = doc as ComponentOccurrence;
                    name = occRes != null ? Logger.Safe(() => occRes.Name) : "<null>";
                }
                else
                {
                    name = Logger.Safe(() => docRes.FullFileName);
                }

                if (!dokumente.Contains(name)) dokumente.Add(name);
            }
            Logger.WriteLine($"#{_currentPassId} GRID nach Aufbau: " +
                  $"Controls={tlpProps.Controls.Count}, mitTag={vergeben}, " +
                  $"controlPairs={controlPairs.Count}, " +
                  $"Dokumente=[{string.Join(" | ", dokumente)}], Titel=\"{this.Text}\"");
        }

        /// <summary>
        /// Picks the input control from the property type and data type; null hides the row. Every
        /// created control gets its value-changed handler here.
        /// </summary>
        private Control UserControlFromCollection(ITPropertyCollection cColl)
        {
            // Erstellen von UserControls für iProperty. Returns null, wenn keine Eigenschaft angezeigt werden soll.
            Control userControl = null;
            try
            {
                // No definition: no row.
                var pDef = cColl.ITPropertyDisplayDef;
                if (pDef == null)
                    return null;

                // Prüfung, ob iProperty abhängig vom DocumentType angezeigt werden soll
                if (coboFileList.Tag is object[] tagArr && tagArr.Length == 2
                    && tagArr[0] is SelectionList selectionList
                    && coboFileList.SelectedItem?.ToString() is string shortName)
                {
                    // Full name of the file chosen in coboFileList.
                    string fullName = selectionList.GetFullName(shortName) ?? string.Empty;

                    // prüfen, ob Datei derzeit geöffnet ist
                    bool isOpen = false; Document doc = null;
                    try
                    {
                        // ItemByName throws for a document that is not open; the empty catch
                        // leaves isOpen false.
                        doc = invApp.Documents.ItemByName[fullName];
                        isOpen = true;
                    }
                    catch { }

                    // Open document of the wrong type: row hidden.
                    if (isOpen && doc != null && !pDef.IsValidDocType(doc.DocumentType))
                        return null; // offene Datei mit falschem DocumentType


                    var asmDoc = invApp.ActiveDocument as AssemblyDocument;
                    if (asmDoc != null)
                    {
                        // Ist die Datei nicht offen, wird der DocumentType über das Exemplar geprüft.
                        if (!isOpen)
                        {
                            // In an assembly, a file that is not open keeps only occurrence-based
                            // rows, with the type checked through the occurrence's definition.
                            if (!pDef.FromOccurrence)
                                return null;

                            // OccurrenceFromPath may return null; then the type is not checked.
                            var occFromPath = asmDoc.ComponentDefinition.OccurrenceFromPath(fullName);
                            if (occFromPath != null && !pDef.IsValidDocType(occFromPath.DefinitionDocumentType))
                                return null;
                        }
                    }
                    else // Für Zeichnung und Präsentation
                    {
                        // Für die Elemente der Auswahl prüfen, ob diese Eigenschaft relevant ist
                        bool valid = true;
                        // For any active document that is not an assembly, each selected
                        // occurrence's document is checked; one unfit document hides the row.
                        foreach (var obj in invApp.ActiveDocument.SelectSet)
                        {
                            var occForType = obj as ComponentOccurrence;
                            if (occForType != null && !occForType.Suppressed
                                && !(occForType.Definition is VirtualComponentDefinition)
                                && !(occForType.Definition is WeldsComponentDefinition))
                            {
                                var currentDoc = occForType.Definition.Document as Document;
                                if (currentDoc != null && !pDef.IsValidDocType(currentDoc.DocumentType))
                                {
                                    valid = false; break;
                                }
                            }
                        }
                        if (!valid) return null;
                    }
                }

                // Erstellen je nach DataType
                var propType = cColl.ITProperties[0].PropType;
                // PropType of the first property decides the group, the data type the control.
                switch (propType)
                {
                    // Text, number and URL get a combo box or a plain input; bool, material,
                    // appearance and mixed masses get a combo box; dates a date picker; paths a
                    // plain input.
                    case (PropType.DocumentProperty) or
                         (PropType.OccurrenceProperty) or
                         (PropType.VirtualComponentProperty) or
                         (PropType.WeldsComponentDefinition):

                        if (pDef.DataType == ITPropertyDef.DataTypeEnum.NumProperty
                            || pDef.DataType == ITPropertyDef.DataTypeEnum.TextProperty
                            || pDef.DataType == ITPropertyDef.DataTypeEnum.URLProperty)
                        {
                            // prüft, ob verschiedene Werte vorhanden sind
                            var distinctIpropExpressions = Helper.DistinctIpropExpressions(cColl);

                            // Anzahl Einträge ohne Eigenschaft
                            var ohneEigenschaft = cColl.ITProperties.Count(x => x.Prop == null);

                            // A combo box is used when there are preset values, when the selected
                            // items hold different values, or when some but not all items have the
                            // property. Example: 3 items, one without the property, give
                            // ohneEigenschaft = 1 with Count 3, so a combo box is used. All 3 without
                            // it give ohneEigenschaft = 3 with Count 3, which is not a mixed case.
                            if (pDef.DefaultValues.Count > 1
                                || distinctIpropExpressions.Count > 1
                                || ohneEigenschaft > 0 && cColl.ITProperties.Count != ohneEigenschaft)
                            {
                                // ComboBoxXT, um Auswahl- und Mehrfachwerte zu ermöglichen
                                var ucComboBoxXT = new UcComboBoxXT(cColl);
                                if (ucComboBoxXT != null)
                                {
                                    ucComboBoxXT.OnValueChanged += new MyUcComboBoxEventHandler(ComboBoxXT_OnValueChanged);
                                    userControl = ucComboBoxXT;
                                }
                            }
                            else
                            {
                                // UC mit ValueInput instanziert
                                var ucValueInput = new UcValueInput(cColl);
                                // A plain input for one common value.
                                ucValueInput.OnValueChanged += new MyUcValueInputHandler(UcValueInput_OnValueChanged);
                                userControl = ucValueInput;
                            }
                        }
                        else if (pDef.DataType == ITPropertyDef.DataTypeEnum.BoolProperty)
                        {
                            // Bool wird mit ComboBoxXT instanziert
                            pDef.DefaultValues = new List<string> { "Ja", "Nein" };

                            // Bool overwrites the definition's preset values with Ja/Nein on every
                            // build.
                            var c = new UcComboBoxXT(cColl);
                            if (c != null)
                            {
                                c.OnValueChanged += new MyUcComboBoxEventHandler(ComboBoxXT_OnValueChanged);
                                userControl = c;
                            }
                        }
                        else if (pDef.DataType == ITPropertyDef.DataTypeEnum.DateProperty)
                        {
                            // Datum mit DateTimePicker
                            var c = new DateTimePickerXT();
                            // Add returns the picker that goes into the grid; the handler stays on
                            // the wrapper.
                            var dtp = c.Add(cColl);
                            if (dtp != null)
                            {
                                c.OnValueChanged += new MyDateTimePickerEventHandler(DateTimePickerXT_OnValueChanged);
                                userControl = dtp;
                            }
                        }
                        else if (pDef.DataType == ITPropertyDef.DataTypeEnum.FullFilenameProperty
                                 || pDef.DataType == ITPropertyDef.DataTypeEnum.FilenameProperty
                                 || pDef.DataType == ITPropertyDef.DataTypeEnum.DirectoryProperty)
                        {
                            var c = new UcValueInput(cColl);
                            c.OnValueChanged += new MyUcValueInputHandler(UcValueInput_OnValueChanged);
                            userControl = c;
                            // Bei mehreren Dateien nur lesen
                            if (cColl.ITProperties.Count != 1)
                            {
                                // Path fields are read-only when the collection holds more than
                                // one property entry.
                                c.Enabled = false;
                            }
                        }
                        else if (pDef.DataType == ITPropertyDef.DataTypeEnum.MaterialProperty
                                 || pDef.DataType == ITPropertyDef.DataTypeEnum.AppearanceProperty)
                        {
                            // Material oder Darstellung wird mit ComboBoxXT instanziert
                            AssetsEnumerator assets = null;

                            // Material or appearance: the preset list is filled from the active
                            // library; a missing library file shows a message and hides the row.
                            if (pDef.DataType == ITPropertyDef.DataTypeEnum.MaterialProperty)
                            {
                                var materialLibrary = invApp.DesignProjectManager.ActiveDesignProject.ActiveMaterialLibrary;

                                // The message appears on every build that reaches this row while
                                // the file is missing.
                                if (System.IO.File.Exists(materialLibrary.LibraryFilename))
                                {
                                    try
                                    {
                                        // An unreadable library hides the row as well.
                                        assets = invApp.ActiveMaterialLibrary.MaterialAssets;
                                    }
                                    catch
                                    {
                                        MessageBoxAdv.Show(this,
                                            $"Die Materialbibliothek {materialLibrary.LibraryFilename} konnte nicht gelesen werden. " +
                                            $"Das Eingabefeld \"Material\" wird nicht angezeigt. " +
                                            $"Korrigieren Sie Ihre Projekteinstellungen.", "iProperty-Browser 2026", MessageBoxButtons.OK);
                                        return null;
                                    }
                                }
                                else
                                {
                                    MessageBoxAdv.Show(this,
                                        "Die Materialbibliothek " + materialLibrary.LibraryFilename + " wurde nicht gefunden. Das Eingabefeld \"Material\" wird nicht angezeigt. Korrigieren Sie Ihre Projekteinstellungen.",
                                        "iProperty-Browser 2026", MessageBoxButtons.OK);
                                    return null;
                                }
                            }
                            else
                            {
                                // Appearance is read from the project's active appearance library.
                                var appearanceLibrary = invApp.DesignProjectManager.ActiveDesignProject.ActiveAppearanceLibrary;
                                if (System.IO.File.Exists(appearanceLibrary.LibraryFilename))
                                {
                                    assets = invApp.ActiveAppearanceLibrary.AppearanceAssets;
                                }
                                else
                                {
                                    MessageBoxAdv.Show(this,
                                        "Die Darstellungsbibliothek " + appearanceLibrary.LibraryFilename + " wurde nicht gefunden. Das Eingabefeld \"Darsteellung\" wird nicht angezeigt. Korrigieren Sie Ihre Projekteinstellungen.",
                                        "iProperty-Browser 2026", MessageBoxButtons.OK);
                                    return null;
                                }
                            }

                            // Assets als Auswahlwerte übernehmen
                            foreach (Asset asset in assets)
                            {
                                // Assets are merged into the preset list without duplicates, so
                                // the list only grows across builds.
                                if (!pDef.DefaultValues.Contains(asset.DisplayName))
                                {
                                    pDef.DefaultValues.Add(asset.DisplayName);
                                }
                            }

                            // Bei verschiedenen Werten Eintrag "verschieden" einmal voranstellen, sonst entfernen
                            pDef.DefaultValues.Remove(Constants._VERSCHIEDEN_);
                            // Example: two parts with Steel and Aluminium give two distinct
                            // assets, so "different" is put at the top.
                            if (Helper.DistinctAssets(cColl).Count > 1)
                            {
                                pDef.DefaultValues.Insert(0, Constants._VERSCHIEDEN_);
                            }

                            var c = new UcComboBoxXT(cColl);
                            if (c != null)
                            {
                                c.OnValueChanged += new MyUcComboBoxEventHandler(ComboBoxXT_OnValueChanged);
                                userControl = c;
                            }
                        }
                        else if (pDef.DataType == ITPropertyDef.DataTypeEnum.MassProperty)
                        {
                            // Mass values that differ between the entries get a combo box, equal
                            // ones a plain input.
                            if (Helper.DistinctMassProps(cColl).Count > 1)
                            {
                                var c = new UcComboBoxXT(cColl);
                                if (c != null)
                                {
                                    c.OnValueChanged += new MyUcComboBoxEventHandler(ComboBoxXT_OnValueChanged);
                                    userControl = c;
                                }
                            }
                            else
                            {
                                var c = new UcValueInput(cColl);
                                c.OnValueChanged += new MyUcValueInputHandler(UcValueInput_OnValueChanged);
                                userControl = c;
                            }
                        }
                        break;

                    case PropType.PromptFromDrawingSheet:
                        // Sheet prompts always get a plain input.
                        var wertEingabe = new UcValueInput(cColl);
                        wertEingabe.OnValueChanged += new MyUcValueInputHandler(UcValueInput_OnValueChanged);
                        userControl = wertEingabe;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged; the control built so far, or null, is returned.
                Logger.WriteLine($"Fehler in UserControlFromCollection für {cColl.ITPropertyDisplayDef?.DialogLabelName}: {ex}");
            }
            // Other property types return null and get no row.
            return userControl;
        }


        // Entfernt alle Zeilen außer den Überschriften aus der Tabelle.
        private void ClearTableLayoutPanel(bool neuaufbau = false)
        {
            // Vorher-Bild über tlpProps legen, falls noch nicht sichtbar.
            bool selbstAnzeige = false;
            // The overlay is shown only if it is not already up; a caller that showed it hides it
            // itself.
            if (screenshotOverlay?.IsVisible == false)
            {
                screenshotOverlay?.Show();
                selbstAnzeige = true;
            }

            try
            {
                // Layout suspended on the form and the table while controls are removed.
                SuspendLayout();
                tlpProps.SuspendLayout();

                List<Control> entfernteControls = new List<Control>();
                List<string> skippedList = new List<string>();

                // Fokus in das Inventor-Fenster setzen
                try
                {
                    // Focus is moved to Inventor's view and messages are pumped, so row controls
                    // lose focus before they are removed.
                    if (invApp.ActiveView != null)
                    {
                        SetFocus((IntPtr)invApp.ActiveView.HWND);
                        // DoEvents can run queued events, including selection events; callers
                        // check PassIsStale afterwards.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch (Exception)
                {
                }


                // Alle Controls durchgehen außer den Überschriften
                for (int i = tlpProps.Controls.Count - 1; i >= 0; i--)
                {
                    // Backwards, because removing a control shifts the indices of those after it.
                    Control ctrl = tlpProps.Controls[i];
                    // The name is used only in the skip list.
                    string controlName = ctrl.Name ?? $"Control_{i}";

                    //  Die Überschriften bleiben erhalten!
                    if (ctrl != lblHeaderName && ctrl != lblHeaderWert)
                    {
                        try
                        {
                            // Control überspringen, wenn es oder ein Kind den Fokus hat
                            bool hasFocus = false;
                            string focusReason = "";

                            // A control that still has focus is skipped and stays in the table.
                            if (ctrl.Focused)
                            {
                                hasFocus = true;
                                focusReason = "Focused";
                            }
                            else if (ctrl.ContainsFocus)
                            {
                                hasFocus = true;
                                focusReason = "ContainsFocus";
                            }

                            // Zusätzlich: Wenn es ein ComboBoxXT ist, prüfe die interne ComboBox
                            if (!hasFocus && ctrl is UcComboBoxXT cbXT)
                            {
                                try
                                {
                                    if (cbXT.ContainsFocus)
                                    {
                                        hasFocus = true;
                                        focusReason = "ComboBox ContainsFocus";
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Skipped controls stay, so Controls.Count can remain above 2 after
                            // this call.
                            if (hasFocus)
                            {
                                skippedList.Add($"{controlName} ({focusReason})");
                                continue;
                            }

                            // Ereignisse abmelden, um ObjectDisposedException zu vermeiden
                            if (ctrl is Label labelMaster)
                            {
                                // Handlers are detached before Dispose so no event reaches a
                                // disposed control.
                                labelMaster.MouseEnter -= new EventHandler(MouseRowEnter);
                                labelMaster.MouseLeave -= new EventHandler(MouseRowLeave);
                                labelMaster.Click -= LblPropName_Click;
                                labelMaster.Tag = null;
                            }
                            else if (ctrl is UcComboBoxXT ucComboBoxXT)
                            {
                                // Combo box: value and hover handlers off, collection reference
                                // dropped.
                                ucComboBoxXT.OnValueChanged -= new MyUcComboBoxEventHandler(ComboBoxXT_OnValueChanged);
                                ucComboBoxXT.MyOnMouseEnter -= new MyUcComboBoxMouseEnterHandler(MyOnMouseEnter);
                                ucComboBoxXT.MyOnMouseLeave -= new MyUcComboBoxMouseLeaveHandler(MyOnMouseLeave);
                                ucComboBoxXT.Tag = null; // Innere Referenz löschen
                            }
                            else if (ctrl is UcValueInput ucValueInput)
                            {
                                ucValueInput.OnValueChanged -= new MyUcValueInputHandler(UcValueInput_OnValueChanged);
                                ucValueInput.MyUcValueOnMouseEnter -= new MyUcValueMouseEnterHandler(MyOnMouseEnter);
                                ucValueInput.MyUcValueOnMouseLeave -= new MyUcValueMouseLeaveHandler(MyOnMouseLeave);
                                ucValueInput.Tag = null; // Innere Referenz löschen
                            }
                            else if (ctrl is DateTimePicker dtp)
                            {
                                // Date picker: the handler is detached only when the wrapper is in
                                // its Tag.
                                if (dtp.Tag is DateTimePickerXT dtpXT)
                                {
                                    dtpXT.OnValueChanged -= new MyDateTimePickerEventHandler(DateTimePickerXT_OnValueChanged);
                                    dtp.Tag = null;
                                }
                            }

                            // Control entfernen
                            tlpProps.Controls.Remove(ctrl);
                            entfernteControls.Add(ctrl);
                        }
                        catch (Exception)
                        {
                            // Ignorieren - nicht kritisch
                        }
                    }
                }

                // Zeilen zurücksetzen, beim Neuaufbau nicht
                if (!neuaufbau)
                {
                    // A full clear leaves the header row and the filler row; a rebuild keeps the
                    // row styles its caller has just set.
                    tlpProps.RowStyles.Clear();
                    tlpProps.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Header
                    tlpProps.RowStyles.Add(new RowStyle(SizeType.Percent, 100)); // Rest
                    tlpProps.RowCount = 2;
                }

                // The old pairs point to removed controls.
                controlPairs.Clear();

                // Entfernte Controls freigeben
                if (entfernteControls.Count > 0)
                {
                    foreach (var ctrl in entfernteControls)
                    {
                        try
                        {
                            if (ctrl != null && !ctrl.IsDisposed)
                            {
                                // Disposed after removal; errors are ignored.
                                ctrl.Dispose();
                            }
                        }
                        catch (Exception)
                        {
                            // Ignorieren - nicht kritisch
                        }
                    }
                    entfernteControls.Clear();

                    try
                    {
                        // Pumps messages again after disposing.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                // ResumeLayout(true) lays out at once.
                tlpProps.ResumeLayout(true);
                this.ResumeLayout(true);

            }

            // Vorher-Bild ausblenden
            if (selbstAnzeige)
                screenshotOverlay?.Hide();
        }

        /// <summary>
        /// Öffnet den Ordner, die Datei (im Explorer markiert) oder die URL aus dem Tag des Labels.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LblPropName_Click(object sender, EventArgs e)
        {
            // Opens the label's Tag target: a folder in the shell, a file selected in Explorer, an
            // http or https URL in the browser; anything else is ignored.
            if (sender is Label label
                && label.Tag is string path
                && !string.IsNullOrEmpty(path))
            {
                // A link that can't be opened (no shell to open it) leaves the program running; the
                // error goes to the log.
                try
                {
                    // Directory and file tests come before the URL test, so a path existing on
                    // disk is never treated as a URL.
                    if (Directory.Exists(path))
                    {
                        // Path is a folder
                        Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                    }
                    else if (System.IO.File.Exists(path))
                    {
                        // Path is a file: select it in Windows Explorer
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = "explorer.exe",
                            Arguments = $"/e, /select, \"{path}\"",
                            UseShellExecute = true
                        });
                    }
                    else if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        // Path is a URL
                        Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                    }
                }
                catch (Win32Exception ex)
                {
                    Logger.WriteLine($"LblPropName_Click: {path} nicht geöffnet: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Before writing, other inputs still being edited and holding text are collected; when the
        /// dialog returns 1, their values are written first without rebuilding, then the committed
        /// one with a rebuild.
        /// </summary>
        private void UcValueInput_OnValueChanged(object sender, MyUcValueInputArgs e)
        {
            // The "different" placeholder is never written.
            if (e.Value == Constants._VERSCHIEDEN_)
                return;

            // Other fields in edit mode with text are gathered.
            List<UcValueInput> controlList = new List<UcValueInput>();
            foreach (var vControl in tlpProps.Controls)
            {
                if (vControl is UcValueInput ucValueInput // weitere Felder, die gerade bearbeitet werden
                    && ucValueInput.IsInEditMode
                    && ucValueInput.iTPropertyCollection != null
                    && !String.IsNullOrEmpty(ucValueInput.value))
                {
                    controlList.Add(ucValueInput);
                }
            }

            if (controlList.Count > 0)
            {
                // MessageBox
                string msgRestLines = $"Dieses iProperty:\r\n{e.ITPropertyCollection.ITPropertyDisplayDef.DialogLabelName} = {e.Value}\r\nZusätzliche Änderungen:\r\n";
                foreach (var uc in controlList)
                {
                    msgRestLines += $"{uc.iTPropertyCollection.ITPropertyDisplayDef.DialogLabelName} = {uc.value}\r\n";
                }

                // The dialog lists this value and the other pending ones.
                if (MessageBoxAdv.Show(this,
                                                                "Es wurden mehrere Werte geändert. Sollen alle Änderungen übernommen werden?",
                                                                this.Text,
                                                                new string[] { "Ja", "Nein" },
                                                                MessageBoxIcon.Question,
                                                                msgRestLines) == 1)
                {
                    // Kein Grid-Update je Wert, nur am Ende
                    tlpProps.Visible = false;
                    // The table is hidden while several values are written.
                    foreach (var control in controlList)
                    {
                        UpdateValues(control.iTPropertyCollection, control.value, false);
                    }
                    tlpProps.Visible = true;
                }
            }
            // The committed value is written and the grid rebuilt.
            if (e.ITPropertyCollection != null)
                UpdateValues(e.ITPropertyCollection, e.Value, true);
        }

        /// <summary>
        /// Checks that the sender still exists, ignores code-driven and placeholder values, then
        /// defers the write.
        /// </summary>
        private void ComboBoxXT_OnValueChanged(object sender, MyUcComboBoxEventArgs e)
        {
            try
            {
                var comboBox = sender as UcComboBoxXT;

                // Only combo boxes of this type are handled.
                if (comboBox == null)
                    return;

                // Disposed/Null prüfen
                try
                {
                    // Reading Name serves as a probe; any exception ends the handler.
                    _ = comboBox.Name;
                }
                catch (Exception)
                {
                    return;
                }

                if (comboBox.IsDisposed)
                    return;

                // Keine Änderung übernehmen, wenn sie vom Code ausgelöst wurde
                if (updateByCode)
                    return;

                // The "different" entry writes nothing.
                if (e.Value == Constants._VERSCHIEDEN_)
                {
                    return;
                }
                else if (e.Value == Constants._NICHT_VORHANDEN_)
                {
                    // "Not present" resets the box to the last written value.
                    comboBox.Select(lastValidSelection, true);
                    return;
                }

                // Copied into locals for the deferred write.
                var iTPropertyCollection = e.ITPropertyCollection;
                var value = e.Value;

                // Übernahme asynchron, damit die ComboBox ihr Ereignis abschließen kann
                BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // Runs after the combo box has finished its event, since UpdateValues
                        // rebuilds the grid and disposes this control.
                        UpdateValues(iTPropertyCollection, value);
                    }
                    catch (Exception ex)
                    {
                        // Der Fehler wird gemeldet, damit der Wert nicht als geschrieben gilt.
                        MessageBoxAdv.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }));

                // Updated at once, before the deferred write runs.
                lastValidSelection = e.Value ?? string.Empty;
            }
            catch (ObjectDisposedException)
            {
                // Ignorieren - Control wurde gelöscht
                return;
            }
            catch (Exception)
            {
                // Andere Fehler weiterleiten
                throw;
            }
        }


        /// <summary>
        /// Writes the date as text and rebuilds the grid.
        /// </summary>
        private void DateTimePickerXT_OnValueChanged(object sender, MyDateTimePickerEventArgs e)
        {
            UpdateValues(e.ITPropertyCollection, e.Value.ToString());
        }


        /// <summary>
        /// Writes one value to every matching property of the current selection, restores
        /// Inventor's selection, optionally rebuilds the grid and then reports the entries that
        /// failed.
        /// </summary>
        private void UpdateValues(ITPropertyCollection iTPropertyCollection, string addValue, bool redisplayGrid = true)
        {
            // Inventor-Auswahl merken, um sie nach dem Schreiben wiederherzustellen.
            var currSel = invApp.TransientObjects.CreateObjectCollection();
            // The occurrence selection is copied so it can be restored after writing.
            invApp.ActiveDocument.SelectSet.CopySelectedOccurrencesTo(currSel);
            var fehler = new List<string>();

            // Without a collection or definition nothing is written, but the selection is still
            // restored and the grid rebuilt.
            var iPDef = iTPropertyCollection?.ITPropertyDisplayDef;
            if (iTPropertyCollection != null && iPDef != null)
            {
                string err = string.Empty;
                // The selection list comes from coboFileList's Tag.
                ParseCoboFileListTag(out SelectionList selectionList, out _);
                
                if (selectionList != null)
                {
                    // Werte aus dem Dialog in die Dokumente eintragen.
                    bool isAppearanceProp = iTPropertyCollection.ITPropertyDisplayDef.DataType == ITPropertyDef.DataTypeEnum.AppearanceProperty;
                    // The collection's appearance source decides whether the appearance goes to
                    // the document or the occurrence.
                    ITPropertyDef.AppearanceSource appearanceSource = iTPropertyCollection.AppearanceSource;

                    // For appearance, exactly one of the definition's two source flags is set by
                    // this source.
                    if (isAppearanceProp)
                    {
                        iTPropertyCollection.ITPropertyDisplayDef.FromDocument = appearanceSource == ITPropertyDef.AppearanceSource.Document;
                        iTPropertyCollection.ITPropertyDisplayDef.FromOccurrence = appearanceSource == ITPropertyDef.AppearanceSource.Occurrence;
                    }

                    // Each selection item that has no object, or whose object fits the definition,
                    // gets the properties whose object is that item.
                    foreach (var selectionListItem in selectionList)
                    {
                        if (selectionListItem.DocOrOcc == null
                            || iTPropertyCollection.ITPropertyDisplayDef.IsMatchingDocOrOccObject(selectionListItem.DocOrOcc))
                        {
                            // One settings object per item; a material change resets the
                            // appearance when the setting says so.
                            UpdateSettings updateSettings = new UpdateSettings();
                            updateSettings.ResetAppearanceOnMaterialChange = Properties.Settings.Default.ResetAppearance;
                            foreach (var iTProperty in iTPropertyCollection.ITProperties)
                            {
                                if (isAppearanceProp && iTProperty.DocOrOcc is ComponentOccurrence occ)
                                {
                                    // Darstellung je nach Quelle am Dokument oder am Exemplar setzen
                                    if (appearanceSource == ITPropertyDef.AppearanceSource.Document && occ.Definition.Document == selectionListItem.DocOrOcc)
                                    {
                                        // Document source: the property is aimed at the
                                        // occurrence's document and written when that document is
                                        // the current item.
                                        iTProperty.DocOrOcc = occ.Definition.Document;
                                        selectionListItem.Update(iTProperty, addValue, updateSettings, out err);
                                        if (err.Length > 0) fehler.Add($"{selectionListItem.ShortName}: {err}");
                                    }
                                    else if (appearanceSource == ITPropertyDef.AppearanceSource.Occurrence && occ == selectionListItem.DocOrOcc)
                                    {
                                        // Occurrence source: written to the occurrence itself when
                                        // it is the current item.
                                        iTProperty.DocOrOcc = occ;
                                        selectionListItem.Update(iTProperty, addValue, updateSettings, out err);
                                        if (err.Length > 0) fehler.Add($"{selectionListItem.ShortName}: {err}");
                                    }
                                }
                                else if (iTProperty.DocOrOcc == selectionListItem.DocOrOcc)
                                {
                                    // Other properties are written only to their own item.
                                    selectionListItem.Update(iTProperty, addValue, updateSettings, out err);
                                    if (err.Length > 0) fehler.Add($"{selectionListItem.ShortName}: {err}");
                                }
                            }
                        }
                    }
                }
            }

            // Die Inventor-Auswahl wiederherstellen
            selectionByCode = true;
            // selectionByCode mutes this form's handlers while the selection is put back.
            invApp.ActiveDocument.SelectSet.RestoreSelectedOccurrencesFrom(currSel);
            selectionByCode = false;

            // Batch writes pass false and rebuild once at the end.
            if (redisplayGrid)
                UpdateGrid("Values Updated");

            // Nicht geschriebene Werte melden
            if (fehler.Count > 0)
                MessageBoxAdv.Show(this, string.Join("\r\n", fehler), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Umschalten zwischen Modell der Erstansicht und Zeichnung.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbIPropsFromBaseView_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share one flow panel, so toggling either changes this one's Checked;
            // every switch rebuilds once.
            UpdateGrid("rbIPropsFromBaseView_CheckedChanged");
        }


        /// <summary>
        /// Attached only after the first-time pass; each new choice imports its configuration and
        /// rebuilds.
        /// </summary>
        private void coboiPropKonfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nach Änderung der Konfigurationsdatei wird die Tabelle neu gefüllt.
            string configName = coboiPropKonfig.SelectedItem?.ToString();
            if (configName != null)
            {
                // Import replaces the display definitions used by every later build.
                displayDefList = Configuration.Import(configName);
                UpdateGrid("coboiPropKonfig_SelectedIndexChanged");
            }
        }


        /// <summary>
        /// Stores the choice and rebuilds, so the mass values are computed or left out.
        /// </summary>
        private void CbCalculateMass_CheckedChanged(object sender, EventArgs e)
        {
            SetCalculateMass(cbCalculateMass.Checked);
            UpdateGrid("CbCalculateMass_CheckedChanged");
        }

        // Setzt die Massenberechnung, das Bild der Checkbox und speichert die Einstellung.
        private void SetCalculateMass(bool aktiv)
        {
            // Applied to the current collection list when the Tag holds one.
            ParseCoboFileListTag(out _, out ITPropertyCollectionList pColl);
            if (pColl != null)
                pColl.CalculateMass = aktiv;

            // Image shows the on or off state.
            cbCalculateMass.Image = aktiv
                ? Properties.Resources.MasseSummierungActiveColor
                : Properties.Resources.MasseSummierung;
            
            // Stores the checkbox state, not the argument; InitializeUI sets the box first so both
            // agree.
            Properties.Settings.Default.MasseeigenschaftZuletztAN = cbCalculateMass.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Only the radio that becomes checked writes the priority; the one being unchecked does
        /// nothing.
        /// </summary>
        private void RbKomponentenpriorität_CheckedChanged(object sender, EventArgs e)
        {
            if (selectionByCode) { return; }

            if (rbKomponentenpriorität.Checked)
            {
                Logger.WriteLine("*** SelectionPriority changed to kComponentSelectionPriority ***");
                invApp.ActiveDocument.SelectionPriority = SelectionPriorityEnum.kComponentSelectionPriority;
            }
        }
        /// <summary>
        /// Same as the component priority radio, for part priority.
        /// </summary>
        private void RbBauteilpriorität_CheckedChanged(object sender, EventArgs e)
        {
            if (selectionByCode) { return; }

            if (rbBauteilpriorität.Checked)
            {
                Logger.WriteLine("*** SelectionPriority changed to kPartSelectionPriority ***");
                invApp.ActiveDocument.SelectionPriority = SelectionPriorityEnum.kPartSelectionPriority;
            }
        }
        /// <summary>
        /// A settings flag chooses the IT2025_STUCKLISTE command or Inventor's own BOM command.
        /// </summary>
        private void btnBOM_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.CalsaTorStuecklVerwenden)
            {
                invApp.CommandManager.ControlDefinitions["IT2025_STUCKLISTE"].Execute();
            }
            else
            {
                invApp.CommandManager.ControlDefinitions["AssemblyBillOfMaterialsCmd"].Execute();
            }
        }

        /// <summary>
        /// Öffnet den Dialog zum Import/Export der Konfiguration.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIPropsAuswählen_Click(object sender, EventArgs e)
        {
            // Modal; only OK reloads the configuration list and activates a configuration.
            using (var frm = new frmIPropsAuswählen(invApp, Version))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    tlpProps.Enabled = true;
                    // The configuration handler is attached by now, so a changed selection imports
                    // and rebuilds.
                    Configuration.ImportConfigToComboBox(coboiPropKonfig);
                    Configuration.ActivateConfig();
                }
            }

        }

        private void btnSync_Click(object sender, EventArgs e)
        {
            // Sync only for drawings; other documents ignore the click.
            if (invApp.ActiveDocument is DrawingDocument drawDoc)
            {
                // Without views on the active sheet there is no model to sync with.
                if (drawDoc.ActiveSheet.DrawingViews.Count == 0)
                {
                    MessageBoxAdv.Show(this, TR.T("Keine Ansicht vorhanden!", 14), this.Text
                                                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Modal sync; the grid is rebuilt once the form is closed.
                    frmIPropSync frm = new frmIPropSync(invApp, true, null);
                    frm.ShowDialog(); // warte, bis das Fenster geschlossen ist

                    UpdateGrid("btnSync Clicked");

                    // The auto-sync choice made in the form is saved; InvAppEvents_OnSaveDocument
                    // reads it before drawings are saved.
                    Properties.Settings.Default.AutoSync = frm.AutoSyncSelected;
                    Properties.Settings.Default.Save();
                    frm.Dispose();
                }
            }
        }

        /// <summary>
        /// Öffnet den Suchen-Dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuchen_Click(object sender, EventArgs e)
        {
            // Needs a chosen configuration; unlocked design view representations are offered only
            // when the active document is edited at top level.
            var configName = coboiPropKonfig.SelectedItem as string;
            if (configName != null)
            {
                List<string> designViewRepresentationList = new List<string>();
                // In-place edit: the representation list stays empty.
                if (invApp.ActiveEditDocument == invApp.ActiveDocument)
                {
                    // Bei einer Baugruppe die nicht gesperrten Ansichtsdarstellungen sammeln.
                    if (invApp.ActiveDocument is AssemblyDocument assyDoc)
                    {
                        foreach (DesignViewRepresentation designViewRepr in assyDoc.ComponentDefinition.RepresentationsManager.DesignViewRepresentations)
                        {
                            if (!designViewRepr.Locked)
                            {
                                designViewRepresentationList.Add(designViewRepr.Name);
                            }
                        }
                    }
                }

                // Modeless; FrmSuchen_FormClosing takes the results when it closes.
                var frm = new frmSuchen(invApp, configName);
                frm.FormClosing += new FormClosingEventHandler(FrmSuchen_FormClosing);
                // The last selection set goes back into the dialog.
                frm.LetzterAuswahlsatz = _letzterAuswahlsatz;
                frm.VorhandeneDarstellungen = designViewRepresentationList.ToArray();
                // The owner is looked up from Inventor's main window handle.
                frm.Show(Control.FromHandle((IntPtr)invApp.MainFrameHWND));
            }
        }

        /// <summary>
        /// Keeps the dialog's selection set and, when it asks for one, creates or reuses a design
        /// view representation from the current selection, then disposes the dialog.
        /// </summary>
        private void FrmSuchen_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender is frmSuchen frm)
            {
                // Speichern des letzten Auswahlsatzes
                _letzterAuswahlsatz = frm.LetzterAuswahlsatz;

                // No selection set: Inventor's selection is cleared.
                if (_letzterAuswahlsatz == null)
                    invApp.ActiveDocument.SelectSet.Clear();
                                
                // Ansichtsdarstellung aus dem Auswahlsatz erstellen
                if (!string.IsNullOrEmpty(frm.DarstellungAuswahlsatzErstellen))
                {
                    // Only for a top-level assembly with something selected.
                    if (invApp.ActiveEditDocument == invApp.ActiveDocument)
                    {
                        if (invApp.ActiveDocument is AssemblyDocument asmDoc)
                        {
                            if (asmDoc.SelectSet.Count > 0)
                            {
                                // Auswahl merken.
                                ObjectCollection currSel = invApp.TransientObjects.CreateObjectCollection();
                                asmDoc.SelectSet.CopySelectedOccurrencesTo(currSel);

                                // Vorhandene Ansichtsdarstellung suchen
                                RepresentationsManager repsMgr = asmDoc.ComponentDefinition.RepresentationsManager;
                                DesignViewRepresentation designViewRepr = null;
                                // An existing representation with the requested name is reused.
                                foreach (DesignViewRepresentation vorhandeneDarstellung in repsMgr.DesignViewRepresentations)
                                {
                                    if (vorhandeneDarstellung.Name == frm.DarstellungAuswahlsatzErstellen)
                                    {
                                        designViewRepr = vorhandeneDarstellung;
                                        break;
                                    }
                                }

                                // Falls noch nicht vorhanden, neu erstellen
                                if (designViewRepr == null)
                                {
                                    try
                                    {
                                        // A failed creation shows a message and ends the handler.
                                        designViewRepr = repsMgr.DesignViewRepresentations.Add(frm.DarstellungAuswahlsatzErstellen, false);
                                    }
                                    catch
                                    {
                                        MessageBoxAdv.Show(this, "Konnte Ansichtsdarstellung " + frm.DarstellungAuswahlsatzErstellen + " nicht erstellen!", this.Text
                                                           , MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }

                                if (designViewRepr != null)
                                {
                                    // Either only the selection stays visible or only the
                                    // selection is hidden.
                                    if (frm.AuswahlsatzSindSichtbare)
                                    {
                                        // Alle Teile ausblenden..
                                        designViewRepr.HideAll();

                                        // Nur die ausgewählten Bauteile sichtbar machen.
                                        foreach (var obj in currSel)
                                        {
                                            if (obj is ComponentOccurrence pcurrOcc)
                                            {
                                                pcurrOcc.Visible = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Everything shown, the selection hidden.
                                        designViewRepr.ShowAll();

                                        // Nur die ausgewählten Bauteile ausblenden
                                        foreach (var obj in currSel)
                                        {
                                            if (obj is ComponentOccurrence pcurrOcc)
                                            {
                                                pcurrOcc.Visible = false;
                                            }
                                        }
                                    }
                                }
                                // Auswahl wiederherstellen
                                asmDoc.SelectSet.SelectMultiple(currSel);
                                
                            }
                        }
                    }
                }

                // Disposed after its results were read.
                frm.Dispose();
            }
        }
        /// <summary>
        /// Zeilen-Hervorhebung bei MouseEnter eines Labels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseRowEnter(object sender, EventArgs e)
        {
            // Label hover starts the row highlight.
            if (sender is Control c)
            {
                HighlightRow(c);
            }
        }
        /// <summary>
        /// Hover from an input control uses the same highlight.
        /// </summary>
        private void MyOnMouseEnter(object control)
        {
            if (control is Control c)
            {
                HighlightRow(c);
            }
        }
        private void MouseRowLeave(object sender, EventArgs e)
        {
            if (sender is Control c)
            {
                ClearHighlightRow(c);
            }
        }
        private void MyOnMouseLeave(object control)
        {
            if (control is Control c)
            {
                ClearHighlightRow(c);
            }
        }
        /// <summary>
        /// The colour of the label before the highlight is kept in one field. ClearHighlightRow
        /// puts it back, so Enter and Leave are expected in pairs.
        /// </summary>
        private void HighlightRow(Control c)
        {
            if (c is null)
                return;

            Tuple<Control, Control> controlPair
                        = controlPairs.FirstOrDefault(pair => pair.Item1 == c || pair.Item2 == c);

            if (controlPair != null)
            {
                // The label's colour is stored for ClearHighlightRow.
                backupColor = controlPair.Item1.BackColor;
                // Each channel is darkened by 7 and the padding moved left. Example: (240, 240,
                // 240) becomes (233, 233, 233).
                controlPair.Item1.BackColor = System.Drawing.Color.FromArgb(255, backupColor.R - 7, backupColor.G - 7, backupColor.B - 7);
                controlPair.Item1.Padding = new Padding(INDENT, 3, 0, 0);
            }
        }


        /// <summary>
        /// Restores the stored colour and the normal padding.
        /// </summary>
        private void ClearHighlightRow(Control c)
        {
            if (c is null)
                return;

            Tuple<Control, Control> controlPair
                = controlPairs.FirstOrDefault(pair => pair.Item1 == c || pair.Item2 == c);

            if (controlPair != null)
            {
                controlPair.Item1.BackColor = backupColor;
                controlPair.Item1.Padding = new Padding(0, 3, INDENT, 0);
            }
        }



        private void btnPinsel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The selection and Inventor events are detached and the timers stopped first, so that no new update is
        /// queued while the form closes. The short sleep gives callbacks that are already running
        /// time to see _isClosing.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first, so callbacks already queued stop when they check it.
            _isClosing = true;

            // SelectSetWatcher abmelden
            SelectSetWatcher.OnSelectionChanged -= new SelectSetWatcher.MySelectSetChangedEventHandler(SelectSetWatcher_OnSelectionChanged);

            // Inventor-Ereignisse abmelden (in Form1_Shown angemeldet)
            if (userInputEvents != null)
            {
                // userInputEvents is assigned last in Form1_Shown, so a non-null value means every
                // subscription was made.
                invAppEvents.OnApplicationOptionChange -= InvAppEvents_OnApplicationOptionChange;
                invAppEvents.OnSaveDocument -= InvAppEvents_OnSaveDocument;
                assemblyEvents.OnOccurrenceChange -= AssemblyEvents_OnOccurrenceChange;
                transactionEvents.OnUndo -= TransactionEvents_OnUndo;
                transactionEvents.OnRedo -= TransactionEvents_OnRedo;
                userInputEvents.OnTerminateCommand -= UserInputEvents_OnTerminateCommand;
            }

            // Watchdog stopped, detached and disposed.
            _watchdogTimer?.Stop();
            
            if (_watchdogTimer != null)
                _watchdogTimer.Tick -= WatchdogTick;

            _watchdogTimer?.Dispose();
            _watchdogTimer = null;
            

            // Disposes the debounce timer under the lock, so no new timer can be created between
            // the check and the disposal.
            CancelPendingUpdate();
            
            // Warten bis pending Delegates abgeschlossen sind
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Pending event names stay in the set; without a timer nothing processes them.
        /// </summary>
        private void CancelPendingUpdate()
        {
            lock (_debounceLock)
            {
                _updateDebounceTimer?.Dispose();
                _updateDebounceTimer = null;
            }
        }
        /// <summary>
        /// Counts controls that have a window handle, starting from the form's children; the form
        /// itself is not counted.
        /// </summary>
        private int GetHandleCount()
        {
            int count = 0;
            foreach (Control ctrl in Controls)
            {
                count += CountControlsRecursive(ctrl);
            }
            return count;
        }

        /// <summary>
        /// A control counts once when its handle exists, plus all its descendants.
        /// </summary>
        private int CountControlsRecursive(Control ctrl)
        {
            int count = ctrl.IsHandleCreated ? 1 : 0;
            foreach (Control child in ctrl.Controls)
            {
                count += CountControlsRecursive(child);
            }
            return count;
        }

        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
        }


        #region testButtons
        // Diagnosehaken für den Watchdog: simulieren das Hängenbleiben
        // eines Schutzflags.
        private void btnTest1_Click(object sender, EventArgs e)
        {
            // Sets selectionByCode; the watchdog warns and locks after 30 s and resets it after 60
            // s.
            selectionByCode = true;
            Logger.WriteLine("TESTHOOK: selectionByCode = true gesetzt");
        }

        private void btnTest2_Click(object sender, EventArgs e)
        {
            // Sets updateByCode; outside a running pass the watchdog warns after 30 s and resets
            // at 60 s.
            updateByCode = true;
            Logger.WriteLine("TESTHOOK: updateByCode = true gesetzt");
        }

        /// <summary>
        /// The watchdog warns after 60 s and resets after 120 s, clearing the save list as well.
        /// </summary>
        private void btnTest3_Click(object sender, EventArgs e)
        {
            // Setzt eine hängende SaveAll-Sperre
            SelectSetWatcher.SetSuppressUpdate(
                SelectSetWatcher.SuppressReason.SaveAll, true, "TESTHOOK");
        }

        #endregion //test


        /// <summary>
        /// components holds the tooltip and the screenshot overlay, which are disposed with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls: tlpMain with seven rows, tlpProps with the header labels in row 0
        /// and three columns (8 px, auto, fill). It wires the handlers, including the configuration
        /// handler that the constructors detach again.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHeaderName = new System.Windows.Forms.Label();
            this.lblHeaderWert = new System.Windows.Forms.Label();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.coboFileList = new System.Windows.Forms.ComboBox();
            this.btnShowModelStatesTable = new Syncfusion.WinForms.Controls.SfButton();
            this.btnIPropsAuswählen = new Syncfusion.WinForms.Controls.SfButton();
            this.cbModelStateEditScope = new System.Windows.Forms.CheckBox();
            this.coboActiveModelState = new System.Windows.Forms.ComboBox();
            this.flpIAM = new System.Windows.Forms.FlowLayoutPanel();
            this.rbKomponentenpriorität = new System.Windows.Forms.RadioButton();
            this.rbBauteilpriorität = new System.Windows.Forms.RadioButton();
            this.btnPinsel = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSuchen = new Syncfusion.WinForms.Controls.SfButton();
            this.btnBOM = new Syncfusion.WinForms.Controls.SfButton();
            this.cbCalculateMass = new System.Windows.Forms.CheckBox();
            this.flpIDWDWG = new System.Windows.Forms.FlowLayoutPanel();
            this.rbIPropsFromBaseView = new System.Windows.Forms.RadioButton();
            this.btnSync = new Syncfusion.WinForms.Controls.SfButton();
            this.rbIPropsFromDrawing = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tlpProps = new System.Windows.Forms.TableLayoutPanel();
            this.coboiPropKonfig = new System.Windows.Forms.ComboBox();
            this.btnUpdate = new Syncfusion.WinForms.Controls.SfButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panelTestButtons = new System.Windows.Forms.Panel();
            this.btnTest3 = new System.Windows.Forms.Button();
            this.btnTest2 = new System.Windows.Forms.Button();
            this.btnTest1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbIgnorekAfter = new System.Windows.Forms.CheckBox();
            this.tlpMain.SuspendLayout();
            this.flpIAM.SuspendLayout();
            this.flpIDWDWG.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlpProps.SuspendLayout();
            this.panelTestButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeaderName
            // 
            this.lblHeaderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderName.AutoSize = true;
            this.lblHeaderName.BackColor = System.Drawing.SystemColors.Control;
            this.lblHeaderName.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblHeaderName.Location = new System.Drawing.Point(9, 3);
            this.lblHeaderName.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this.lblHeaderName.Name = "lblHeaderName";
            this.lblHeaderName.Padding = new System.Windows.Forms.Padding(3);
            this.lblHeaderName.Size = new System.Drawing.Size(42, 19);
            this.lblHeaderName.TabIndex = 0;
            this.lblHeaderName.Text = "Name";
            // 
            // lblHeaderWert
            // 
            this.lblHeaderWert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderWert.AutoSize = true;
            this.lblHeaderWert.BackColor = System.Drawing.SystemColors.Control;
            this.lblHeaderWert.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblHeaderWert.Location = new System.Drawing.Point(53, 3);
            this.lblHeaderWert.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this.lblHeaderWert.Name = "lblHeaderWert";
            this.lblHeaderWert.Padding = new System.Windows.Forms.Padding(3);
            this.lblHeaderWert.Size = new System.Drawing.Size(330, 19);
            this.lblHeaderWert.TabIndex = 0;
            this.lblHeaderWert.Text = "Wert";
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = System.Drawing.SystemColors.Window;
            this.tlpMain.ColumnCount = 4;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.coboFileList, 0, 0);
            this.tlpMain.Controls.Add(this.btnShowModelStatesTable, 3, 2);
            this.tlpMain.Controls.Add(this.btnIPropsAuswählen, 3, 6);
            this.tlpMain.Controls.Add(this.cbModelStateEditScope, 2, 2);
            this.tlpMain.Controls.Add(this.coboActiveModelState, 0, 2);
            this.tlpMain.Controls.Add(this.flpIAM, 0, 6);
            this.tlpMain.Controls.Add(this.flpIDWDWG, 0, 4);
            this.tlpMain.Controls.Add(this.panel1, 0, 3);
            this.tlpMain.Controls.Add(this.coboiPropKonfig, 0, 5);
            this.tlpMain.Controls.Add(this.btnUpdate, 2, 6);
            this.tlpMain.Controls.Add(this.lblStatus, 0, 1);
            this.tlpMain.Controls.Add(this.panelTestButtons, 1, 6);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 7;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(384, 461);
            this.tlpMain.TabIndex = 1;
            // 
            // coboFileList
            // 
            this.coboFileList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpMain.SetColumnSpan(this.coboFileList, 4);
            this.coboFileList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coboFileList.FormattingEnabled = true;
            this.coboFileList.Location = new System.Drawing.Point(6, 0);
            this.coboFileList.Margin = new System.Windows.Forms.Padding(6, 0, 0, 6);
            this.coboFileList.Name = "coboFileList";
            this.coboFileList.Size = new System.Drawing.Size(378, 23);
            this.coboFileList.TabIndex = 1;
            this.coboFileList.SelectedIndexChanged += new System.EventHandler(this.CoboFileList_SelectedIndexChanged);
            // 
            // btnShowModelStatesTable
            // 
            this.btnShowModelStatesTable.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowModelStatesTable.Location = new System.Drawing.Point(356, 48);
            this.btnShowModelStatesTable.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowModelStatesTable.Name = "btnShowModelStatesTable";
            this.btnShowModelStatesTable.Padding = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.btnShowModelStatesTable.Size = new System.Drawing.Size(24, 24);
            this.btnShowModelStatesTable.Style.Image = global::IPropertyGrid.Properties.Resources.SpreadSheet;
            this.btnShowModelStatesTable.TabIndex = 2;
            this.btnShowModelStatesTable.UseVisualStyleBackColor = true;
            this.btnShowModelStatesTable.Click += new System.EventHandler(this.BtnShowModelStatesTable_Click);
            // 
            // btnIPropsAuswählen
            // 
            this.btnIPropsAuswählen.BackColor = System.Drawing.SystemColors.Window;
            this.btnIPropsAuswählen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnIPropsAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIPropsAuswählen.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnIPropsAuswählen.ImageSize = new System.Drawing.Size(16, 16);
            this.btnIPropsAuswählen.Location = new System.Drawing.Point(356, 388);
            this.btnIPropsAuswählen.Margin = new System.Windows.Forms.Padding(0);
            this.btnIPropsAuswählen.Name = "btnIPropsAuswählen";
            this.btnIPropsAuswählen.Size = new System.Drawing.Size(28, 28);
            this.btnIPropsAuswählen.Style.BackColor = System.Drawing.SystemColors.Window;
            this.btnIPropsAuswählen.Style.Image = global::IPropertyGrid.Properties.Resources.cfg_imp_export_16x16;
            this.btnIPropsAuswählen.TabIndex = 6;
            this.btnIPropsAuswählen.UseVisualStyleBackColor = true;
            this.btnIPropsAuswählen.Click += new System.EventHandler(this.btnIPropsAuswählen_Click);
            // 
            // cbModelStateEditScope
            // 
            this.cbModelStateEditScope.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbModelStateEditScope.BackColor = System.Drawing.Color.Transparent;
            this.cbModelStateEditScope.Image = global::IPropertyGrid.Properties.Resources.ModelStateEditScope;
            this.cbModelStateEditScope.Location = new System.Drawing.Point(328, 48);
            this.cbModelStateEditScope.Margin = new System.Windows.Forms.Padding(0);
            this.cbModelStateEditScope.Name = "cbModelStateEditScope";
            this.cbModelStateEditScope.Size = new System.Drawing.Size(24, 24);
            this.cbModelStateEditScope.TabIndex = 3;
            this.cbModelStateEditScope.UseVisualStyleBackColor = true;
            this.cbModelStateEditScope.CheckedChanged += new System.EventHandler(this.CbModelStateEditScope_CheckedChanged);
            // 
            // coboActiveModelState
            // 
            this.coboActiveModelState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpMain.SetColumnSpan(this.coboActiveModelState, 2);
            this.coboActiveModelState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coboActiveModelState.FormattingEnabled = true;
            this.coboActiveModelState.Location = new System.Drawing.Point(6, 48);
            this.coboActiveModelState.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.coboActiveModelState.Name = "coboActiveModelState";
            this.coboActiveModelState.Size = new System.Drawing.Size(322, 23);
            this.coboActiveModelState.TabIndex = 1;
            this.coboActiveModelState.SelectedIndexChanged += new System.EventHandler(this.CoboActiveModelState_SelectedIndexChanged);
            // 
            // flpIAM
            // 
            this.flpIAM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpIAM.AutoSize = true;
            this.flpIAM.Controls.Add(this.rbKomponentenpriorität);
            this.flpIAM.Controls.Add(this.rbBauteilpriorität);
            this.flpIAM.Controls.Add(this.btnPinsel);
            this.flpIAM.Controls.Add(this.btnSuchen);
            this.flpIAM.Controls.Add(this.btnBOM);
            this.flpIAM.Controls.Add(this.cbCalculateMass);
            this.flpIAM.Location = new System.Drawing.Point(0, 388);
            this.flpIAM.Margin = new System.Windows.Forms.Padding(0);
            this.flpIAM.Name = "flpIAM";
            this.flpIAM.Size = new System.Drawing.Size(195, 28);
            this.flpIAM.TabIndex = 7;
            this.flpIAM.WrapContents = false;
            // 
            // rbKomponentenpriorität
            // 
            this.rbKomponentenpriorität.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbKomponentenpriorität.Checked = true;
            this.rbKomponentenpriorität.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.rbKomponentenpriorität.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbKomponentenpriorität.Image = global::IPropertyGrid.Properties.Resources.iProperty_1;
            this.rbKomponentenpriorität.Location = new System.Drawing.Point(0, 0);
            this.rbKomponentenpriorität.Margin = new System.Windows.Forms.Padding(0);
            this.rbKomponentenpriorität.Name = "rbKomponentenpriorität";
            this.rbKomponentenpriorität.Size = new System.Drawing.Size(28, 28);
            this.rbKomponentenpriorität.TabIndex = 5;
            this.rbKomponentenpriorität.TabStop = true;
            this.rbKomponentenpriorität.UseVisualStyleBackColor = true;
            this.rbKomponentenpriorität.CheckedChanged += new System.EventHandler(this.RbKomponentenpriorität_CheckedChanged);
            // 
            // rbBauteilpriorität
            // 
            this.rbBauteilpriorität.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbBauteilpriorität.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.rbBauteilpriorität.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbBauteilpriorität.Image = global::IPropertyGrid.Properties.Resources.keys;
            this.rbBauteilpriorität.Location = new System.Drawing.Point(28, 0);
            this.rbBauteilpriorität.Margin = new System.Windows.Forms.Padding(0);
            this.rbBauteilpriorität.Name = "rbBauteilpriorität";
            this.rbBauteilpriorität.Size = new System.Drawing.Size(28, 28);
            this.rbBauteilpriorität.TabIndex = 8;
            this.rbBauteilpriorität.UseVisualStyleBackColor = true;
            this.rbBauteilpriorität.CheckedChanged += new System.EventHandler(this.RbBauteilpriorität_CheckedChanged);
            // 
            // btnPinsel
            // 
            this.btnPinsel.Enabled = false;
            this.btnPinsel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnPinsel.ImageSize = new System.Drawing.Size(16, 16);
            this.btnPinsel.Location = new System.Drawing.Point(68, 0);
            this.btnPinsel.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btnPinsel.Name = "btnPinsel";
            this.btnPinsel.Size = new System.Drawing.Size(28, 28);
            this.btnPinsel.Style.Image = global::IPropertyGrid.Properties.Resources.paintbrush_transparent;
            this.btnPinsel.TabIndex = 10;
            this.btnPinsel.UseVisualStyleBackColor = true;
            this.btnPinsel.Visible = false;
            this.btnPinsel.Click += new System.EventHandler(this.btnPinsel_Click);
            // 
            // btnSuchen
            // 
            this.btnSuchen.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnSuchen.ImageSize = new System.Drawing.Size(16, 16);
            this.btnSuchen.Location = new System.Drawing.Point(99, 0);
            this.btnSuchen.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnSuchen.Name = "btnSuchen";
            this.btnSuchen.Size = new System.Drawing.Size(28, 28);
            this.btnSuchen.Style.Image = global::IPropertyGrid.Properties.Resources.search_icon_for_black;
            this.btnSuchen.TabIndex = 10;
            this.btnSuchen.UseVisualStyleBackColor = true;
            this.btnSuchen.Click += new System.EventHandler(this.btnSuchen_Click);
            // 
            // btnBOM
            // 
            this.btnBOM.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnBOM.ImageSize = new System.Drawing.Size(16, 16);
            this.btnBOM.Location = new System.Drawing.Point(133, 0);
            this.btnBOM.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnBOM.Name = "btnBOM";
            this.btnBOM.Size = new System.Drawing.Size(28, 28);
            this.btnBOM.Style.Image = global::IPropertyGrid.Properties.Resources.bom_icon_transparent;
            this.btnBOM.TabIndex = 10;
            this.btnBOM.UseVisualStyleBackColor = true;
            this.btnBOM.Click += new System.EventHandler(this.btnBOM_Click);
            // 
            // cbCalculateMass
            // 
            this.cbCalculateMass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCalculateMass.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbCalculateMass.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cbCalculateMass.Image = global::IPropertyGrid.Properties.Resources.MasseSummierung;
            this.cbCalculateMass.Location = new System.Drawing.Point(164, 0);
            this.cbCalculateMass.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.cbCalculateMass.Name = "cbCalculateMass";
            this.cbCalculateMass.Size = new System.Drawing.Size(28, 28);
            this.cbCalculateMass.TabIndex = 10;
            this.cbCalculateMass.UseVisualStyleBackColor = true;
            this.cbCalculateMass.CheckedChanged += new System.EventHandler(this.CbCalculateMass_CheckedChanged);
            // 
            // flpIDWDWG
            // 
            this.flpIDWDWG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpIDWDWG.AutoSize = true;
            this.flpIDWDWG.BackColor = System.Drawing.Color.DarkSlateGray;
            this.flpIDWDWG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tlpMain.SetColumnSpan(this.flpIDWDWG, 4);
            this.flpIDWDWG.Controls.Add(this.rbIPropsFromBaseView);
            this.flpIDWDWG.Controls.Add(this.btnSync);
            this.flpIDWDWG.Controls.Add(this.rbIPropsFromDrawing);
            this.flpIDWDWG.Location = new System.Drawing.Point(0, 327);
            this.flpIDWDWG.Margin = new System.Windows.Forms.Padding(0);
            this.flpIDWDWG.Name = "flpIDWDWG";
            this.flpIDWDWG.Size = new System.Drawing.Size(384, 32);
            this.flpIDWDWG.TabIndex = 8;
            // 
            // rbIPropsFromBaseView
            // 
            this.rbIPropsFromBaseView.AutoSize = true;
            this.rbIPropsFromBaseView.Checked = true;
            this.rbIPropsFromBaseView.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbIPropsFromBaseView.Location = new System.Drawing.Point(3, 5);
            this.rbIPropsFromBaseView.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.rbIPropsFromBaseView.Name = "rbIPropsFromBaseView";
            this.rbIPropsFromBaseView.Size = new System.Drawing.Size(146, 17);
            this.rbIPropsFromBaseView.TabIndex = 4;
            this.rbIPropsFromBaseView.TabStop = true;
            this.rbIPropsFromBaseView.Text = "Modell (der Erstansicht)";
            this.rbIPropsFromBaseView.UseVisualStyleBackColor = true;
            this.rbIPropsFromBaseView.CheckedChanged += new System.EventHandler(this.rbIPropsFromBaseView_CheckedChanged);
            // 
            // btnSync
            // 
            this.btnSync.AutoSize = true;
            this.btnSync.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSync.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.btnSync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSync.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnSync.ImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSync.ImageSize = new System.Drawing.Size(26, 16);
            this.btnSync.Location = new System.Drawing.Point(155, 3);
            this.btnSync.Name = "btnSync";
            this.btnSync.Padding = new System.Windows.Forms.Padding(16, 8, 16, 8);
            this.btnSync.Size = new System.Drawing.Size(40, 24);
            this.btnSync.Style.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.btnSync.Style.Image = global::IPropertyGrid.Properties.Resources.iPropSync;
            this.btnSync.TabIndex = 10;
            this.btnSync.UseVisualStyleBackColor = false;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // rbIPropsFromDrawing
            // 
            this.rbIPropsFromDrawing.AutoSize = true;
            this.rbIPropsFromDrawing.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbIPropsFromDrawing.Location = new System.Drawing.Point(201, 5);
            this.rbIPropsFromDrawing.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.rbIPropsFromDrawing.Name = "rbIPropsFromDrawing";
            this.rbIPropsFromDrawing.Size = new System.Drawing.Size(80, 17);
            this.rbIPropsFromDrawing.TabIndex = 9;
            this.rbIPropsFromDrawing.Text = "Zeichnung";
            this.rbIPropsFromDrawing.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.tlpMain.SetColumnSpan(this.panel1, 4);
            this.panel1.Controls.Add(this.tlpProps);
            this.panel1.Location = new System.Drawing.Point(0, 72);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 255);
            this.panel1.TabIndex = 9;
            this.panel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel1_Scroll);
            // 
            // tlpProps
            // 
            this.tlpProps.AutoSize = true;
            this.tlpProps.BackColor = System.Drawing.SystemColors.Window;
            this.tlpProps.ColumnCount = 3;
            this.tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProps.Controls.Add(this.lblHeaderWert, 2, 0);
            this.tlpProps.Controls.Add(this.lblHeaderName, 1, 0);
            this.tlpProps.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpProps.Location = new System.Drawing.Point(0, 0);
            this.tlpProps.Name = "tlpProps";
            this.tlpProps.RowCount = 2;
            this.tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProps.Size = new System.Drawing.Size(384, 23);
            this.tlpProps.TabIndex = 9;
            // 
            // coboiPropKonfig
            // 
            this.coboiPropKonfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpMain.SetColumnSpan(this.coboiPropKonfig, 4);
            this.coboiPropKonfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coboiPropKonfig.FormattingEnabled = true;
            this.coboiPropKonfig.Items.AddRange(new object[] {
            "Vorgabe"});
            this.coboiPropKonfig.Location = new System.Drawing.Point(0, 362);
            this.coboiPropKonfig.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.coboiPropKonfig.Name = "coboiPropKonfig";
            this.coboiPropKonfig.Size = new System.Drawing.Size(384, 23);
            this.coboiPropKonfig.TabIndex = 11;
            this.coboiPropKonfig.SelectedIndexChanged += new System.EventHandler(this.coboiPropKonfig_SelectedIndexChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpdate.Location = new System.Drawing.Point(328, 388);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(28, 28);
            this.btnUpdate.Style.Image = global::IPropertyGrid.Properties.Resources.refresh1;
            this.btnUpdate.TabIndex = 10;
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            this.btnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.lblStatus, 4);
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI Variable Small", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.lblStatus.Location = new System.Drawing.Point(3, 32);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(378, 16);
            this.lblStatus.TabIndex = 12;
            this.lblStatus.Text = "Status:";
            // 
            // panelTestButtons
            // 
            this.panelTestButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTestButtons.AutoSize = true;
            this.panelTestButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelTestButtons.Controls.Add(this.cbIgnorekAfter);
            this.panelTestButtons.Controls.Add(this.btnTest3);
            this.panelTestButtons.Controls.Add(this.btnTest2);
            this.panelTestButtons.Controls.Add(this.btnTest1);
            this.panelTestButtons.Location = new System.Drawing.Point(198, 391);
            this.panelTestButtons.Name = "panelTestButtons";
            this.panelTestButtons.Size = new System.Drawing.Size(127, 67);
            this.panelTestButtons.TabIndex = 13;
            // 
            // btnTest3
            // 
            this.btnTest3.Location = new System.Drawing.Point(4, 26);
            this.btnTest3.Name = "btnTest3";
            this.btnTest3.Size = new System.Drawing.Size(53, 23);
            this.btnTest3.TabIndex = 0;
            this.btnTest3.Text = "Test 3";
            this.btnTest3.UseVisualStyleBackColor = true;
            this.btnTest3.Click += new System.EventHandler(this.btnTest3_Click);
            // 
            // btnTest2
            // 
            this.btnTest2.Location = new System.Drawing.Point(63, 3);
            this.btnTest2.Name = "btnTest2";
            this.btnTest2.Size = new System.Drawing.Size(53, 23);
            this.btnTest2.TabIndex = 0;
            this.btnTest2.Text = "Test 2";
            this.btnTest2.UseVisualStyleBackColor = true;
            this.btnTest2.Click += new System.EventHandler(this.btnTest2_Click);
            // 
            // btnTest1
            // 
            this.btnTest1.Location = new System.Drawing.Point(4, 3);
            this.btnTest1.Name = "btnTest1";
            this.btnTest1.Size = new System.Drawing.Size(53, 23);
            this.btnTest1.TabIndex = 0;
            this.btnTest1.Text = "Test 1";
            this.btnTest1.UseVisualStyleBackColor = true;
            this.btnTest1.Click += new System.EventHandler(this.btnTest1_Click);
            // 
            // cbIgnorekAfter
            // 
            this.cbIgnorekAfter.AutoSize = true;
            this.cbIgnorekAfter.Location = new System.Drawing.Point(63, 30);
            this.cbIgnorekAfter.Name = "cbIgnore";
            this.cbIgnorekAfter.Size = new System.Drawing.Size(60, 34);
            this.cbIgnorekAfter.TabIndex = 1;
            this.cbIgnorekAfter.Text = "Ignore\r\nkAfter";
            this.cbIgnorekAfter.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(387, 461);
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.ShowIcon = false;
            this.Text = "iProperty Browser 2026";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.flpIAM.ResumeLayout(false);
            this.flpIDWDWG.ResumeLayout(false);
            this.flpIDWDWG.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tlpProps.ResumeLayout(false);
            this.tlpProps.PerformLayout();
            this.panelTestButtons.ResumeLayout(false);
            this.panelTestButtons.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
