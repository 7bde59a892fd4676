// Stand-in for Autodesk Inventor's API: drawing sheets, views and title blocks as plain in-memory classes (no
// geometry, no rendering). Not Inventor.
using System.Collections.Generic;

namespace Inventor
{
    public class Sheets : ComList<Sheet>
    {
        internal Sheets(IEnumerable<Sheet> sheets) : base(sheets) { }
    }

    public class Sheet
    {
        internal readonly DrawingDocument Drawing;
        /// <summary>
        /// The constructor sets no title block, so TitleBlock stays null until it is set
        /// internally; in Inventor, Sheet.TitleBlock is null only for a sheet that has no title
        /// block at all.
        /// </summary>
        internal Sheet(DrawingDocument drawing, string name) { Drawing = drawing; Name = name; }
        public string Name { get; }
        public DrawingViews DrawingViews { get; } = new DrawingViews();
        /// <summary>Nur vorhanden, wenn die Datei angeforderte Eingaben nennt.</summary>
        public TitleBlock TitleBlock { get; internal set; }

        /// <summary>Neue Erstansicht des Modells, benannt wie in Inventor ("Ansicht1").</summary>
        internal void AddBaseView(Document model, string reference) =>
            DrawingViews.Items.Add(new DrawingView(this, "Ansicht" + (DrawingViews.Count + 1), model, reference));
    }

    public class DrawingViews : ComList<DrawingView>
    {
        internal DrawingViews() { }
    }

    public class DrawingView
    {
        /// <summary>Pfad des Modells, wie er in der Datei steht.</summary>
        internal readonly string Reference;
        internal DrawingView(Sheet parent, string name, Document model, string reference)
        {
            Parent = parent; Name = name; Reference = reference;
            ReferencedDocumentDescriptor = new DocumentDescriptor(model);
        }
        public string Name { get; }
        public Sheet Parent { get; }
        public DocumentDescriptor ReferencedDocumentDescriptor { get; }
    }

    public class DocumentDescriptor
    {
        internal DocumentDescriptor(Document document) { ReferencedDocument = document; }
        public object ReferencedDocument { get; }
        public string FullDocumentName => ((Document)ReferencedDocument).FullDocumentName;
    }

    public class TitleBlock
    {
        private readonly Sheet sheet;
        internal readonly Dictionary<TextBox, string> Results = new Dictionary<TextBox, string>();
        internal TitleBlock(Sheet sheet) { this.sheet = sheet; }
        public TitleBlockDefinition Definition { get; } = new TitleBlockDefinition();
        public string GetResultText(TextBox textBox) => Results[textBox];

        public void SetPromptResultText(TextBox textBox, string text)
        {
            Results[textBox] = text;
            sheet.Drawing.Dirty = true;
        }

        internal void AddPrompt(string prompt, string text)
        {
            var textBox = new TextBox(prompt);
            Definition.Sketch.TextBoxes.Items.Add(textBox);
            Results[textBox] = text;
        }
    }

    public class TitleBlockDefinition
    {
        internal TitleBlockDefinition() { }
        public DrawingSketch Sketch { get; } = new DrawingSketch();
    }

    public class DrawingSketch
    {
        internal DrawingSketch() { }
        public TextBoxes TextBoxes { get; } = new TextBoxes();
    }

    public class TextBoxes : ComList<TextBox>
    {
        internal TextBoxes() { }
    }

    /// <summary>Eine angeforderte Eingabe des Schriftfelds: Text ist die Aufforderung.</summary>
    public class TextBox
    {
        internal TextBox(string prompt) { Text = prompt; }
        public string Text { get; }
        public string FormattedText => "<Prompt>" + Text + "</Prompt>";
    }
}
