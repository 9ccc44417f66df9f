// Stand-in for Unity's Range attribute: inspector slider limits, unused at run time.
namespace UnityEngine
{
	public class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
