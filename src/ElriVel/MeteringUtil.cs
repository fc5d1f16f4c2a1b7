/*
 * Builds a usage-metering tag from a template title and an action and sends it asynchronously. The
 * title loses spaces and listed punctuation, gains the NavPane_ prefix and an action suffix, so
 * title "P&L (USD)" with DragDropCell becomes NavPane_PLUSD_dragDropCell. None and any unlisted
 * value add no suffix.
 */
using System.Text.RegularExpressions;
using ApiV3DataAdaptor.Metering;

namespace ElriVel
{
    public class MeteringUtil
    {
        public static void SendMeteringTail(string templateTitleOrAlternate, MeteringAction meteringAction)
        { 
            // some templates have a non-alphanumeric title; replace those chars with ""
            templateTitleOrAlternate = Regex.Replace(templateTitleOrAlternate, @"[ .&,()'%\/]", string.Empty);

            string meteringTail = "NavPane_" + templateTitleOrAlternate;

            switch (meteringAction)
            {
                case MeteringAction.LoadedTemplate:
                        meteringTail += "_loadedTemplate";
                    break;
                case MeteringAction.DragDropIcon:
                    meteringTail += "_dragDropIcon";
                    break;
                case MeteringAction.DragDropCell:
                    meteringTail += "_dragDropCell";
                    break;
                case MeteringAction.ItemClick:
                    meteringTail += "_click";
                    break;
                default:
                    break;
            }
            ToolMetering.SendMeteringTailAsync(meteringTail);
        }

        public enum MeteringAction
        {
            LoadedTemplate,
            DragDropIcon,
            DragDropCell,
            ItemClick,
            None
        }
    }
}
