/*
 * Attaches a help string to any WPF element through an attached dependency property and hands it
 * to the host's help display. ShowHelp reads whatever SetHelpString or XAML stored; an element
 * without one passes null.
 */
using Bloomberg.Util;
using System.Windows;

namespace ElriVel
{
    public static class HelpProvider
    {
        private static readonly DependencyProperty HelpStringProperty =
            DependencyProperty.RegisterAttached("HelpString",
                                                typeof(string),
                                                typeof(HelpProvider));

        public static void ShowHelp(FrameworkElement sender)
        {
            BofaddinImports.OFCUI_ShowHelp(GetHelpString(sender));
        }

        public static string GetHelpString(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpStringProperty);
        }


        public static void SetHelpString(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStringProperty, value);
        }
    }
}
