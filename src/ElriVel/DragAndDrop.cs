/*
 * Builds the payload that is dragged from a table widget into a spreadsheet. DragAndDropData
 * serializes its table to XML, writes it to a temporary file through DragAndDropViaTempFile, and
 * wraps that in DragAndDropIndicatesSize, which pads the file's formula with tabs and newlines
 * matching the report size measured from the file. Moving the mouse with the left button held
 * starts a copy drag of either a single formula, when one is set, or that padded text. Methods
 * that change the data or size rebuild the temp file and wrapper, so the next drag carries the new
 * content.
 */
using ExpressData;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Size = System.Drawing.Size;

namespace ElriVel
{
    /// <summary>
    /// Contract for drag sources: a mouse-move handler that starts the drag and the XML text that
    /// the drag carries.
    /// </summary>
    public abstract class DragAndDropBase
    {
        protected bool _isValid;

        public abstract void DraggedElement_MouseMove(object sender, MouseEventArgs e);

        public abstract string GetXmlDDInfo();
    }

    public class DragAndDropData : DragAndDropBase
    {
        private IDragAndDropoIPC _ipc = null;
        private Size _dimensions;

        private TTable _table;
        private FrameworkElement _draggedItem;
        private string _formula;
        private readonly string _title;

        public DragAndDropData(FrameworkElement draggedItem, TWidget expressDataTable)
        {
            // A null dynamic title becomes empty, so the metering call made while dragging always
            // gets a string.
            _title = (expressDataTable.WidgetLayout.DynamicTitle == null) ? "" : expressDataTable.WidgetLayout.DynamicTitle;
            _draggedItem = draggedItem;
            CreateTables(expressDataTable);
            // Only this constructor measures the report; _dimensions comes from the file just
            // written and is reused by every later rebuild.
            DragAndDropViaTempFile tempFile = new DragAndDropViaTempFile(GetXmlDDInfo(), out _dimensions);
            _ipc = new DragAndDropIndicatesSize(tempFile, _dimensions);
        }

        private void CreateTables(TTable expressDataTable)
        {
            _table = expressDataTable;
        }

        public void SwitchToSinglePointFormulaMode(string formula)
        {
            _formula = formula;
        }

        public void SwitchToFullMode()
        {
            _formula = string.Empty;
        }

        public void ResetXmlAdjustDimensions(System.Drawing.Point offset)
        {
            DragAndDropViaTempFile tempFile = new DragAndDropViaTempFile(GetXmlDDInfo());
            // The offset is added to the size measured at construction, not to the last adjusted
            // one, so calls do not accumulate: a 4 by 3 report with offset (1,2) gives 5 by 5
            // every time.
            Size theSize = new Size(_dimensions.Width + offset.X, _dimensions.Height + offset.Y);
            _ipc = new DragAndDropIndicatesSize(tempFile, theSize);
        }

        public void UpdateDragAndDropDataModel(TDataModel[] dataModel)
        {
            // Replaces the models on the table, then writes a fresh temp file; the stored size is
            // kept, not measured again.
            _table.DataModels.DataModel = dataModel;
            DragAndDropViaTempFile tempFile = new DragAndDropViaTempFile(GetXmlDDInfo());
            _ipc = new DragAndDropIndicatesSize(tempFile, _dimensions);
        }

        public override String GetXmlDDInfo()
        {
            XmlSerializer xmlTable = new XmlSerializer(typeof(TTable));
            MemoryStream ms = new MemoryStream();

            // remove unused elements to reduce file size
            TWidgetSettings oldSetting = _table.Settings;
            TWidgetLayout oldLayout = _table.WidgetLayout;
            // Both are put back right after serialization, so callers still see the table's
            // settings and layout once this returns.
            _table.Settings = null;
            _table.WidgetLayout = null;

            xmlTable.Serialize(ms, _table);
            ms.Position = 0;

            _table.Settings = oldSetting;
            _table.WidgetLayout = oldLayout;

            using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        public override void DraggedElement_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A non-empty formula set by SwitchToSinglePointFormulaMode takes priority;
                // SwitchToFullMode clears it so the table payload is dragged again.
                if (!string.IsNullOrEmpty(_formula))
                {
                    MeteringUtil.SendMeteringTail(_title, MeteringUtil.MeteringAction.DragDropCell);
                    DragDrop.DoDragDrop(_draggedItem, _formula, DragDropEffects.Copy);
                }
                else
                {
                    MeteringUtil.SendMeteringTail(_title, MeteringUtil.MeteringAction.DragDropIcon);
                    DragDrop.DoDragDrop(_draggedItem, _ipc.RepresentRawData(), DragDropEffects.Copy);
                }
            }                
        }
    }

    /// <summary>
    /// Wraps another representation and appends padding so the dropped text covers the report's
    /// area.
    /// </summary>
    internal class DragAndDropIndicatesSize : IDragAndDropoIPC
    {
        private IDragAndDropoIPC _underlying;
        private Size _size;

        public DragAndDropIndicatesSize(IDragAndDropoIPC underlying, Size size)
        {
            _underlying = underlying;
            _size = size;
        }

        public string RepresentRawData(string raw)
        {
            string tabs = TabArrayFromSize(_size);
            return _underlying.RepresentRawData(raw) + tabs;
        }

        public string RepresentRawData()
        {
            string tabs = TabArrayFromSize(_size);
            return _underlying.RepresentRawData() + tabs;
        }

        public IDragAndDropoIPC Alternative
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Width W adds W-1 tabs and height H adds H-1 newlines, so a 3 by 2 size yields two tabs
        /// then one newline; sizes of 1 or less add nothing.
        /// </summary>
        private string TabArrayFromSize (Size size)
        {
            string tabs = "";
            for (int x = 1; x < size.Width; x++)
            {
                tabs += "\t";
            }
            for (int y = 1; y < size.Height; y++)
            {
                tabs += "\n";
            }
            return tabs;
        }
    }

        // for Excel to receive the drag and drop stuff
    public class DragAndDropViaClipboard : IDragAndDropoIPC
    {
        private const string FORMAT_SPECIFIER = @"=BDDA(""{0}"")";
        /// <summary>
        /// Static, so all instances share one data object and each call overwrites what the
        /// previous one stored.
        /// </summary>
        protected static IDataObject IDO = new DataObject();

        public string RepresentRawData(string raw)
        {
            IDO.SetData(raw);
            // Passing true keeps the data on the clipboard after the application exits; the
            // formula returned carries a fixed identifier in place of a file path.
            Clipboard.SetDataObject(IDO, true);
            return String.Format(FORMAT_SPECIFIER, "{5797FC9C-5D1A-4c3c-8B62-1DD9EE9D133F}");
        }

        public IDragAndDropoIPC Alternative
        {
            get
            {
                return this;
            }
        }

        public string RepresentRawData()
        {
            throw new NotSupportedException();
        }
    }

    public class DragAndDropViaTempFile : IDragAndDropoIPC
    {
        private const string FORMAT_SPECIFIER = "=BDDA(\"{0}\")";

        private IDragAndDropoIPC _alternative;

        private string _filePath;

        private string _representRawData;

        public DragAndDropViaTempFile(string raw, out Size dimensions)
        {
            _representRawData = RepresentRawData(raw);
            // RepresentRawData has to run first because it sets _filePath, the file whose contents
            // are measured here.
            dimensions = Bloomberg.ExpressData.ExpressData.CalculateReportSizeFromXmlFile(_filePath);
        }

        public DragAndDropViaTempFile(string raw)
        {
            _representRawData = RepresentRawData(raw);
        }

        public DragAndDropViaTempFile(IDragAndDropoIPC alternative)
        {
            _alternative = alternative;
        }

        public string RepresentRawData(string raw)
        {
            // Every call creates a new temp file, and only the latest path is kept.
            _filePath = Path.GetTempFileName();
            try
            {
                using (StreamWriter sw = new StreamWriter(_filePath))
                {
                    sw.Write(raw);
                }
            }
            catch
            {
                // On a write failure the alternative representation is used; the two string
                // constructors never set one, so they get null here.
                return Alternative == null ? null : Alternative.RepresentRawData(raw);
            }

            return string.Format(FORMAT_SPECIFIER, _filePath);
        }

        public IDragAndDropoIPC Alternative
        {
            get
            {
                return _alternative;
            }
        }

        public string RepresentRawData()
        {
            // Returns the formula cached by a string constructor; it stays null when the object
            // was built from an alternative only.
            return _representRawData;
        }
    }
}
