using UnityEngine;
using Xunit;

public class Smoke
{
	[Fact]
	public void HeroStandsAndWalks()
	{
		Kit.Level();
		Host.Step(30);
		Assert.Empty(Host.Errors);
		Assert.True(Kit.Hero.GetComponent<characterController>().grounded);
		float x = Kit.Hero.transform.position.x;
		Kit.Hold(KeyCode.RightArrow, 25);
		Assert.True(Kit.Hero.transform.position.x > x + 1, "" + Kit.Hero.transform.position);
	}

	[Fact]
	public void MenuContinue()
	{
		Kit.Menu();
		Assert.Empty(Host.Errors);
		Kit.Click(GameObject.Find("Continuer"));
		Host.Step(30);
		Assert.Empty(Host.Errors);
		Assert.Equal(40, Camera.main.transform.position.x, 2);
	}
}
