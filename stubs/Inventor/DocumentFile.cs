// Stand-in for Autodesk Inventor's document files: the stand-in's own plain text format (not Inventor's), which a
// person can write by hand. The extension gives the type: .ipt part, .iam assembly, .idw/.dwg drawing, .ipn presentation.
// One entry per line (UTF-8):
//   # Kommentar                   ignored (not written back)
//   Name=Wert                     iProperty. Inventor's standard names go to their standard set, any other name to
//                                 "Inventor User Defined Properties". Wert: yyyy-MM-dd → DateTime, invariant number →
//                                 double, True/False → bool, else text (standard properties keep their own type).
//                                 Material=… is the part's material, Mass=… its mass in kg.
//   !Darstellung=Rot              appearance of a part or assembly (default: a part's material, else "Standard")
//   !Modellzustände=[Primär];Kurz model states of a part or assembly (default: only [Primär])
//   !Modellzustand=Kurz           the active model state (default: the first)
//   !Eingabe.Maßstab=1:1          prompted entry "Maßstab" of the title block on the drawing's sheet
//   +Teile\Welle.ipt              assembly: an occurrence of that document (Welle:1, Welle:2, …); drawing: a base view
//                                 of it on the sheet; presentation: its model. Path relative to this file (\ or /).
//   +Schmierfett                  (no extension, assembly) a virtual component
// Lines indented below a + line belong to that occurrence:
//     Name=Wert                   instance property ("Instance Properties"); for a virtual component its iProperty
//     !Modellzustand=Kurz         the occurrence's active model state (default: the document's)
//     !Darstellung=Blau           the occurrence's appearance override
//     !Unterdrückt=True           suppressed
// The documents named by + lines are opened (invisible) with the file. A file that does not exist opens as a new,
// never saved document. Save writes the document back in this form: properties that differ from Inventor's defaults,
// the ! lines, then the + lines. Design view representations are not stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor
{
    internal static class DocumentFile
    {
        internal static DocumentTypeEnum TypeOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".ipt": return DocumentTypeEnum.kPartDocumentObject;
                case ".iam": return DocumentTypeEnum.kAssemblyDocumentObject;
                case ".idw": case ".dwg": return DocumentTypeEnum.kDrawingDocumentObject;
                case ".ipn": return DocumentTypeEnum.kPresentationDocumentObject;
                default: return DocumentTypeEnum.kUnknownDocumentObject;
            }
        }

        internal static Document Load(Application app, string path)
        {
            Document doc;
            switch (TypeOf(path))
            {
                case DocumentTypeEnum.kPartDocumentObject: doc = new PartDocument(app, path); break;
                case DocumentTypeEnum.kAssemblyDocumentObject: doc = new AssemblyDocument(app, path); break;
                case DocumentTypeEnum.kDrawingDocumentObject: doc = new DrawingDocument(app, path); break;
                case DocumentTypeEnum.kPresentationDocumentObject: doc = new PresentationDocument(app, path); break;
                default: throw new ArgumentException("Unbekannter Dokumenttyp: " + path);
            }
            app.Documents.Items.Add(doc);
            bool exists = File.Exists(path);
            ComponentOccurrence occurrence = null;
            foreach (var raw in exists ? File.ReadAllLines(path) : new string[0])
            {
                var line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int eq = line.IndexOf('=');
                string key = eq < 0 ? line : line.Substring(0, eq).Trim(), value = eq < 0 ? "" : line.Substring(eq + 1).Trim();
                if (char.IsWhiteSpace(raw[0]) && occurrence != null) ReadOccurrenceLine(occurrence, key, value, raw);
                else if (line[0] == '+') occurrence = AddReference(doc, line.Substring(1).Trim());
                else if (line[0] == '!') ReadSetting(doc, key.Substring(1), value, raw);
                else doc.PropertySets.Put(key, value);
            }
            doc.FileSaveCounter = exists ? 1 : 0;
            doc.Dirty = !exists;
            return doc;
        }

        private static ComponentOccurrence AddReference(Document doc, string reference)
        {
            if (doc is AssemblyDocument assembly) return assembly.ComponentDefinition.Occurrences.Add(reference);
            var model = doc.App.Documents.Open(Path.Combine(Path.GetDirectoryName(doc.FullFileName),
                reference.Replace('\\', Path.DirectorySeparatorChar)), false);
            if (doc is DrawingDocument drawing) drawing.ActiveSheet.AddBaseView(model, reference);
            else if (doc is PresentationDocument presentation) presentation.Models.Add(new KeyValuePair<string, Document>(reference, model));
            else throw new InvalidDataException(doc.FullFileName + ": ein Bauteil verweist auf kein Dokument: +" + reference);
            return null;
        }

        private static void ReadSetting(Document doc, string key, string value, string raw)
        {
            if (key == "Darstellung" && doc.States != null) doc.AppearanceName = value;
            else if (key == "Modellzustände" && doc.States != null) doc.States = new ModelStates(doc, value.Split(';').Select(s => s.Trim()));
            else if (key == "Modellzustand" && doc.States != null) doc.States.Active = doc.States[value];
            else if (key.StartsWith("Eingabe.") && doc is DrawingDocument drawing)
            {
                var sheet = drawing.ActiveSheet;
                if (sheet.TitleBlock == null) sheet.TitleBlock = new TitleBlock(sheet);
                sheet.TitleBlock.AddPrompt(key.Substring("Eingabe.".Length), value);
            }
            else throw new InvalidDataException(doc.FullFileName + ": unbekannte Zeile: " + raw);
        }

        private static void ReadOccurrenceLine(ComponentOccurrence occurrence, string key, string value, string raw)
        {
            if (key == "!Modellzustand") occurrence.ActiveState = value;
            else if (key == "!Darstellung") occurrence.AppearanceName = value;
            else if (key == "!Unterdrückt") occurrence.IsSuppressed = bool.Parse(value);
            else if (key.StartsWith("!")) throw new InvalidDataException(occurrence.Assembly.FullFileName + ": unbekannte Zeile: " + raw);
            else if (occurrence.Definition is VirtualComponentDefinition virtualComponent) virtualComponent.PropertySets.Put(key, value);
            else occurrence.OccurrencePropertySets.Put(key, value);
        }

        /// <summary>Schreibt das Dokument in seine Datei; danach ist es gespeichert (FileSaveCounter + 1, nicht Dirty).</summary>
        internal static void Save(Document doc)
        {
            var lines = Properties(doc.PropertySets, "");
            if (doc.AppearanceName != null) lines.Add("!Darstellung=" + doc.AppearanceName);
            if (doc.States != null && (doc.States.Count > 1 || doc.States[1].Name != ModelStates.Primary))
                lines.Add("!Modellzustände=" + string.Join(";", doc.States.Select(s => s.Name)));
            if (doc.States != null && doc.States.Active != doc.States[1]) lines.Add("!Modellzustand=" + doc.States.Active.Name);
            if (doc is DrawingDocument drawing)
            {
                var titleBlock = drawing.ActiveSheet.TitleBlock;
                if (titleBlock != null)
                    lines.AddRange(titleBlock.Definition.Sketch.TextBoxes.Select(t => "!Eingabe." + t.Text + "=" + titleBlock.Results[t]));
                lines.AddRange(drawing.ActiveSheet.DrawingViews.Select(v => "+" + v.Reference));
            }
            if (doc is PresentationDocument presentation) lines.AddRange(presentation.Models.Select(m => "+" + m.Key));
            if (doc is AssemblyDocument assembly)
                foreach (var o in assembly.ComponentDefinition.Occurrences)
                {
                    lines.Add("+" + o.Reference);
                    if (o.IsSuppressed) lines.Add("  !Unterdrückt=True");
                    if (o.ActiveState != "" && o.ActiveState != o.Definition.Doc.ModelStateName) lines.Add("  !Modellzustand=" + o.ActiveState);
                    if (o.AppearanceName != null) lines.Add("  !Darstellung=" + o.AppearanceName);
                    lines.AddRange(Properties(o.Definition is VirtualComponentDefinition v ? v.PropertySets : o.OccurrencePropertySets, "  "));
                }
            File.WriteAllLines(doc.FullFileName, lines);
            doc.FileSaveCounter++;
            doc.Dirty = false;
        }

        private static List<string> Properties(PropertySets sets, string indent) =>
            sets.SelectMany(s => s).Where(p => !Equals(p.Raw, p.Default))
                .Select(p => indent + p.Name + "=" + PropertySets.Format(p.Raw)).ToList();
    }
}
