using UnityEngine.UIElements;

namespace ixtador.brasatra
{
    /// <summary>
    /// Shows and hides UI elements through their inline display style.
    /// </summary>
    public static class VisualElementExtensions
    {
        public static void Show(this VisualElement element)
        {
            element.style.display = DisplayStyle.Flex;
        }

        public static void Hide(this VisualElement element)
        {
            element.style.display = DisplayStyle.None;
        }

        public static bool IsVisible(this VisualElement element)
        {
            return element.style.display.value == DisplayStyle.Flex;
        }
    }
}
