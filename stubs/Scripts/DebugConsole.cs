// Plain replacement of the third-party DebugConsole script, written from its one caller: WatchVar
// (src/DebugVar.cs) registers itself by name. It keeps the watched variables; drawing them is the
// real console's business and is left out.
using System.Collections.Generic;

public class DebugConsole
{
	static readonly Dictionary<string, WatchVar> s_WatchVars = new Dictionary<string, WatchVar>();

	/// <summary>A later variable registered under the same name replaces the earlier one.</summary>
	public static void RegisterWatchVar( string name, WatchVar v )
	{
		s_WatchVars[ name ] = v;
	}
}
