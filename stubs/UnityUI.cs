// Stands in for the engine's UI package (UnityEngine.UI): Text, Button and Image components.
// A plain runtime that lets the scripts run, not the engine.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value) return;
                m_Text = value;
                if (gameObject != null && gameObject.live) Engine.Say("text " + name + ": " + value);
            }
        }

        public Color color { get; set; } = Color.black;
    }

    public class Button : MonoBehaviour
    {
        bool m_Interactable = true;

        // The method its scene wires it to (a scene file's On Click entry).
        public System.Action onClick;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (gameObject != null && gameObject.live) Engine.Say("button " + name + (value ? " enabled" : " disabled"));
            }
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
