// Stand-in for the visual tree helper of a third-party WPF control suite, which cannot be had here.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// Every visual descendant of the element that is a T, parents before their children.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                {
                    yield return match;
                }

                foreach (var descendant in child.ChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
