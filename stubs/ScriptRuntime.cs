// Stand-in for the script runtime the game's scripts were compiled against (UnityScript.Lang): only
// the members the scripts call.

namespace UnityScript.Lang
{
	public class Array
	{
		readonly object[] items;
		public Array(object[] items) { this.items = items; }
		public object this[int index] { get { return items[index]; } }
	}
}
