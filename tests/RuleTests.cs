/*
 * Exercises the cargo and collection counters through their public calls, asserting the counts
 * after each step; tests run one at a time.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void CargoFallsAndReturnsWithinItsCapsAgainstTheTarget()
	{
		var cargo = new ContainerData { TotalCargo = 10, remainCargo = 10, TargetPercentage = 70 };
		cargo.CargoBackToContainer();
		Assert.Equal(0, cargo.CargoFall);
		for (int i = 0; i < 3; i++)
			cargo.CargoFallen();
		// Three falls from 10 leave 7, which is exactly 70% and still meets the target.
		Assert.Equal(7, cargo.getRemainingCargo());
		Assert.True(cargo.getRemainingCargoPercentage());
		cargo.CargoFallen();
		Assert.False(cargo.getRemainingCargoPercentage());
		// One fall beyond the 7 is undone, so the return is capped by what has fallen.
		cargo.CargoBackToContainer();
		Assert.Equal(7, cargo.remainCargo);
		// Twelve falls from 7 stop at 10 fallen and 0 remaining.
		for (int i = 0; i < 12; i++)
			cargo.CargoFallen();
		Assert.Equal(10, cargo.CargoFall);
		Assert.Equal(0, cargo.remainCargo);
	}

	[Fact]
	public void CollectionCountsClampsAtZeroAndIsAchievedAtTheTotal()
	{
		var stars = new CurrentTotalCollection { TotalCollectionTarget = 2 };
		stars.checkTargetAchived();
		Assert.Equal(0, stars.CurrentCollection);
		stars.RemainingTargets = 2;
		stars.checkTargetAchived();
		Assert.Equal(1, stars.RemainingTargets);
		Assert.False(stars.TargetAchived);
		stars.checkTargetAchived();
		Assert.Equal(0, stars.RemainingTargets);
		Assert.True(stars.TargetAchived);
		// With nothing remaining, a further check leaves the count at 2.
		stars.checkTargetAchived();
		Assert.Equal(2, stars.CurrentCollection);
	}
}
