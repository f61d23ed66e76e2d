// Stand-in for Unity's UI package (UnityEngine.UI): Graphic with its colour and material, and Image.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		[SerializeField] private Material _material;

		public Color color = Color.white;

		public Material material
		{
			// With none set, each graphic makes its own here; Unity returns a shared default.
			get => _material ??= new Material { name = name };
			set => _material = value;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
