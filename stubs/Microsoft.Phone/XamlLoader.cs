// Stand-in for Silverlight's XAML parser: builds an embedded XAML file onto its component, the way
// Application.LoadComponent does on the phone.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        // Where the default (presentation) namespace's types live.
        private static readonly string[] PresentationNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media" };

        internal static void Load(object component, Stream xaml)
        {
            Build(component, XDocument.Load(xaml).Root, component);
        }

        // Sets the element's attributes on target and adds its children to it. Names are registered
        // with the component and events are handled by the component's methods.
        private static void Build(object target, XElement element, object component)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                int dot = name.IndexOf('.');
                // Only x:Name goes into the component's names for FindName. A plain Name attribute
                // is just set as a property below, though Silverlight registers it the same way.
                if (attribute.Name.NamespaceName == XamlNamespace)
                {
                    // x:Class names the component itself
                    if (name == "Name")
                    {
                        ((FrameworkElement)target).Name = attribute.Value;
                        ((FrameworkElement)component).Names[attribute.Value] = target;
                    }
                }
                else if (dot > 0)
                {
                    // Attached property, such as Grid.Row
                    MethodInfo setter = ResolveType(XName.Get(name.Substring(0, dot), element.GetDefaultNamespace().NamespaceName)).GetMethod("Set" + name.Substring(dot + 1));
                    setter.Invoke(null, new object[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (target.GetType().GetEvent(name) != null)
                {
                    EventInfo e = target.GetType().GetEvent(name);
                    MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, handler));
                }
                else
                {
                    // Markup extensions such as {Binding} or {StaticResource} are not evaluated.
                    // The text is converted as it stands.
                    PropertyInfo property = target.GetType().GetProperty(name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }

            // Text between tags is not read, only child elements. Silverlight makes such text
            // content, such as a TextBlock's text.
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (dot > 0)
                {
                    // Property element: its children fill a collection or give the value
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(dot + 1));
                    foreach (XElement item in child.Elements())
                    {
                        object value = Create(item, component);
                        IList list = property.GetValue(target) as IList;
                        if (list != null)
                        {
                            list.Add(value);
                        }
                        else
                        {
                            property.SetValue(target, value);
                        }
                    }
                }
                else if (target is Controls.Panel)
                {
                    ((Controls.Panel)target).Children.Add((UIElement)Create(child, component));
                }
                else
                {
                    ((Controls.ContentControl)target).Content = Create(child, component);
                }
            }
        }

        private static object Create(XElement element, object component)
        {
            object target = Activator.CreateInstance(ResolveType(element.Name));
            Build(target, element, component);
            return target;
        }

        // "clr-namespace:Namespace;assembly=Assembly", or the presentation namespace.
        private static Type ResolveType(XName name)
        {
            const string Clr = "clr-namespace:";
            if (name.NamespaceName.StartsWith(Clr, StringComparison.Ordinal))
            {
                string[] parts = name.NamespaceName.Substring(Clr.Length).Split(";assembly=");
                return Type.GetType(parts[0] + "." + name.LocalName + ", " + parts[1], true);
            }
            return PresentationNamespaces.Select(n => typeof(UIElement).Assembly.GetType(n + "." + name.LocalName)).First(t => t != null);
        }

        private static object Convert(string value, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type == typeof(Thickness))
            {
                // Only one or four lengths are read. Silverlight also takes two: left and right,
                // then top and bottom.
                double[] lengths = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return lengths.Length == 1 ? new Thickness(lengths[0]) : new Thickness(lengths[0], lengths[1], lengths[2], lengths[3]);
            }
            return type == typeof(object) ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
