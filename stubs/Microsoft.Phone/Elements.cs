// Stand-in for Silverlight's element tree (System.Windows.dll on the phone): the elements the game's
// XAML names, with the properties it sets. Nothing is drawn; visibility and layout values are kept.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class DependencyObject
    {
        private static readonly Dispatcher UIDispatcher = new Dispatcher();

        public Dispatcher Dispatcher
        {
            get { return UIDispatcher; }
        }
    }

    public class UIElement : DependencyObject
    {
        // Grid's attached properties, by name.
        internal readonly Dictionary<string, int> Attached = new Dictionary<string, int>();

        private Visibility visibility;

        // As on the phone, an element may be changed on the UI thread alone.
        public Visibility Visibility
        {
            // Reads are allowed from any thread here, and the other properties have no thread
            // check at all. Silverlight throws the same exception for any such access off the UI
            // thread.
            get { return visibility; }
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    throw new UnauthorizedAccessException("Invalid cross-thread access.");
                }
                visibility = value;
            }
        }

        public Transform RenderTransform { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        // The x:Name'd elements of the XAML this element was loaded from.
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public string Name { get; set; }

        public Thickness Margin { get; set; }

        /// <summary>
        /// Only the names that XAML loading registered on this component are found. Silverlight
        /// searches the namescope from any element in the tree.
        /// </summary>
        public object FindName(string name)
        {
            object element;
            return Names.TryGetValue(name, out element) ? element : null;
        }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        /// <summary>
        /// A plain list. Unlike Silverlight's collection, it lets one element be added to two
        /// panels and gives no element a parent.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Canvas : Panel
    {
    }

    public class RowDefinition
    {
    }

    public class ColumnDefinition
    {
    }

    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        public static void SetRow(UIElement element, int value)
        {
            element.Attached["Row"] = value;
        }

        public static void SetRowSpan(UIElement element, int value)
        {
            element.Attached["RowSpan"] = value;
        }

        public static void SetColumn(UIElement element, int value)
        {
            element.Attached["Column"] = value;
        }

        public static void SetColumnSpan(UIElement element, int value)
        {
            element.Attached["ColumnSpan"] = value;
        }
    }

    public class Control : FrameworkElement
    {
        public Thickness BorderThickness { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        // A tap on the button.
        public void OnClick()
        {
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
    }
}

namespace System.Windows.Shapes
{
    public class Path : FrameworkElement
    {
    }
}

namespace System.Windows.Media
{
    public class Transform
    {
    }

    public class CompositeTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
    }
}
