// Stand-in for Outlook's inspector (the window a mail item is shown in) and the Word editor of the
// item's body in it: the editor reads the body text, and selecting a range of it places the cursor.
namespace Microsoft.Office.Interop.Outlook.StandIn
{
    public class OutlookInspector : Inspector
    {
        internal OutlookInspector(OutlookMailItem item)
        {
            this.WordEditor = new OutlookWordDocument(item);
        }

        public object WordEditor { get; private set; }
    }

    /// <summary>
    /// The body of the item as the Word editor holds it. Its members are called by name, as on the
    /// Word document Outlook hands out.
    /// </summary>
    public class OutlookWordDocument
    {
        private readonly OutlookMailItem item;

        internal OutlookWordDocument(OutlookMailItem item)
        {
            this.item = item;
        }

        public string Text
        {
            get { return item.Body; }
        }

        /// <summary>
        /// The selected range of the text; the cursor when start and end are the same. Empty
        /// (0, 0) until a range is selected.
        /// </summary>
        public int SelectionStart { get; internal set; }

        public int SelectionEnd { get; internal set; }

        public OutlookWordRange Range(int Start, int End)
        {
            return new OutlookWordRange(this, Start, End);
        }
    }

    public class OutlookWordRange
    {
        private readonly OutlookWordDocument document;

        internal OutlookWordRange(OutlookWordDocument document, int start, int end)
        {
            this.document = document;
            this.Start = start;
            this.End = end;
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        public void Select()
        {
            document.SelectionStart = Start;
            document.SelectionEnd = End;
        }
    }
}
