using UnityEngine;
using Xunit;

public class SmokeTest : GameTest {
	[Fact]
	public void LevelOneLoadsWithTruckAndTrailer() {
		CamionManejo truck = PlayLevel();
		Assert.NotNull(Find("Trailer"));
		Assert.Equal("SkyBoxCiudad", RenderSettings.skybox.name);
	}
}
