// A plain stand-in for Silverlight's XAML parser: builds a component's elements from its embedded XAML.
// An element becomes an instance of the type its XML namespace names; an attribute hooks an event to the component's
// method of that name or sets a property from text; x:Name registers the element for FindName.
// Bindings and other {…} values, attached properties, and what the stand-in has no type or member for are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string ClrNamespace = "clr-namespace:";

        public static void Load(object component, Stream xaml)
        {
            var loader = new Loader { Component = component };
            loader.Apply(component, XDocument.Load(xaml).Root);
            var root = component as FrameworkElement;
            if (root != null)
            {
                root.NameScope = loader.Names;
                root.LoadedElements = loader.Elements;
            }
        }

        private class Loader
        {
            public object Component;
            public readonly Dictionary<string, object> Names = new Dictionary<string, object>();
            public readonly List<FrameworkElement> Elements = new List<FrameworkElement>();

            public void Apply(object target, XElement element)
            {
                var type = target.GetType();
                foreach (var attribute in element.Attributes())
                {
                    var name = attribute.Name.LocalName;
                    // A repeated x:Name overwrites the earlier entry here, where Silverlight
                    // rejects a duplicate name in one namescope.
                    if (attribute.Name == X + "Name")
                        Names[attribute.Value] = target;
                    if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None
                        || name.Contains(".") || attribute.Value.StartsWith("{"))
                        continue;

                    var eventInfo = type.GetEvent(name);
                    var property = type.GetProperty(name);
                    if (eventInfo != null)
                        eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, Component, attribute.Value));
                    else if (property != null && property.CanWrite)
                        property.SetValue(target, FromText(attribute.Value, property.PropertyType));
                }

                foreach (var child in element.Elements())
                {
                    var dot = child.Name.LocalName.IndexOf('.');
                    if (dot < 0)
                    {
                        AddChild(target, Create(child));
                        continue;
                    }

                    var property = type.GetProperty(child.Name.LocalName.Substring(dot + 1));
                    if (property == null)
                        continue;
                    var list = property.GetValue(target) as IList;
                    foreach (var value in child.Elements().Select(Create).Where(v => v != null))
                    {
                        if (list != null)
                            list.Add(value);
                        else
                            property.SetValue(target, value);
                    }
                }
            }

            private object Create(XElement element)
            {
                var type = TypeOf(element.Name);
                // An element whose type isn't found is dropped along with its children, where
                // Silverlight fails the load with a XamlParseException.
                if (type == null)
                    return null;

                var instance = Activator.CreateInstance(type);
                var frameworkElement = instance as FrameworkElement;
                if (frameworkElement != null)
                    Elements.Add(frameworkElement);
                Apply(instance, element);
                return instance;
            }

            private static void AddChild(object parent, object child)
            {
                if (child == null)
                    return;
                var type = parent.GetType();
                // The target is picked by property name (Children, then Items, then Content), not
                // by Silverlight's ContentProperty attribute, so a parent with none of these drops
                // the child.
                var children = type.GetProperty("Children") ?? type.GetProperty("Items");
                var content = type.GetProperty("Content");
                if (children != null)
                    ((IList) children.GetValue(parent)).Add(child);
                else if (content != null)
                    content.SetValue(parent, child);
            }

            private static Type TypeOf(XName name)
            {
                var xmlNamespace = name.NamespaceName;
                if (xmlNamespace == Presentation)
                {
                    var stubs = typeof(Application).Assembly;
                    return stubs.GetType("System.Windows." + name.LocalName) ?? stubs.GetType("System.Windows.Controls." + name.LocalName);
                }
                if (!xmlNamespace.StartsWith(ClrNamespace))
                    return null;

                var fullName = xmlNamespace.Substring(ClrNamespace.Length).Split(';')[0] + "." + name.LocalName;
                return AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(fullName))
                    .FirstOrDefault(t => t != null);
            }

            private static object FromText(string text, Type type)
            {
                if (type.IsEnum)
                    return Enum.Parse(type, text);
                // Only enums and IConvertible types convert. Text for a type such as Thickness or
                // Brush throws here, where Silverlight applies its type converters.
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
        }
    }
}
