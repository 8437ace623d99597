// Stand-in for the Odin Inspector attributes (Sirenix.OdinInspector): editor-only, they draw
// nothing here.
using System;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType { Info, Error }

    public enum ButtonSizes { Small }

    public class ValidateInputAttribute : Attribute
    {
        /// <summary>
        /// The arguments are dropped here; Odin's attribute keeps them in fields for its inspector.
        /// </summary>
        public ValidateInputAttribute(string condition, string defaultMessage, InfoMessageType messageType) { }
    }

    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName) { }
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition) { }
    }

    public class InfoBoxAttribute : Attribute
    {
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType) { }
    }

    public class TableColumnWidthAttribute : Attribute
    {
        public TableColumnWidthAttribute(int width) { }
    }

    public class TableListAttribute : Attribute { }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(ButtonSizes size) { }
    }

    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b) { }
    }
}
