// Stand-in for TextMesh Pro (TMPro): a text graphic with its text and font size.
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		public string text = "";
		public float fontSize = 36f;
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
