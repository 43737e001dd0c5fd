// Stand-in for Microsoft Office (Word, Excel, PowerPoint) automation: no Office runs here. Plain in-memory
// applications (Version "12.0"), documents, presentations and workbooks; each shape converted from a freeform,
// each shape's line format and each text typed is written to standard output, one line each: app, kind, values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Office
{
    public enum MsoTriState
    {
        msoTrue = -1
    }

    public enum MsoEditingType
    {
        msoEditingAuto = 0,
        msoEditingCorner = 1
    }

    public enum MsoSegmentType
    {
        msoSegmentLine = 0,
        msoSegmentCurve = 1
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1
    }

    public enum MsoControlType
    {
        msoControlButton = 1
    }

    public class CommandBars
    {
        public CommandBar this[object Index]
        {
            // Index is ignored: any name or number gives a new bar in this stub, whereas Office
            // returns the bar it names.
            get { return new CommandBar(); }
        }
    }

    public class CommandBar
    {
        /// <summary>The control asked for; nothing is being edited here, so it is enabled</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            // All five arguments are ignored and a control is always returned; Office's
            // FindControl returns null when no control matches.
            return new CommandBarControl();
        }
    }

    public class CommandBarControl
    {
        internal CommandBarControl()
        {
            Enabled = true;
        }

        public bool Enabled { get; private set; }
    }

    /// <summary>What the apps' shapes share: the top-left corner (points) and the line</summary>
    public abstract class Shape
    {
        private readonly LineFormat line;

        internal Shape(string pApp, float pLeft, float pTop)
        {
            line = new LineFormat(pApp);
            Left = pLeft;
            Top = pTop;
        }

        public float Left { get; private set; }
        public float Top { get; private set; }

        public LineFormat Line
        {
            get { return line; }
        }

        /// <summary>Nothing reads a page's shapes here, so there is nothing to remove it from</summary>
        public void Delete()
        {
        }
    }

    /// <summary>What the apps' FreeformBuilders share: the nodes (a curve's control points are not kept);
    /// ConvertToShape writes them as one line, "App freeform x,y x,y ...", and makes the app's shape there</summary>
    public abstract class FreeformBuilder<TShape> where TShape : Shape
    {
        private readonly string app;
        private readonly Func<float, float, TShape> newShape;
        private readonly List<PointF> nodes = new List<PointF>();

        internal FreeformBuilder(string pApp, Func<float, float, TShape> pNewShape, float X1, float Y1)
        {
            app = pApp;
            newShape = pNewShape;
            nodes.Add(new PointF(X1, Y1));
        }

        /// <summary>Adds a node at X1,Y1; X2..Y3 are a curve's control points</summary>
        public void AddNodes(MsoSegmentType SegmentType, MsoEditingType EditingType, float X1, float Y1, object X2, object Y2, object X3, object Y3)
        {
            // SegmentType and EditingType are ignored too, so curves and corners both become plain
            // nodes.
            nodes.Add(new PointF(X1, Y1));
        }

        public TShape ConvertToShape()
        {
            Console.Out.WriteLine(app + " freeform" + string.Concat(nodes.Select(n => string.Format(CultureInfo.InvariantCulture, " {0},{1}", n.X, n.Y))));
            // Only this corner is kept; an Office freeform shape also has the width and height of
            // the nodes' bounding box.
            return newShape(nodes.Min(n => n.X), nodes.Min(n => n.Y));
        }
    }

    /// <summary>A shape's line. The callers set ForeColor.RGB, Weight and then Transparency: setting Transparency
    /// writes the three as one line, "App Line ForeColor.RGB=r Weight=w Transparency=t"</summary>
    public class LineFormat
    {
        private readonly string app;
        private readonly ColorFormat foreColor = new ColorFormat();
        private float transparency;

        internal LineFormat(string pApp)
        {
            app = pApp;
        }

        public ColorFormat ForeColor
        {
            get { return foreColor; }
        }

        public float Weight { get; set; }

        public float Transparency
        {
            get { return transparency; }
            set
            {
                transparency = value;
                Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} Line ForeColor.RGB={1} Weight={2} Transparency={3}", app, foreColor.RGB, Weight, value));
            }
        }
    }

    public class ColorFormat
    {
        /// <summary>The colour as 0xBBGGRR</summary>
        public int RGB { get; set; }
    }
}

namespace Word
{
    public enum WdWindowState
    {
        wdWindowStateMaximize = 1
    }

    public enum WdSelectionType
    {
        wdSelectionIP = 1,
        wdSelectionNormal = 2
    }

    public enum WdCollapseDirection
    {
        wdCollapseStart = 1
    }

    public class Application
    {
        private readonly Documents documents = new Documents();
        private readonly Selection selection = new Selection();
        private readonly Options options = new Options();

        public string Version
        {
            get { return "12.0"; }
        }

        public bool Visible { get; set; }
        public WdWindowState WindowState { get; set; }

        public Documents Documents
        {
            get { return documents; }
        }

        public Document ActiveDocument
        {
            get
            {
                if (documents.items.Count == 0)
                {
                    throw new COMException("This command is not available because no document is open.");
                }
                return documents.items[documents.items.Count - 1];
            }
        }

        public Selection Selection
        {
            get { return selection; }
        }

        public Options Options
        {
            get { return options; }
        }

        public void Activate()
        {
        }
    }

    public class Documents
    {
        internal readonly List<Document> items = new List<Document>();

        /// <summary>
        /// All four arguments are ignored: each call adds a blank document, whereas Word builds it
        /// from Template and honours Visible.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            Document document = new Document();
            items.Add(document);
            return document;
        }
    }

    public class Document
    {
        private readonly Shapes shapes = new Shapes();
        private readonly Window window = new Window();

        public Shapes Shapes
        {
            get { return shapes; }
        }

        public Window ActiveWindow
        {
            get { return window; }
        }
    }

    /// <summary>The document's window: at the screen's origin, one pixel a point, zoom 100</summary>
    public class Window
    {
        private readonly Pane pane = new Pane();

        public Pane ActivePane
        {
            get { return pane; }
        }

        /// <summary>The screen position of a shape's top-left corner (shapes keep no size here: width and height
        /// are left as they are)</summary>
        public void GetPoint(ref int ScreenPixelsLeft, ref int ScreenPixelsTop, ref int ScreenPixelsWidth, ref int ScreenPixelsHeight, object obj)
        {
            ScreenPixelsLeft = (int)((Shape)obj).Left;
            ScreenPixelsTop = (int)((Shape)obj).Top;
        }
    }

    public class Pane
    {
        private readonly View view = new View();

        public View View
        {
            get { return view; }
        }
    }

    public class View
    {
        private readonly Zoom zoom = new Zoom();

        public Zoom Zoom
        {
            get { return zoom; }
        }
    }

    public class Zoom
    {
        internal Zoom()
        {
            // Fixed at 100 and read-only in this stub; Word lets a program set the zoom
            // percentage.
            Percentage = 100;
        }

        public int Percentage { get; private set; }
    }

    public class Shapes
    {
        public Shape AddLine(float BeginX, float BeginY, float EndX, float EndY)
        {
            // The line is not kept in any collection, unlike Word, where it joins the document's
            // shapes; only the top-left corner of its bounding box is kept.
            return new Shape(Math.Min(BeginX, EndX), Math.Min(BeginY, EndY));
        }

        public FreeformBuilder BuildFreeform(Office.MsoEditingType EditingType, float X1, float Y1)
        {
            return new FreeformBuilder(X1, Y1);
        }
    }

    public class Shape : Office.Shape
    {
        internal Shape(float pLeft, float pTop) : base("Word", pLeft, pTop)
        {
        }
    }

    public class FreeformBuilder : Office.FreeformBuilder<Shape>
    {
        internal FreeformBuilder(float X1, float Y1) : base("Word", (left, top) => new Shape(left, top), X1, Y1)
        {
        }
    }

    /// <summary>Nothing is highlighted: the selection is the insertion point</summary>
    public class Selection
    {
        internal Selection()
        {
            Type = WdSelectionType.wdSelectionIP;
        }

        public WdSelectionType Type { get; private set; }

        public void Collapse(ref object Direction)
        {
            Type = WdSelectionType.wdSelectionIP;
        }

        public void TypeText(string Text)
        {
            Console.Out.WriteLine("Word TypeText " + Text);
        }
    }

    public class Options
    {
        internal Options()
        {
            ReplaceSelection = true;
        }

        /// <summary>
        /// Stored only: TypeText here ignores it, whereas in Word overtype mode makes typed text
        /// replace the characters after the insertion point.
        /// </summary>
        public bool Overtype { get; set; }
        public bool ReplaceSelection { get; private set; }
    }
}

namespace PowerPoint
{
    public enum PpWindowState
    {
        ppWindowMaximized = 3
    }

    public enum PpViewType
    {
        ppViewNormal = 9
    }

    public enum PpSlideLayout
    {
        ppLayoutTitleOnly = 11
    }

    public enum PpSlideShowPointerType
    {
        ppSlideShowPointerAutoArrow = 1,
        ppSlideShowPointerPen = 2
    }

    public interface _Application
    {
        void Activate();
    }

    public class Application : _Application
    {
        private readonly Presentations presentations;

        public Application()
        {
            presentations = new Presentations(this);
        }

        public string Version
        {
            get { return "12.0"; }
        }

        public Office.MsoTriState Visible { get; set; }
        public PpWindowState WindowState { get; set; }

        public Presentations Presentations
        {
            get { return presentations; }
        }

        public Presentation ActivePresentation
        {
            get
            {
                if (presentations.items.Count == 0)
                {
                    throw new COMException("Application.ActivePresentation: Invalid request. There is no active presentation.");
                }
                return presentations.items[presentations.items.Count - 1];
            }
        }

        public DocumentWindow ActiveWindow
        {
            get { return ActivePresentation.window; }
        }

        public void Activate()
        {
        }
    }

    public class Presentations
    {
        private readonly Application application;
        internal readonly List<Presentation> items = new List<Presentation>();

        internal Presentations(Application pApplication)
        {
            application = pApplication;
        }

        public Presentation Add(Office.MsoTriState WithWindow)
        {
            // WithWindow is ignored: each presentation gets a DocumentWindow, even where
            // PowerPoint would open it without one.
            Presentation presentation = new Presentation(application);
            items.Add(presentation);
            return presentation;
        }
    }

    public class Presentation
    {
        private readonly Application application;
        private readonly Slides slides = new Slides();
        private readonly PageSetup pageSetup = new PageSetup();
        internal readonly DocumentWindow window = new DocumentWindow();

        internal Presentation(Application pApplication)
        {
            application = pApplication;
        }

        public Application Application
        {
            get { return application; }
        }

        public Slides Slides
        {
            get { return slides; }
        }

        public PageSetup PageSetup
        {
            get { return pageSetup; }
        }

        /// <summary>No slide show is running here</summary>
        public SlideShowWindow SlideShowWindow
        {
            get { throw new COMException("Presentation.SlideShowWindow: Invalid request. There is no slide show running."); }
        }
    }

    public class PageSetup
    {
        internal PageSetup()
        {
            SlideWidth = 720;
            SlideHeight = 540;
        }

        public float SlideWidth { get; private set; }
        public float SlideHeight { get; private set; }
    }

    public class SlideShowWindow
    {
        public Office.MsoTriState IsFullScreen { get; private set; }
        public SlideShowView View { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }

        public void Activate()
        {
        }
    }

    public class SlideShowView
    {
        public PpSlideShowPointerType PointerType { get; set; }
        public Slide Slide { get; private set; }
        public int Zoom { get; private set; }
    }

    /// <summary>The presentation's window: at the screen's origin, one pixel a point, zoom 100, on slide 1</summary>
    public class DocumentWindow
    {
        private readonly Panes panes = new Panes();
        private readonly View view = new View();
        private readonly Selection selection = new Selection();

        public PpViewType ViewType { get; set; }

        public Panes Panes
        {
            get { return panes; }
        }

        public View View
        {
            get { return view; }
        }

        public Selection Selection
        {
            get { return selection; }
        }

        public int PointsToScreenPixelsX(float Points)
        {
            return (int)Points;
        }

        public int PointsToScreenPixelsY(float Points)
        {
            return (int)Points;
        }
    }

    /// <summary>The normal view's outline, slide and notes panes</summary>
    public class Panes
    {
        private readonly Pane[] items = { new Pane(), new Pane(), new Pane() };

        public Pane Item(int Index)
        {
            if (Index < 1 || Index > items.Length)
            {
                throw new COMException("Panes.Item: Integer out of range.");
            }
            return items[Index - 1];
        }
    }

    public class Pane
    {
        public void Activate()
        {
        }
    }

    public class View
    {
        internal View()
        {
            // Fixed at 100 and read-only here, whereas PowerPoint's View.Zoom can be set.
            Zoom = 100;
        }

        public int Zoom { get; private set; }
    }

    /// <summary>The first slide is shown and nothing on it is selected</summary>
    public class Selection
    {
        private readonly SlideRange slideRange = new SlideRange(1);

        public SlideRange SlideRange
        {
            get { return slideRange; }
        }

        public TextRange TextRange
        {
            get { throw new COMException("Selection.TextRange: Nothing appropriate is currently selected."); }
        }

        public ShapeRange ShapeRange
        {
            get { throw new COMException("Selection.ShapeRange: Nothing appropriate is currently selected."); }
        }
    }

    public class SlideRange
    {
        internal SlideRange(int pSlideIndex)
        {
            SlideIndex = pSlideIndex;
        }

        public int SlideIndex { get; private set; }
    }

    public class ShapeRange
    {
        public TextFrame TextFrame { get; private set; }
    }

    public class Slides
    {
        internal readonly List<Slide> items = new List<Slide>();

        public int Count
        {
            get { return items.Count; }
        }

        public Slide Item(int Index)
        {
            if (Index < 1 || Index > items.Count)
            {
                throw new COMException("Slides.Item: Integer out of range.");
            }
            return items[Index - 1];
        }

        public Slide Add(int Index, PpSlideLayout Layout)
        {
            // Layout is ignored; an Index outside 1 to Count + 1 makes List.Insert throw
            // ArgumentOutOfRangeException here, not the COMException PowerPoint raises.
            Slide slide = new Slide(this);
            items.Insert(Index - 1, slide);
            return slide;
        }
    }

    public class Slide
    {
        private readonly Slides slides;
        private readonly Shapes shapes = new Shapes();

        internal Slide(Slides pSlides)
        {
            slides = pSlides;
        }

        public int SlideIndex
        {
            get { return slides.items.IndexOf(this) + 1; }
        }

        public Shapes Shapes
        {
            get { return shapes; }
        }
    }

    public class Shapes
    {
        public Shape AddLine(float BeginX, float BeginY, float EndX, float EndY)
        {
            // The line is not added to the slide, unlike PowerPoint; only the top-left corner of
            // its bounding box is kept.
            return new Shape(Math.Min(BeginX, EndX), Math.Min(BeginY, EndY));
        }

        public Shape AddTextbox(Office.MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            // Orientation, Width and Height are ignored and the box is not added to the slide;
            // PowerPoint keeps its size and adds it to the slide's shapes.
            return new Shape(Left, Top);
        }

        public FreeformBuilder BuildFreeform(Office.MsoEditingType EditingType, float X1, float Y1)
        {
            return new FreeformBuilder(X1, Y1);
        }
    }

    public class Shape : Office.Shape
    {
        private readonly TextFrame textFrame = new TextFrame();

        internal Shape(float pLeft, float pTop) : base("PowerPoint", pLeft, pTop)
        {
        }

        public TextFrame TextFrame
        {
            get { return textFrame; }
        }
    }

    public class FreeformBuilder : Office.FreeformBuilder<Shape>
    {
        internal FreeformBuilder(float X1, float Y1) : base("PowerPoint", (left, top) => new Shape(left, top), X1, Y1)
        {
        }
    }

    public class TextFrame
    {
        private readonly TextRange textRange = new TextRange();

        public TextRange TextRange
        {
            get { return textRange; }
        }
    }

    public class TextRange
    {
        private string text = "";

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                Console.Out.WriteLine("PowerPoint TextRange.Text " + value);
            }
        }
    }
}

namespace Excel
{
    public enum XlWindowState
    {
        xlMaximized = -4137
    }

    public enum XlSheetType
    {
        xlWorksheet = -4167
    }

    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();
        private readonly Window window = new Window();
        private readonly Office.CommandBars commandBars = new Office.CommandBars();

        public string Version
        {
            get { return "12.0"; }
        }

        public bool Visible { get; set; }
        public XlWindowState WindowState { get; set; }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>The last workbook added; null when there is none, as in Excel</summary>
        public Workbook ActiveWorkbook
        {
            get { return workbooks.items.Count == 0 ? null : workbooks.items[workbooks.items.Count - 1]; }
        }

        public Window ActiveWindow
        {
            get { return window; }
        }

        /// <summary>The active sheet's selected range</summary>
        public object Selection
        {
            get { return ((Worksheet)ActiveWorkbook.ActiveSheet).selection; }
        }

        public Office.CommandBars CommandBars
        {
            get { return commandBars; }
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> items = new List<Workbook>();

        /// <summary>A workbook of one worksheet</summary>
        public Workbook Add(object Template)
        {
            // Template is ignored, so a new workbook here always has exactly one worksheet,
            // whatever template is passed.
            Workbook workbook = new Workbook();
            items.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Sheets worksheets;
        internal Worksheet activeSheet;

        internal Workbook()
        {
            worksheets = new Sheets(this);
            worksheets.Add(null, null, null, XlSheetType.xlWorksheet);
        }

        public object ActiveSheet
        {
            get { return activeSheet; }
        }

        public Sheets Worksheets
        {
            get { return worksheets; }
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> items = new List<Worksheet>();

        internal Sheets(Workbook pWorkbook)
        {
            workbook = pWorkbook;
        }

        /// <summary>A new worksheet, before the active one, made active</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            // Before, After, Count and Type are ignored, so one worksheet always goes before the
            // active sheet, where Excel would place it after After or add Count sheets.
            Worksheet sheet = new Worksheet(workbook);
            items.Insert(Math.Max(0, items.IndexOf(workbook.activeSheet)), sheet);
            sheet.Activate();
            return sheet;
        }
    }

    public class Worksheet
    {
        private readonly Workbook workbook;
        private readonly Shapes shapes = new Shapes();
        internal readonly Range selection = new Range();

        internal Worksheet(Workbook pWorkbook)
        {
            workbook = pWorkbook;
        }

        public Shapes Shapes
        {
            get { return shapes; }
        }

        public void Activate()
        {
            workbook.activeSheet = this;
        }
    }

    /// <summary>The workbook's window: at the screen's origin, one pixel a point, zoom 100</summary>
    public class Window
    {
        internal Window()
        {
            // Fixed at 100 and read-only here, whereas Excel's Window.Zoom can be set.
            Zoom = 100;
        }

        public double Zoom { get; private set; }

        public void Activate()
        {
        }

        public int PointsToScreenPixelsX(int Points)
        {
            return Points;
        }

        public int PointsToScreenPixelsY(int Points)
        {
            return Points;
        }
    }

    /// <summary>One cell (A1); its Cells are itself</summary>
    public class Range : IEnumerable
    {
        private object value;

        public Range Cells
        {
            get { return this; }
        }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "Excel Range.Value {0}", value));
            }
        }

        public IEnumerator GetEnumerator()
        {
            yield return this;
        }
    }

    public class Shapes
    {
        public Shape AddLine(float BeginX, float BeginY, float EndX, float EndY)
        {
            // The line is not added to the sheet, unlike Excel; only the top-left corner of its
            // bounding box is kept.
            return new Shape(Math.Min(BeginX, EndX), Math.Min(BeginY, EndY));
        }

        public FreeformBuilder BuildFreeform(Office.MsoEditingType EditingType, float X1, float Y1)
        {
            return new FreeformBuilder(X1, Y1);
        }
    }

    public class Shape : Office.Shape
    {
        internal Shape(float pLeft, float pTop) : base("Excel", pLeft, pTop)
        {
        }
    }

    public class FreeformBuilder : Office.FreeformBuilder<Shape>
    {
        internal FreeformBuilder(float X1, float Y1) : base("Excel", (left, top) => new Shape(left, top), X1, Y1)
        {
        }
    }
}
