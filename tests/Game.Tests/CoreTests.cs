/*
 * Checks the cache, the formatters and the level-progress helpers on fixed inputs, each test
 * starting from state cleared by TestHost.Reset. Later progress queries depend on the unlocks and
 * stars set earlier in the same test.
 */
using UnityEngine;
using Xunit;

// Jobs 30 (file cache), 31 (formatting) and SHUtility's level progress rules.
public class CoreTests
{
	public CoreTests() { TestHost.Reset(); }

	[Fact]
	public void CacheRoundTripsTextAndTextureUnderMd5KeyAndExpiresAndDeletes()
	{
		// The cache file name is the hex MD5 digest of the key, so "abc" maps to its standard
		// digest.
		Assert.EndsWith("/" + "900150983cd24fb0d6963f7d28e17f72", SHCache.pathForKey("abc"));
		Assert.Null(SHCache.textsForKey("k"));
		Assert.True(SHCache.isFileExpired("k", 60));
		SHCache.cacheTexts("hello", "k");
		Assert.Equal("hello", SHCache.textsForKey("k"));
		Assert.False(SHCache.isFileExpired("k", 60));
		// A negative age limit counts even a freshly written file as expired.
		Assert.True(SHCache.isFileExpired("k", -1));
		SHCache.cacheTexture(new Texture2D(4, 3), "pic");
		Texture2D back = SHCache.textureForKey("pic", 2, 2);
		Assert.Equal(4, back.width);
		Assert.Equal(3, back.height);
		SHCache.deleteCache("k");
		Assert.False(SHCache.isFileExist("k"));
		Assert.True(SHCache.isFileExist("pic"));
	}

	[Fact]
	public void FormattersGiveTimesAndShortenedAmounts()
	{
		Assert.Equal("01:15", SHFormatter.TimeFormat(75));
		Assert.Equal("01:01:05", SHFormatter.TimeFormat(3665));
		// 1234567 does not fit a limit of 6, so it shows in thousands, rounded to 1,235K. With 4
		// even that is too long, and it drops to millions, 1M.
		Assert.Equal("1,235K", SHFormatter.CurrencyFormat(1234567, 6));
		Assert.Equal("1M", SHFormatter.CurrencyFormat(1234567, 4));
		Assert.Equal("1,234", SHFormatter.CurrencyFormat(1234, 6));
		Assert.Equal("0", SHFormatter.CurrencyFormat(0, 6));
		Assert.Equal("1,235K", SHUpdateMoney.ToCurrencyFormat(1234567, 6));
		Assert.Equal("1234567", SHUpdateMoney.ToCurrencyFormat(1234567));
		Assert.Equal("01:15.50", SHUtility.GetTimeStr(75.5f));
	}

	[Fact]
	public void ProgressOpensNextLevelAndStageAndCountsStars()
	{
		Assert.True(SHUtility.isLevelUnlocked(0, 0));
		Assert.False(SHUtility.isLevelUnlocked(0, 1));
		Assert.False(SHUtility.isSceneUnlocked(1));
		int stage = 0, level = 0;
		SHUtility.getNextLevel(0, 9, ref stage, ref level);
		Assert.Equal(1, stage);
		Assert.Equal(0, level);
		SHUtility.unlockLevel(stage, level);
		Assert.True(SHUtility.isSceneUnlocked(1));
		// After the last level of the last stage there is no next level, reported as -1, -1.
		SHUtility.getNextLevel(SHConstant.scenes - 1, SHConstant.levels - 1, ref stage, ref level);
		Assert.Equal(-1, stage);
		Assert.Equal(-1, level);
		SHUtility.setLevelStar(0, 0, 3);
		SHUtility.setLevelStar(0, 1, 2);
		SHUtility.setLevelStar(1, 0, 1);
		// Stage 0 holds 3 + 2 = 5 stars, and the game total adds stage 1's single star for 6.
		Assert.Equal(5, SHUtility.getSceneStars(0));
		Assert.Equal(6, SHUtility.getGameStars());
	}
}
