// Stand-in for Candlelight HyperTextStyles: the style asset; only its font is set by src.
using UnityEngine;

namespace Candlelight.UI
{
    public class HyperTextStyles : ScriptableObject
    {
        public Font Font;
    }
}
