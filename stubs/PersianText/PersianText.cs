// Stand-in for the PersianText plugin component (a UI Text with Persian shaping): shaping leaves
// the text unchanged. Setting _rawText shows on the next enable, as the callers rely on.
namespace UnityEngine.UI
{
    public class PersianText : Text
    {
        public static bool _enablePersianFix;

        public string _rawText;

        public override string text
        {
            get { return base.text; }
            set { _rawText = value; base.text = value; }
        }

        public void SetText(string text = "")
        {
            this.text = text;
        }

        void OnEnable()
        {
            if (_rawText != null)
                base.text = _rawText;
        }
    }
}
