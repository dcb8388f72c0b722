// Stands in for TextMesh Pro (TMPro): TMP_Text, TextMeshPro, TextMeshProUGUI, VertexGradient.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct VertexGradient
    {
        /// <summary>
        /// Discards its colors, while TextMesh Pro's struct stores them in its corner fields.
        /// </summary>
        public VertexGradient(Color topLeft, Color topRight, Color bottomLeft, Color bottomRight)
        {
        }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] Color32 m_faceColor = new Color32(255, 255, 255, 255);
        [SerializeField] VertexGradient m_fontColorGradient;
        [SerializeField] bool m_enableVertexGradient;

        public virtual string text { get => m_text; set => m_text = value; }
        public Color32 faceColor { get => m_faceColor; set => m_faceColor = value; }
        public VertexGradient colorGradient { set => m_fontColorGradient = value; }
        public bool enableVertexGradient { set => m_enableVertexGradient = value; }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
