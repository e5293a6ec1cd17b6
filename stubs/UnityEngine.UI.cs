// Stand-in for Unity's UI package (UnityEngine.UI): the Text and Image components the scripts set.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		float fill = 1;
		public Sprite sprite;

		/// <summary>Clamped to 0-1, as Unity's is.</summary>
		public float fillAmount
		{
			get => fill;
			set => fill = Mathf.Clamp(value, 0, 1);
		}
	}
}
