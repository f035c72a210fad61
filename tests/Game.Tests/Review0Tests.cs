using UnityEngine;
using Xunit;

// Mends from the comment review of the gun levels and the gun master achievement.
public class Review0Tests : EngineTest
{
	// Buying a gun of category 4 seeds its kills at that category's threshold (1000, the last
	// one), which must open it at the top level, not at level 0.
	[Fact]
	public void BoughtCategoryFourGun_OpensAtMaxLevel()
	{
		GunData gun = GameManager.instance.GetGunData("Thompson");
		gun.Purchase = true;

		GunData bought = GameManager.instance.GetGunData("Thompson");
		Assert.True(bought.IsMaxLevel());
		Assert.Equal(bought.iMaxLevel, bought.Level);
		Assert.Equal(bought.iMaxLevel, bought.GetLevel(1000));
	}

	// The result screen's gun master count covers categories 1 to 5, so a mastered set-5 gun
	// counts and clears the first gun master achievement.
	[Fact]
	public void MasteredSetFiveGun_CountsForGunMaster()
	{
		PlayerPrefs.SetInt("RPDTotalKill", 2000);

		int iCount = GameManager.instance.GetGunMasterCount();

		Assert.Equal(1, iCount);
		Assert.Equal(1, GameManager.instance.ReportGunMaster(iCount));
	}
}
