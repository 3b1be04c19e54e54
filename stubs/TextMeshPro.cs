// Stand-in for TextMeshPro (namespace TMPro): not TextMeshPro, only the text that UISpinButton sets.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}
