// Stands in for the Windows Phone 8 platform: the core of System.Windows that the library calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public enum Visibility { Visible, Collapsed }

    public enum MessageBoxResult { None, OK, Cancel }

    public class DependencyPropertyChangedEventArgs
    {
        public DependencyPropertyChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            PropertyChangedCallback = propertyChangedCallback;
        }

        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public class DependencyProperty
    {
        internal object DefaultValue;
        internal PropertyMetadata Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            DependencyProperty property = new DependencyProperty();
            property.DefaultValue = propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
            property.Metadata = typeMetadata;
            return property;
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        /// <summary>
        /// Any value is stored as given, where the platform throws on one that does not fit the
        /// property's type.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            object oldValue = GetValue(dp);
            values[dp] = value;
            if (!Equals(oldValue, value) && dp.Metadata != null && dp.Metadata.PropertyChangedCallback != null)
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(oldValue, value));
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public event EventHandler<ManipulationStartedEventArgs> ManipulationStarted;

        /// <summary>
        /// A finger touching this element: the event goes to the element, then up through its
        /// parents until a handler marks it handled.
        /// </summary>
        public void RaiseManipulationStarted()
        {
            ManipulationStartedEventArgs e = new ManipulationStartedEventArgs();
            for (UIElement element = this; element != null && !e.Handled; element = ((FrameworkElement)element).Parent as UIElement)
            {
                if (element.ManipulationStarted != null) element.ManipulationStarted(element, e);
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> names;

        public string Name { get; set; }
        public object Tag { get; set; }
        public DependencyObject Parent { get; internal set; }

        public object FindName(string name)
        {
            object element = null;
            if (names != null) names.TryGetValue(name, out element);
            return element;
        }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Prints the text and returns OK at once, whereas the platform shows a dialog and waits
        /// for the user.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Input
{
    public class ManipulationStartedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}
