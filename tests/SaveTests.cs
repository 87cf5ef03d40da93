using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	// The best time goes to Saves/save.json and comes back; an unreadable save is ignored.
	[Fact]
	public void BestTimeIsSavedAndLoaded()
	{
		var level = new Level();
		var globals = Level.Get<Globals>("Globals");
		Globals.MINES_BEST_TIME = 42.5f;
		globals.SaveData();
		Assert.Contains("42.5", File.ReadAllText("Saves/save.json"));

		Globals.MINES_BEST_TIME = 0;
		globals.LoadData();
		Assert.Equal(42.5f, Globals.MINES_BEST_TIME);

		File.WriteAllText("Saves/save.json", "{ not json");
		Globals.MINES_BEST_TIME = 7;
		globals.LoadData();
		Assert.Equal(7f, Globals.MINES_BEST_TIME);

		level.Play("60");
		Assert.InRange(Globals.time_recorded, 0.99f, 1.01f);
	}
}
