// Stands in for the Unity engine's UI Toolkit: a document built from a UXML file, elements, labels and buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    public enum DisplayStyle
    {
        Flex,
        None,
    }

    public struct StyleEnum<T> where T : struct, IConvertible
    {
        public T value { get; set; }

        public StyleEnum(T value) => this.value = value;

        public static implicit operator StyleEnum<T>(T value) => new(value);
    }

    public interface IStyle
    {
        StyleEnum<DisplayStyle> display { get; set; }
    }

    public class VisualElement
    {
        private sealed class InlineStyle : IStyle
        {
            public StyleEnum<DisplayStyle> display { get; set; }
        }

        private readonly List<VisualElement> _children = new();

        public string name { get; set; }
        public VisualElement parent { get; private set; }
        public IStyle style { get; } = new InlineStyle();

        public void Add(VisualElement child)
        {
            child.parent = this;
            _children.Add(child);
        }

        public IEnumerable<VisualElement> Children() => _children;
    }

    public class TextElement : VisualElement
    {
        public string text { get; set; } = "";
    }

    public class Label : TextElement
    {
    }

    public class Button : TextElement
    {
        public event Action clicked;

        /// <summary>
        /// The host's pointer: clicks the button if it and its parents are displayed.
        /// </summary>
        public bool Click()
        {
            for (VisualElement e = this; e != null; e = e.parent)
                if (e.style.display.value == DisplayStyle.None)
                    return false;
            clicked?.Invoke();
            return true;
        }
    }

    public static class UQueryExtensions
    {
        /// <summary>
        /// The first element, this one or below it, of that type and name.
        /// </summary>
        public static T Q<T>(this VisualElement e, string name = null) where T : VisualElement
        {
            if (e is T match && (name == null || e.name == name))
                return match;
            return e.Children().Select(c => c.Q<T>(name)).FirstOrDefault(found => found != null);
        }
    }

    /// <summary>
    /// A UXML file: VisualElement, Label and Button elements with name, text and an inline
    /// <c>display: none</c>.
    /// </summary>
    public class VisualTreeAsset : Object
    {
        private XElement _uxml;

        public static VisualTreeAsset Load(string path) => new() { _uxml = XDocument.Load(path).Root, name = path };

        public VisualElement CloneTree() => Build(_uxml);

        private static VisualElement Build(XElement node)
        {
            // Other element names build a plain VisualElement here, and only an inline display:
            // none is read from style. UI Toolkit builds each UXML element type and applies every
            // style.
            VisualElement element = node.Name.LocalName switch
            {
                "Label" => new Label(),
                "Button" => new Button(),
                _ => new VisualElement(),
            };
            element.name = (string)node.Attribute("name");
            if (element is TextElement text)
                text.text = (string)node.Attribute("text") ?? "";
            string style = ((string)node.Attribute("style") ?? "").Replace(" ", "");
            if (style.Contains("display:none"))
                element.style.display = DisplayStyle.None;
            foreach (var child in node.Elements())
                element.Add(Build(child));
            return element;
        }
    }

    public class UIDocument : MonoBehaviour
    {
        private VisualElement _root;

        public VisualTreeAsset visualTreeAsset { get; set; }
        /// <summary>
        /// This stub clones the asset on first read, so it throws with no asset; Unity's UIDocument
        /// has a root without one.
        /// </summary>
        public VisualElement rootVisualElement => _root ??= visualTreeAsset.CloneTree();
    }
}
