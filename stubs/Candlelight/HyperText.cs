// Stand-in for Candlelight HyperText: a UI Text whose markup is kept as plain text.
namespace Candlelight.UI
{
    public class HyperText : UnityEngine.UI.Text
    {
    }
}
