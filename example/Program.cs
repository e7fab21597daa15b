// The start: does the host's (Unity's) part for the game's scripts.
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.RegisterAll();
		return 0;
	}
}
