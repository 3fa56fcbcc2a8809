// Stand-in for UnityEngine.UI Graphic, Text and Image: they hold the values the scripts set and describe them for the host's screen; nothing is drawn.
using System.Globalization;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        internal static string Number(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        internal string ColorNote()
        {
            Color c = m_Color;
            // Opaque white, the default, adds nothing to the description. Any other color is
            // written as r,g,b,a to at most three decimals.
            if (c.r == 1f && c.g == 1f && c.b == 1f && c.a == 1f) return "";
            return " color " + Number(c.r) + "," + Number(c.g) + "," + Number(c.b) + "," + Number(c.a);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public string Describe()
        {
            return m_Text;
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public string Describe()
        {
            string s = m_Sprite ? m_Sprite.name : "no sprite";
            if (m_FillAmount != 1f) s += " fill " + Number(m_FillAmount);
            return s + ColorNote();
        }
    }
}
