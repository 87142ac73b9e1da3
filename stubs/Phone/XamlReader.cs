// Stand-in for Silverlight's XAML parser, as Application.LoadComponent and navigation run it: it
// creates the elements that a XAML file names, sets each x:Name field of the component, hooks each
// event attribute to the component's handler of that name, fills the collections and dictionaries
// of property elements, and sets plain values and {Binding Path=…, Source={StaticResource …}}.
// The phone's theme (fonts, styles, margins) belongs to the renderer: an attribute
// for which the stand-in type has no member is skipped.
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    internal class XamlReader
    {
        public static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly object component;

        private XamlReader(object component)
        {
            this.component = component;
        }

        // The root element of a XAML file embedded in an assembly, or null.
        public static XElement Find(Assembly assembly, string path)
        {
            using (Stream xaml = assembly.GetManifestResourceStream(path))
                return xaml == null ? null : XDocument.Load(xaml).Root;
        }

        public static void Load(object component, XElement root)
        {
            new XamlReader(component).Fill(component, root);
        }

        private void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                int dot = name.IndexOf('.');
                if (attribute.Name == X + "Name")
                {
                    component.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(component, target);
                    Set(target, "Name", attribute.Value);
                }
                else if (attribute.Name.Namespace == X)
                {
                }
                else if (dot > 0)
                {
                    // an attached property, such as shell:SystemTray.IsVisible: its owner's static Set method
                    XNamespace owner = attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : attribute.Name.Namespace;
                    MethodInfo setter = Resolve(owner, name.Substring(0, dot))?.GetMethod("Set" + name.Substring(dot + 1));
                    setter?.Invoke(null, new[] { target, Value(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (target.GetType().GetEvent(name) is EventInfo handler)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                }
                else
                {
                    Set(target, name, attribute.Value);
                }
            }

            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    object content = Create(child);
                    if (target is Controls.Panel panel)
                        panel.Children.Add((UIElement)content);
                    else
                        ((Controls.ContentControl)target).Content = content;
                    continue;
                }

                // a property element: items of a collection or, by their x:Key, of a dictionary
                object collection = target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1))?.GetValue(target);
                foreach (XElement item in collection == null ? Enumerable.Empty<XElement>() : child.Elements())
                {
                    if (collection is IDictionary dictionary)
                        dictionary.Add(item.Attribute(X + "Key").Value, Create(item));
                    else
                        ((IList)collection).Add(Create(item));
                }
            }
        }

        private object Create(XElement element)
        {
            Type type = Resolve(element.Name.Namespace, element.Name.LocalName)
                ?? throw new InvalidOperationException("No type for the XAML element " + element.Name);
            object created = Activator.CreateInstance(type);
            Fill(created, element);
            return created;
        }

        private static Type Resolve(XNamespace xmlns, string name)
        {
            string clr = xmlns.NamespaceName.StartsWith("clr-namespace:")
                ? xmlns.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0]
                : "System.Windows.Controls";
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(clr + "." + name)).FirstOrDefault(t => t != null);
        }

        private static void Set(object target, string name, string text)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property != null && property.CanWrite)
                property.SetValue(target, Value(text, property.PropertyType));
        }

        private static object Value(string text, Type type)
        {
            Match binding = Regex.Match(text, @"^\{Binding (?:Path=)?([\w.]+), Source=\{StaticResource (\w+)\}\}$");
            if (binding.Success)
                return binding.Groups[1].Value.Split('.').Aggregate(
                    Application.Current.Resources[binding.Groups[2].Value],
                    (source, step) => source.GetType().GetProperty(step).GetValue(source));

            return type == typeof(object) ? text : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
