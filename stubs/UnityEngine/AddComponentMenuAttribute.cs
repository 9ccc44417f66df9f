// Stand-in for Unity's AddComponentMenu attribute: editor menu path, unused at run time.
namespace UnityEngine
{
	public class AddComponentMenuAttribute : System.Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
