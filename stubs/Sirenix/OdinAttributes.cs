// Stand-in for Sirenix Odin Inspector: the inspector attributes src puts on fields (editor layout only, no effect here).
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(float order) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PropertySpaceAttribute : Attribute
    {
        public PropertySpaceAttribute(float spaceBefore, float spaceAfter) { }
    }
}
