// Stand-in for Autodesk Inventor's API: iProperties (property sets and properties) as plain in-memory classes. Not Inventor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Inventor
{
    public class PropertySets : ComList<PropertySet>
    {
        internal const string UserDefined = "Inventor User Defined Properties";

        // Inventors Standardsätze: Name, DisplayName, InternalName, dann die Eigenschaften "Name:PropId" (d = Datum, n = Zahl).
        private static readonly string[][] Standard =
        {
            new[] { "Inventor Summary Information", "Summary Information", "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}",
                "Title:2", "Subject:3", "Author:4", "Keywords:5", "Comments:6", "Last Saved By:8", "Revision Number:9" },
            new[] { "Inventor Document Summary Information", "Document Summary Information", "{D5CDD502-2E9C-101B-9397-08002B2CF9AE}",
                "Category:2", "Manager:14", "Company:15" },
            new[] { "Design Tracking Properties", "Design Tracking Properties", "{32853F0F-3444-11D1-9E93-0060B03C1CA6}",
                "Creation Time:4d", "Part Number:5", "Project:7", "Cost Center:9", "Checked By:10", "Date Checked:11d",
                "Engr Approved By:12", "Engr Date Approved:13d", "User Status:17", "Material:20", "Catalog Web Link:23",
                "Web Link:24", "Description:29", "Vendor:30", "Mfg Approved By:34", "Mfg Date Approved:35d", "Cost:36n",
                "Standard:37", "Estimated Cost:38n", "Design Status:40n", "Designer:41", "Engineer:42", "Authority:43",
                "Manufacturer:48", "Stock Number:55", "Mass:58n" },
        };

        internal PropertySets(IEnumerable<PropertySet> sets) : base(sets) { }

        /// <summary>Satz nach 1-basiertem Index, Name oder DisplayName; wirft, wenn er fehlt.</summary>
        public PropertySet this[object indexOrName] => indexOrName is int i ? Items[i - 1]
            : Items.FirstOrDefault(s => s.Name == (string)indexOrName || s.DisplayName == (string)indexOrName)
              ?? throw new ArgumentException("Eigenschaftensatz nicht vorhanden: " + indexOrName);

        /// <summary>Die Sätze eines Dokuments mit Inventors Vorgaben (leer, Datum 1601-01-01, Zahl 0).</summary>
        internal static PropertySets ForDocument(_Document owner, string partNumber, DateTime created)
        {
            var sets = Standard.Select(t =>
            {
                var set = new PropertySet(owner, t[0], t[1], t[2], true);
                foreach (var entry in t.Skip(3))
                {
                    var name = entry.Substring(0, entry.IndexOf(':'));
                    var type = entry[entry.Length - 1];
                    object value = name == "Part Number" ? partNumber : name == "Creation Time" ? created
                        : name == "Design Status" ? 1.0 : type == 'd' ? new DateTime(1601, 1, 1) : type == 'n' ? 0.0 : (object)"";
                    set.Items.Add(new Property(set, name, int.Parse(entry.Substring(name.Length + 1).TrimEnd('d', 'n')), value));
                }
                return set;
            }).ToList();
            sets.Add(new PropertySet(owner, UserDefined, "User Defined Properties", "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", false));
            return new PropertySets(sets);
        }

        /// <summary>Wert aus der Datei: in die Standard-Eigenschaft dieses Namens, sonst in den letzten (benutzerdefinierten) Satz.</summary>
        internal void Put(string name, string text)
        {
            var p = Items.Where(s => s.IsStandard).SelectMany(s => s.Items).FirstOrDefault(x => x.Name == name);
            if (p != null) p.Raw = Parse(text, p.Default);
            else Items[Items.Count - 1].Put(name, Parse(text, null));
        }

        /// <summary>yyyy-MM-dd → DateTime, Zahl (invariant) → double, True/False → bool, sonst Text; Standard-Eigenschaften behalten ihren Typ.</summary>
        internal static object Parse(string text, object typeOf)
        {
            if (!(typeOf is string) && !(typeOf is double)
                && DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) return date;
            if (!(typeOf is string) && !(typeOf is DateTime)
                && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) return number;
            if (typeOf == null && bool.TryParse(text, out var flag)) return flag;
            return text;
        }

        internal static string Format(object value) =>
            value is DateTime d ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
            : value is double n ? n.ToString("R", CultureInfo.InvariantCulture)
            : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public class PropertySet : ComList<Property>
    {
        internal readonly _Document Owner;
        internal readonly bool IsStandard;

        internal PropertySet(_Document owner, string name, string displayName, string internalName, bool isStandard)
        {
            Owner = owner; Name = name; DisplayName = displayName; InternalName = internalName; IsStandard = isStandard;
        }

        public string Name { get; }
        public string DisplayName { get; }
        public string InternalName { get; }

        /// <summary>Eigenschaft nach 1-basiertem Index oder Name; wirft, wenn sie fehlt.</summary>
        public Property this[object indexOrName] => ByKey(indexOrName, p => p.Name);

        public Indexer<int, Property> ItemByPropId => new Indexer<int, Property>(id =>
            Items.FirstOrDefault(p => p.PropId == id) ?? throw new ArgumentException("Keine Eigenschaft mit PropId " + id));

        /// <summary>Neue Eigenschaft (nur benutzerdefinierte und Exemplar-Eigenschaften).</summary>
        public Property Add(object value, string name)
        {
            // Inventor's PropertySet.Add also takes an optional PropId. This stub has no such
            // argument and lets Put choose the id: 2 in an empty set, otherwise the highest PropId
            // plus 1, so ids 2 and 5 lead to 6.
            if (IsStandard || Items.Any(p => p.Name == name))
                throw new ArgumentException("Eigenschaft kann nicht hinzugefügt werden: " + name);
            var property = Put(name, value);
            Owner.Dirty = true;
            return property;
        }

        internal Property Put(string name, object value)
        {
            var p = Items.FirstOrDefault(x => x.Name == name);
            if (p == null) Items.Add(p = new Property(this, name, Items.Count == 0 ? 2 : Items.Max(x => x.PropId) + 1, null));
            p.Raw = value;
            return p;
        }
    }

    public class Property
    {
        internal readonly PropertySet Parent;
        /// <summary>Inventors Vorgabe (null bei benutzerdefinierten); nur abweichende Werte werden gespeichert.</summary>
        internal object Default;
        internal object Raw;

        internal Property(PropertySet parent, string name, int propId, object value)
        {
            Parent = parent; Name = name; PropId = propId; Default = Raw = value;
        }

        public string Name { get; }
        public string DisplayName => Name;
        public int PropId { get; }

        /// <summary>Setzen ändert das Dokument (Dirty) und lässt sich rückgängig machen. Datum und Zahl behalten ihren Typ.</summary>
        public object Value
        {
            get => Raw;
            set
            {
                if ((Default is DateTime || Default is double) && value != null && value.GetType() != Default.GetType())
                    value = Convert.ChangeType(value, Default.GetType(), CultureInfo.CurrentCulture);
                var old = Raw;
                Raw = value;
                Parent.Owner.Dirty = true;
                Parent.Owner.App.TransactionManager.Record(this, old, value);
            }
        }

        public void Delete()
        {
            if (Parent.IsStandard) throw new InvalidOperationException("Eine Standard-Eigenschaft kann nicht gelöscht werden: " + Name);
            Parent.Items.Remove(this);
            Parent.Owner.Dirty = true;
        }
    }
}
