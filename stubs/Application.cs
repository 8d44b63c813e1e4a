// Stands in for the Windows Phone 8 platform: the application's packaged files and the loader of
// the views that the build embeds (see Xaml.targets).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        /// <summary>
        /// A relative Uri names a file packaged with the app, under its folder; null when there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString.TrimStart('/'));
            if (!File.Exists(path)) return null;
            return new StreamResourceInfo(File.OpenRead(path));
        }

        /// <summary>
        /// Loads the view "/Assembly;component/Name.xaml" embedded in that assembly into the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new string[] { ";component/" }, StringSplitOptions.None);
            Dictionary<string, object> names = new Dictionary<string, object>();
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                UserControl root = (UserControl)component;
                root.names = names;
                // Only the root's single child element is built, and only element types of
                // System.Windows.Controls. Attribute values are converted as plain text, so a
                // markup extension such as {Binding} or a property element is not handled, unlike
                // the platform's XAML reader.
                root.Content = Build(XDocument.Load(stream).Root.Elements().Single(), component, names);
            }
        }

        private static UIElement Build(XElement node, object component, Dictionary<string, object> names)
        {
            Type type = typeof(Panel).Assembly.GetType("System.Windows.Controls." + node.Name.LocalName);
            FrameworkElement element = (FrameworkElement)Activator.CreateInstance(type);
            element.names = names;
            foreach (XAttribute attribute in node.Attributes())
            {
                string name = attribute.Name.LocalName;
                EventInfo handler = type.GetEvent(name);
                if (attribute.IsNamespaceDeclaration) continue;
                if (name == "Name")
                {
                    element.Name = attribute.Value;
                    names[attribute.Value] = element;
                }
                else if (handler != null)
                    handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else
                {
                    PropertyInfo property = type.GetProperty(name);
                    property.SetValue(element, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in node.Elements())
                ((Panel)element).Children.Add(Build(child, component, names));
            return element;
        }

        private static object Convert(string text, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(text, UriKind.Relative));
            if (type.IsAssignableFrom(typeof(string))) return text;
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
