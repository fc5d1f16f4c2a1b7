/*
 * Checks that DragAndDropViaTempFile writes the widget XML to a file, returns a BDDA formula that
 * names the file, and gives the report size. It also checks that DragAndDropIndicatesSize adds tab
 * and newline padding after that formula.
 */
using System.IO;
using System.Xml.Serialization;
using ElriVel;
using ExpressData;
using Xunit;
using Size = System.Drawing.Size;

namespace Tests
{
    public class DragAndDropTests
    {
        // The XML as DragAndDropData.GetXmlDDInfo writes it: the widget with its settings and
        // layout left out, serialized as a TTable.
        private static string WidgetXml()
        {
            // Three data models here should give a report three columns wide.
            TWidget widget = new TWidget { DataModels = new TDataModels { DataModel = new[] { new TDataModel(), new TDataModel(), new TDataModel() } } };
            using (StringWriter writer = new StringWriter())
            {
                // TTable declares TWidget with XmlInclude, so a TWidget can be serialized through
                // the TTable type.
                new XmlSerializer(typeof(TTable)).Serialize(writer, widget);
                return writer.ToString();
            }
        }

        [Fact]
        public void TempFile_HoldsTheXml_AndGivesTheReportSize()
        {
            string xml = WidgetXml();
            Size dimensions;
            DragAndDropViaTempFile tempFile = new DragAndDropViaTempFile(xml, out dimensions);

            string formula = tempFile.RepresentRawData();
            Assert.StartsWith("=BDDA(\"", formula);
            // Substring(7, Length - 9) drops the seven-character =BDDA(" prefix and the
            // two-character ") suffix, which leaves only the path.
            string path = formula.Substring(7, formula.Length - 9);
            Assert.Equal(xml, File.ReadAllText(path));
            // The width is the count of data models, and the height is always two rows: a header
            // and a row of values.
            Assert.Equal(new Size(3, 2), dimensions);

            // For a size of 3 by 2, the expected text is the formula followed by two tabs and one
            // newline.
            Assert.Equal(formula + "\t\t\n", new DragAndDropIndicatesSize(tempFile, dimensions).RepresentRawData());
            File.Delete(path);
        }
    }
}
