// Stand-in for the UnityEngine.UI.Extensions grayscale effect (the project's variant): nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UIGrayscaleEffect : MonoBehaviour
    {
        // 0 = full colour, 1 = grey.
        public float Grayscale { get; private set; }

        public void SetGrayscale(float amount)
        {
            Grayscale = amount;
        }
    }
}
