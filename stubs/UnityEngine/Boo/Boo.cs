// Stand-in of the Boo runtime library the scripts import: its hash table.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}
