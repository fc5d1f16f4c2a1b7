// Stand-in for the report data model, the report layout's size calculation and the usage-metering
// service that the drag and drop and metering code call.
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using ExpressData;

namespace ExpressData
{
    [XmlInclude(typeof(TWidget))]
    public class TTable
    {
        public TWidgetSettings Settings { get; set; }

        public TWidgetLayout WidgetLayout { get; set; }

        public TDataModels DataModels { get; set; }
    }

    public class TWidget : TTable
    {
    }

    public class TWidgetSettings
    {
    }

    public class TWidgetLayout
    {
        public string DynamicTitle { get; set; }
    }

    public class TDataModels
    {
        public TDataModel[] DataModel { get; set; }
    }

    public class TDataModel
    {
    }
}

namespace Bloomberg.ExpressData
{
    public static class ExpressData
    {
        /// <summary>
        /// Stands in for the report layout: one column for each data model of the table in the
        /// file, and two rows, a header above a row of values.
        /// </summary>
        public static Size CalculateReportSizeFromXmlFile(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TTable));
            TTable table;
            using (StreamReader reader = new StreamReader(path))
            {
                table = (TTable)serializer.Deserialize(reader);
            }
            int columns = (table.DataModels == null || table.DataModels.DataModel == null) ? 0 : table.DataModels.DataModel.Length;
            return new Size(columns, 2);
        }
    }
}

namespace ApiV3DataAdaptor.Metering
{
    public static class ToolMetering
    {
        /// <summary>
        /// Stands in for the usage-metering service: writes the tail to the console.
        /// </summary>
        public static void SendMeteringTailAsync(string tail)
        {
            Console.WriteLine("metering: " + tail);
        }
    }
}
