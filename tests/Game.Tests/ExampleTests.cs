using Xunit;

// The start (example/Program.cs) plays stage 1, level 1 from the loading scene to the result.
public class ExampleTests
{
	public ExampleTests() { TestHost.Reset(); }

	[Fact]
	public void ExamplePlaysTheFirstLevelToAWin()
	{
		Assert.Equal(0, Program.Main(new string[0]));
		Assert.True(SHUtility.isLevelUnlocked(0, 1));
	}
}
