/*
 * Exposes the element to drag and takes the handler that starts dragging.
 */
using System.Windows;
using System.Windows.Input;

namespace ElriVel
{
    public interface IDraggable
    {
        MouseEventHandler DragAndDropEvent { set; }

        FrameworkElement DraggedElement { get; }
    }
}
