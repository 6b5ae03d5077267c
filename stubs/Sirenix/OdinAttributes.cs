// Stand-in for Sirenix Odin Inspector: the inspector attributes src puts on fields (editor layout only, no effect here).
using System;

namespace Sirenix.OdinInspector
{
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group) { }
    }

    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(float order) { }
    }

    public class PropertySpaceAttribute : Attribute
    {
        public PropertySpaceAttribute(float spaceBefore, float spaceAfter) { }
    }
}
