using System.Windows;
using System.Windows.Media;

namespace Toolbox
{
    public static class VisualTreeWalker
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual tree, starting above the element given.
        /// Null where there is none or the element is null.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return (T)parent;
        }
    }
}
