// Stand-in for Autodesk Inventor's API: component definitions, occurrences, model states and design view
// representations as plain in-memory classes (no geometry). Not Inventor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor
{
    public class ComponentDefinition
    {
        internal readonly _Document Doc;
        internal ComponentDefinition(_Document doc) { Doc = doc; }
        public object Document => Doc;
        /// <summary>
        /// Here the mass is just the number the definition passes through, and each call builds a
        /// new MassProperties; Inventor's MassProperties computes mass from the model's geometry
        /// and material densities.
        /// </summary>
        public MassProperties MassProperties => new MassProperties(Mass);
        internal virtual double Mass => Doc.Mass;
    }

    public class MassProperties
    {
        internal MassProperties(double mass) { Mass = mass; }
        /// <summary>kg</summary>
        public double Mass { get; }
    }

    public class PartComponentDefinition : ComponentDefinition
    {
        internal PartComponentDefinition(PartDocument doc) : base(doc) { }
        public ModelStates ModelStates => Doc.States;
    }

    public class AssemblyComponentDefinition : ComponentDefinition
    {
        internal AssemblyComponentDefinition(_AssemblyDocument doc) : base(doc)
        {
            Occurrences = new ComponentOccurrences(doc);
            RepresentationsManager = new RepresentationsManager(this);
        }
        public ComponentOccurrences Occurrences { get; }
        /// <summary>Der Stand-in kennt kein Bearbeiten am Ort: immer null.</summary>
        public ComponentOccurrence ActiveOccurrence => null;
        public ModelStates ModelStates => Doc.States;
        public RepresentationsManager RepresentationsManager { get; }
    }

    /// <summary>Virtuelle Komponente (ohne Datei); Document ist die Baugruppe, die sie enthält.</summary>
    public class VirtualComponentDefinition : ComponentDefinition
    {
        internal VirtualComponentDefinition(_Document assembly, string name) : base(assembly)
        {
            DisplayName = name;
            PropertySets = PropertySets.ForDocument(assembly, name, DateTime.Now);
        }
        public string DisplayName { get; }
        public PropertySets PropertySets { get; }
        internal override double Mass => 0;
    }

    public class WeldsComponentDefinition : ComponentDefinition
    {
        internal WeldsComponentDefinition(_Document doc) : base(doc) { }
    }

    public class DimensionConstraint
    {
        internal DimensionConstraint() { }
    }

    public class ComponentOccurrences : ComList<ComponentOccurrence>
    {
        private readonly _AssemblyDocument assembly;
        internal ComponentOccurrences(_AssemblyDocument assembly) { this.assembly = assembly; }

        /// <summary>Alle Teile-Exemplare; die aus Unterbaugruppen als ComponentOccurrenceProxy.</summary>
        public ComponentOccurrencesEnumerator AllLeafOccurrences => new ComponentOccurrencesEnumerator(Leaves(this, null));

        private static IEnumerable<ComponentOccurrence> Leaves(IEnumerable<ComponentOccurrence> occurrences, ComponentOccurrence parent) =>
            occurrences.SelectMany(o =>
            {
                var inContext = parent == null ? o : new ComponentOccurrenceProxy(o, parent);
                return o.Definition is AssemblyComponentDefinition sub ? Leaves(sub.Occurrences, inContext) : new[] { inContext };
            });

        /// <summary>Neues Exemplar des Dokuments (Pfad relativ zur Baugruppe), benannt wie in Inventor ("Welle:2"); ohne Dateiendung eine virtuelle Komponente.</summary>
        internal ComponentOccurrence Add(string reference)
        {
            // Unlike Inventor's public ComponentOccurrences.Add, which takes a full file name and
            // a placement matrix, this internal Add takes a path relative to the assembly and
            // places nothing in space; a reference without an extension becomes a virtual
            // component, which Inventor creates through AddVirtual instead.
            var relative = reference.Replace('\\', Path.DirectorySeparatorChar);
            ComponentDefinition definition;
            if (Path.GetExtension(relative) == "")
                definition = new VirtualComponentDefinition(assembly, relative);
            else
            {
                var doc = assembly.App.Documents.Open(Path.Combine(Path.GetDirectoryName(assembly.FullFileName), relative), false);
                definition = doc.Definition ?? throw new InvalidDataException("Kein Bauteil und keine Baugruppe: " + reference);
            }
            var baseName = Path.GetFileNameWithoutExtension(relative);
            var number = Items.Count(o => o.Name.StartsWith(baseName + ":")) + 1;
            var occurrence = new ComponentOccurrence(assembly, definition, baseName + ":" + number, reference);
            Items.Add(occurrence);
            return occurrence;
        }
    }

    public class ComponentOccurrencesEnumerator : ComList<ComponentOccurrence>
    {
        internal ComponentOccurrencesEnumerator(IEnumerable<ComponentOccurrence> items) : base(items) { }
    }

    /// <summary>Ein Exemplar. Ein Proxy teilt den Zustand mit seinem Exemplar in der Unterbaugruppe (Native).</summary>
    public class ComponentOccurrence
    {
        internal readonly ComponentOccurrence Native;
        internal readonly _AssemblyDocument Assembly;
        internal readonly string Reference;
        internal string ActiveState, AppearanceName;
        internal bool IsSuppressed;
        private readonly string name;
        private readonly ComponentDefinition definition;
        private readonly PropertySets properties;

        internal ComponentOccurrence(_AssemblyDocument assembly, ComponentDefinition definition, string name, string reference)
        {
            Native = this;
            Assembly = assembly;
            this.definition = definition;
            this.name = name;
            Reference = reference;
            ActiveState = definition.Doc.States != null && !(definition is VirtualComponentDefinition) ? definition.Doc.ModelStateName : "";
            properties = new PropertySets(new[] { new PropertySet(assembly, "Instance Properties", "Instance Properties", "Instance Properties", false) });
            ContextDefinition = assembly.ComponentDefinition;
        }

        internal ComponentOccurrence(ComponentOccurrence native, ComponentOccurrence parent)
        {
            Native = native.Native;
            ParentOccurrence = parent;
            ContextDefinition = parent.ContextDefinition;
        }

        public string Name => Native.name;
        public ComponentDefinition Definition => Native.definition;
        public DocumentTypeEnum DefinitionDocumentType => Definition is VirtualComponentDefinition
            ? DocumentTypeEnum.kUnknownDocumentObject : Definition.Doc.DocumentType;
        public bool Suppressed => Native.IsSuppressed;
        public ComponentOccurrence ParentOccurrence { get; }
        public AssemblyComponentDefinition ContextDefinition { get; }
        /// <summary>Ein Satz "Instance Properties".</summary>
        public PropertySets OccurrencePropertySets => Native.properties;
        public MassProperties MassProperties => Definition.MassProperties;

        public void Suppress() => SetSuppressed(true);
        public void Unsuppress() => SetSuppressed(false);

        /// <summary>OnOccurrenceChange kBefore / kAfter mit dem Kontext {"Suppressed": bool}.</summary>
        private void SetSuppressed(bool suppressed)
        {
            if (Suppressed == suppressed) return;
            var events = Native.Assembly.App.AssemblyEvents;
            events.OccurrenceChange(Native.Assembly, this, EventTimingEnum.kBefore, "Suppressed", suppressed);
            Native.IsSuppressed = suppressed;
            Native.Assembly.Dirty = true;
            events.OccurrenceChange(Native.Assembly, this, EventTimingEnum.kAfter, "Suppressed", suppressed);
        }

        /// <summary>Sichtbarkeit in der aktiven Ansichtsdarstellung der Baugruppe.</summary>
        public bool Visible
        {
            get => !ActiveRepresentation.Hidden.Contains(Native);
            set
            {
                if (value) ActiveRepresentation.Hidden.Remove(Native); else ActiveRepresentation.Hidden.Add(Native);
                Native.Assembly.App.OnDisplayChanged();
            }
        }

        private DesignViewRepresentation ActiveRepresentation =>
            Native.Assembly.ComponentDefinition.RepresentationsManager.ActiveDesignViewRepresentation;

        public string ActiveModelState
        {
            get => Native.ActiveState;
            set
            {
                if (Definition.Doc.States == null || !Definition.Doc.States.Items.Any(s => s.Name == value))
                    throw new ArgumentException("Modellzustand nicht vorhanden: " + value);
                Native.ActiveState = value;
                Native.Assembly.Dirty = true;
            }
        }

        /// <summary>Die Darstellung: die Überschreibung des Exemplars, sonst die seines Dokuments.</summary>
        public Asset Appearance
        {
            get => Native.AppearanceName != null ? Native.Assembly.App.FindAsset(false, Native.AppearanceName) : Definition.Doc.CurrentAppearance;
            set => Native.Assembly.App.StyleEvents.ActivateStyle(Native.Assembly, value, () =>
            {
                Native.AppearanceName = value.DisplayName;
                Native.Assembly.Dirty = true;
            });
        }

        /// <summary>kOverrideAppearance, wenn das Exemplar eine eigene Darstellung hat; kPartAppearance entfernt sie.</summary>
        public AppearanceSourceTypeEnum AppearanceSourceType
        {
            get => Native.AppearanceName != null ? AppearanceSourceTypeEnum.kOverrideAppearance : AppearanceSourceTypeEnum.kPartAppearance;
            set
            {
                if (value == AppearanceSourceTypeEnum.kOverrideAppearance || Native.AppearanceName == null) return;
                Native.AppearanceName = null;
                Native.Assembly.Dirty = true;
            }
        }
    }

    public class ComponentOccurrenceProxy : ComponentOccurrence
    {
        internal ComponentOccurrenceProxy(ComponentOccurrence native, ComponentOccurrence parent) : base(native, parent) { }
    }

    public class ModelStates : ComList<ModelState>
    {
        internal const string Primary = "[Primär]";
        internal readonly _Document Doc;
        internal ModelState Active;

        internal ModelStates(_Document doc, IEnumerable<string> names)
        {
            Doc = doc;
            Items.AddRange(names.Select(n => new ModelState(this, n)));
            Active = Items[0];
        }

        public ModelState this[object indexOrName] => ByKey(indexOrName, s => s.Name);
        /// <summary>
        /// This property is only stored; in Inventor, the scope decides whether edits go to the
        /// active model state or to all model states.
        /// </summary>
        public MemberEditScopeEnum MemberEditScope { get; set; } = MemberEditScopeEnum.kEditActiveMember;
        public ModelState ActiveModelState => Active;
    }

    public class ModelState
    {
        private readonly ModelStates owner;
        internal ModelState(ModelStates owner, string name) { this.owner = owner; Name = name; }
        public string Name { get; }

        public void Activate()
        {
            if (owner.Active == this) return;
            owner.Active = this;
            owner.Doc.Dirty = true;
        }
    }

    /// <summary>Ansichtsdarstellungen; zu Beginn "Master" (gesperrt) und "Standard" (aktiv). Sie werden nicht gespeichert.</summary>
    public class RepresentationsManager
    {
        internal readonly AssemblyComponentDefinition Definition;
        internal RepresentationsManager(AssemblyComponentDefinition definition)
        {
            Definition = definition;
            DesignViewRepresentations = new DesignViewRepresentations(this);
            DesignViewRepresentations.Add("Master").Locked = true;
            DesignViewRepresentations.Add("Standard");
        }
        public DesignViewRepresentations DesignViewRepresentations { get; }
        public DesignViewRepresentation ActiveDesignViewRepresentation
        {
            get => active;
            internal set { active = value; Definition.Doc.App.OnDisplayChanged(); }
        }
        private DesignViewRepresentation active;
    }

    public class DesignViewRepresentations : ComList<DesignViewRepresentation>
    {
        private readonly RepresentationsManager manager;
        internal DesignViewRepresentations(RepresentationsManager manager) { this.manager = manager; }

        public DesignViewRepresentation this[object indexOrName] => ByKey(indexOrName, r => r.Name);

        /// <summary>Neue Darstellung mit der Sichtbarkeit der aktiven; sie wird aktiv.</summary>
        public DesignViewRepresentation Add(string name, bool reserved = false)
        {
            if (Items.Any(r => r.Name == name)) throw new ArgumentException("Ansichtsdarstellung schon vorhanden: " + name);
            var representation = new DesignViewRepresentation(manager, name, manager.ActiveDesignViewRepresentation?.Hidden);
            Items.Add(representation);
            representation.Activate();
            return representation;
        }
    }

    public class DesignViewRepresentation
    {
        private readonly RepresentationsManager manager;
        internal readonly HashSet<ComponentOccurrence> Hidden;

        internal DesignViewRepresentation(RepresentationsManager manager, string name, IEnumerable<ComponentOccurrence> hidden)
        {
            this.manager = manager;
            Name = name;
            Hidden = new HashSet<ComponentOccurrence>(hidden ?? Enumerable.Empty<ComponentOccurrence>());
        }

        public string Name { get; }
        public bool Locked { get; set; }
        public void HideAll() { Hidden.UnionWith(manager.Definition.Occurrences); manager.Definition.Doc.App.OnDisplayChanged(); }
        public void ShowAll() { Hidden.Clear(); manager.Definition.Doc.App.OnDisplayChanged(); }
        public void Activate() => manager.ActiveDesignViewRepresentation = this;
    }
}
