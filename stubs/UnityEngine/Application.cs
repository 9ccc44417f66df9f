// Stand-in for Unity's Application: LoadLevel only prints the request.
namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(string name) { System.Console.WriteLine("LoadLevel " + name); }
	}
}
