public static class SmartFox
{
	//stores instance of connection to smartfox
	//it's made static, because it's used in many
	//parts of code
	static SmartFoxClientAPI.SmartFoxClient smartFox = null;
	
	//used to access smartfox instance
	public static SmartFoxClientAPI.SmartFoxClient Connection
	{
		get
		{
			return smartFox;
		}
		set
		{
			smartFox = value;
		}
	}
	
	//is smartfox initialized?
	//we need this to prevent NPE in scripts
	public static bool IsInitialized()
	{
		// Connection stays null until a caller assigns it, so check this first.
		return smartFox != null;
	}
}
